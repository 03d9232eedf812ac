/*
 auto generate
 don't modify this file
*/
using System.Collections.Generic;

public class m__scene__info__s2c:ProtoBase {
	public List<p_role_info> role_list=new List<p_role_info>();
	public List<p_item_info> item_list=new List<p_item_info>();
	public m__scene__info__s2c() {
		m_ProtoId=14001;
	}
	
	/// <summary>
	/// Reads the base fields, then a short count and that many role entries, then a second count
	/// and the item entries, in that order. A count of zero or less adds nothing, and entries are
	/// appended to the existing lists.
	/// </summary>
	public override void read(ByteArray kByte){
		base.read(kByte);
		short len=0;
		int i=0;
		len=kByte.Readshort();
		for(i=0;i<len;i++) {
			p_role_info element=new p_role_info();
			element.read(kByte);
			this.role_list.Add(element);
		}
		len=kByte.Readshort();
		for(i=0;i<len;i++) {
			p_item_info element=new p_item_info();
			element.read(kByte);
			this.item_list.Add(element);
		}
	}
}
