/// <summary>
/// This enum class store different types of gun,
/// It can be easy to store many type of guns in game
/// </summary>
public enum GUNS
{
    DESERTEAGLE,
    AK47,
    SG552,
    M4A1,
    MP5,
    AUG,
    P90,
    M3,
    MAC10,
    /// <summary>
    /// NULL is an ordinary member, not C# null; the zero default is DESERTEAGLE.
    /// </summary>
    NULL
}
