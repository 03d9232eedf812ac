/// <summary>
/// Integer codes 1 to 3 naming relationship kinds, kept as mutable static fields.
/// </summary>
public class FriendType
{
    public static int follow = 1;

    public static int fans = 2;

    public static int friend = 3;
}
