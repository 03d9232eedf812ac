/// <summary>
/// Five named kinds, each pinned to an explicit integer from zero to four.
/// </summary>
public enum ConType
{
    起跳 = 0,
    重力 = 1,
    二跳 = 2,
    横移 = 3,
    同步 = 4,
}
