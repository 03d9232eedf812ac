/// <summary>
/// Scroll tip data filled from config; SetByConfig sets num and desc only when the config's cycle
/// is 1.
/// </summary>
public class ScrolData{
	public int id;
	public int priority;
	public int num;
	public int type;
	public string desc;

	public ScrolData(){
	}
	public void SetByConfig(int id){
		ScrolVo scrolVo = ScrolModel.instance().GetVo(id+"");
		this.priority=scrolVo.order;
		if(scrolVo.cycle==1){
			this.num=10000;
			this.desc=scrolVo.describe;
		}
		this.type=TipsDefine.normalScrolTip;
	}
}
