/// <summary>
/// Holds four 32-bit unsigned words, A through D, as one value type.
/// </summary>
struct ABCDStruct {
    public uint A;
    public uint B;

    public uint C;
    public uint D;
}
