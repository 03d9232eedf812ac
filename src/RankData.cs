/// <summary>
/// 排行榜数据
/// </summary>
public class RankData {
	/// <summary>
	/// id（主键）
	/// </summary>
	public int id;
	/// <summary>
	/// 名次
	/// </summary>
	public int rankId;
	/// <summary>
	/// 玩家名字
	/// </summary>
	public string name;
	/// <summary>
	/// 击杀数量
	/// </summary>
	public int killNum;
}
