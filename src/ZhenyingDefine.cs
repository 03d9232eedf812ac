/// <summary>
/// Integer codes for the two sides, with blue as 1 and red as 2.
/// </summary>
public class ZhenyingDefine
{
    public static int blue = 1;
    public static int red = 2;
}
