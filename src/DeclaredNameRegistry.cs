/// <summary>
/// Records declared names for case-insensitive lookup, and remembers for each name the type nesting
/// in effect when it was first added. The list of names and the list of their upper-case forms are
/// filled together, so the same index links a spelling to its upper-case form.
/// </summary>
internal class DeclaredNameRegistry
{
    private System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
    private System.Collections.Generic.Dictionary<string, string> containerByName = new System.Collections.Generic.Dictionary<string, string>();
    private System.Collections.Generic.List<string> upperCaseNames = new System.Collections.Generic.List<string>();
    internal System.Collections.Generic.List<string> OtherNames = new System.Collections.Generic.List<string>();

    internal void AddName(string name)
    {
        if (!this.names.Contains(name))
        {
            this.names.Add(name);
            this.upperCaseNames.Add(name.ToUpper());
        }
        string container;
        container = PreprocessDirectiveStack.TypeNesting;
        if (container.Length > 0)
        {
            // A name equal to the whole nesting path gets no container entry.
            if (container == name)
                return;
            // For example, nesting "Outer.Inner" with name "Inner" stores "Outer".
            if (Extensions.EndsWithOrdinal(container, "." + name))
                container = container.Substring(0, container.LastIndexOf('.'));
            // Only the first container recorded for a name is kept.
            if (!this.containerByName.ContainsKey(name))
                this.containerByName.Add(name, container);
        }
    }

    internal void AddOtherName(string name)
    {
        if (!this.OtherNames.Contains(name))
            this.OtherNames.Add(name);
    }

    internal bool ContainsName(string name)
    {
        return this.upperCaseNames.Contains(name.ToUpper());
    }

    internal string GetOriginalSpelling(string name)
    {
        // If "Foo" and then "FOO" were added, both upper-case to "FOO"; IndexOf finds the first,
        // so "Foo" is returned.
        if (this.upperCaseNames.Contains(name.ToUpper()))
            return this.names[this.upperCaseNames.IndexOf(name.ToUpper())];
        else
            return name;
    }

    internal string GetContainer(string name)
    {
        // Unlike ContainsName, this lookup is case-sensitive, and it returns an empty string when
        // no container was recorded.
        if (this.containerByName.ContainsKey(name))
            return this.containerByName[name];
        else
            return "";
    }
}
