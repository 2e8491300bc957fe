/// <summary>
/// Records a name together with the given manager's CurrentCondition value, captured once at
/// construction.
/// </summary>
internal class NamedEntry
{
    public string Name, Value;
    public NamedEntry(string name, PreprocessDirectiveManager source)
    {
        Name = name;
        Value = source.CurrentCondition;
    }
}
