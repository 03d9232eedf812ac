/// <summary>
/// Integer codes 1 to 3 that tell sound categories apart, as static fields.
/// </summary>
public class SoundDefine
{
    public static int gameType = 1;
    public static int effectType = 2;
    public static int yuyinType = 3;
}
