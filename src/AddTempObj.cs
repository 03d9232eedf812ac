/// <summary>
/// Pairs an object type code with its data for SceneMgr's deferred-add queue.
/// </summary>
public class AddTempObj
{
	public int type = 0;
	public BaseData data = null;

	public AddTempObj(int t,BaseData d)
	{
		type = t;
		data = d;
	}
}
