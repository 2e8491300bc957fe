/// <summary>
/// Pairs a string name with an integer number, both set in the constructor.
/// </summary>
internal class NamedNumber {
    internal string Name;
    internal int Number;
    internal NamedNumber(string name, int number) {
        Name = name;
        Number = number;
    }
}
