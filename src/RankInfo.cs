/// <summary>
/// Holds the most recent rank reply statically; RankInfoPanel.update reads its rank_list when
/// rebuilding rows.
/// </summary>
public class RankInfo{
	public static m__rank__put__s2c data;
}
