/// <summary>
/// Extends BaseData with effectType, the detroyBySelf flag and effectAllTime, with no logic.
/// </summary>
public class EffectData : BaseData
{
	public int effectType;
	public bool detroyBySelf;
	public float effectAllTime;
}
