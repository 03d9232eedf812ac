/// <summary>
/// Adds itemId, itemNum, itemType and the flyGroud flag to BaseData, with no logic.
/// </summary>
public class ItemBaseData : BaseData{
	public int itemId;
	public int itemNum;
	public int itemType;
    public bool flyGroud;
}
