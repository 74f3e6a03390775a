/// <summary>
/// A byte-backed enum with two values, Distance as 0 and Combo as 1.
/// </summary>
public enum Ranks : byte
{
    Distance = 0,
    Combo = 1,
}
