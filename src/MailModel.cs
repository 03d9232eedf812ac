using System.Collections.Generic;
//邮件数据
public class MailVo{
	/// <summary>
	/// l holds the list summary, which carries the id and the read state. p holds the opened
	/// content and starts empty until the mail is opened.
	/// </summary>
	public p_mail_list l;
	public p_mail p=new p_mail();
}
public class MailData: Singleton<MailData>{
	public Dictionary<long, MailVo> dic=new Dictionary<long, MailVo>();
	/// <summary>
	/// Builds a new list on each get, in dictionary order, so callers may change it freely but
	/// should not call it in a tight loop.
	/// </summary>
	public List<MailVo> list{
		get{
			var li=new List<MailVo>();
			foreach (var item in dic.Values) {
				li.Add (item);
			}
			return li;
		}
	}
	public void del(long id ){
		dic.Remove (id);
	}
	// 是否有未查看的邮件
	public bool hasNew{
		get{
			foreach (var item in dic.Values) {
				if (item.l.state == MailState.noread) {
					return true;
				}
			}
		return false;
		}
	}
}
