/*
 * Runs the mail panel: it finds its parts by child name, sends all four buttons to one handler,
 * and builds one MailItem row per mail in MailData each time it refreshes. Choosing a mail colors
 * its row and either shows the loaded content or asks SceneController.mailRead for it. showContent
 * fills in the text later, when it is given the id of the selected mail. The static Instance lets
 * updateView and the rows reach the live panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MailView: BasePanel
{
	public InputField input
	{
		get;
		set;
	}

	public static string CLASS_NAME="MailView";
	public static MailView Instance;

	public GameObject p1, p2;
	public Text txt1, txt2;
	public GameObject b1, b2, b3, b4;
	private GameObject temp;
	public static List<MailVo> voList=new List<MailVo>();
	private MailVo chooseVo;
	List<MailItem> itemList=new List<MailItem>();
	public override void initUI()

	{
		Instance=this;
		// Walks every descendant, including inactive ones, and matches exact names; if a name
		// occurs twice, the last match wins. The "item" child is the row template and is hidden so
		// only its copies show.
		foreach (Transform child in this.gameObject.GetComponentsInChildren<Transform>(true)) {
			if (child.name == "list") {
				p1 = child.gameObject;
			} else if (child.name == "send") {
				p2 = child.gameObject;
			} else if (child.name == "b1") {
				b1 = child.gameObject;
			} else if (child.name == "b2") {
				b2 = child.gameObject;
			} else if (child.name == "b3") {
				b3 = child.gameObject;
			} else if (child.name == "b4") {
				b4 = child.gameObject;
			} else if (child.name == "txt1") {
				txt1 = child.gameObject.GetComponent<Text> ();
			}
			else if (child.name == "InputField") {
				input = child.gameObject.GetComponent<InputField> ();
			} 
			else if (child.name == "txt2") {
				txt2 = child.gameObject.GetComponent<Text> ();
			} else if (child.name == "item") {
				temp = child.gameObject;
				temp.SetActive (false);
			}
			else if (child.name == "mask") {
				// 添加点击事件
				EventTriggerListener.Get (child.gameObject).onClick = closeBtnClick;
			}
		}
		// All four buttons share hd, which tells them apart by reference. The final hd(b4) call
		// opens the list tab rather than the send tab.
		EventTriggerListener.Get (b1.gameObject).onClick = hd;
		EventTriggerListener.Get (b2.gameObject).onClick = hd;
		EventTriggerListener.Get (b3.gameObject).onClick = hd;
		EventTriggerListener.Get (b4.gameObject).onClick = hd;
		hd (b4.gameObject);
	}
	/// <summary>
	/// Does nothing to the panel when no instance is built yet, but loginView.updateRed still runs
	/// in both cases.
	/// </summary>
	public static void updateView(){
		if (Instance) {
			Instance.update ();
		}
		loginView.updateRed ();

	}
	private void hd(GameObject g){
		if (g == b1) {
			p1.SetActive (false);
			p2.SetActive (true);

		} else if (g == b4) {
			p1.SetActive (true);
			p2.SetActive (false);
		} else if (g == b2) {
			// 删除
			if(chooseVo != null){
				// Delete sends the selected mail's id, and nothing is sent when no mail is
				// selected.
				SceneController.mailDel(chooseVo.l.id);
			}
		} else if (g == b3) {
			// Sends the text of txt1 with a fixed subject string and 0.
			SceneController.mailSend(txt1.text, "意见反馈", 0);
		}
	}
	public void update(){
		// 先清理原来的list
		for (int i = 0; i < itemList.Count; i++) {
			Destroy(itemList[i].g);
		}
		itemList.Clear ();

		List<MailVo> li=Singleton<MailData>.Instance.list;
		for (int i = 0; i < li.Count; i++) {
			// Each copy gets i * -130 as its offset, so row 0 gets 0 and row 3 gets -390.
			GameObject go=GoTool.copy (temp, i * (-130), 0);
			MailItem item = new MailItem (go, li [i]);
			itemList.Add (item);
		}
		// Keeps the current selection only if that mail still exists in MailData. Otherwise the
		// first mail is selected, or none if the list is empty.
		if (chooseVo == null || !Singleton<MailData>.Instance.dic.ContainsKey (chooseVo.l.id)) {
			chooseVo = li.Count > 0 ? li [0] : null;
		}
		// choose runs even with null, so an empty mail list still updates txt2 with the no-mail
		// text.
		choose (chooseVo);
	}
	/// <summary>
	/// Rows are matched to the choice by reference, so a row is colored only when mailItem is the
	/// same object the row was built with.
	/// </summary>
	internal void choose (MailVo mailItem)
	{
		// 打开新的窗口，将邮件设置为已读
		chooseVo = mailItem;
		foreach (MailItem item in itemList) {
			if (item.vo == chooseVo) {
				item.choose(true);
			} else {
				item.choose (false);
			}
		}
		if (chooseVo != null) {
			// When the content isn't loaded yet, txt2 is left as it is and the content is
			// requested by id instead.
			if (chooseVo.p == null || chooseVo.p.content == null) {
				SceneController.mailRead (chooseVo.l.id);
			} else {
				Debug.Log (chooseVo.p.content);
				txt2.text = chooseVo.p.content;
			}
		} else {
			txt2.text = "无邮件";
		}
	}

	/// <summary>
	/// Ignores ids other than the current selection, so a late result for a mail that is no longer
	/// selected doesn't overwrite the text.
	/// </summary>
	public void showContent(long id){
		if (chooseVo != null && chooseVo.l.id == id) {
			txt2.text = chooseVo.p.content;
		}
	}

	public void showSendInfo(string str){
		input.text = str;
	}

	// 设置是否显示
	public override void SetPanelActive(bool value)
	{
		base.SetPanelActive(value);
		// The login view is hidden while this panel shows, and shown again when it closes.
		loginView.SetPanelVisible (!value);
		if (value == true) {
			// 打开页面的时候刷新界面
			updateView();
		}
	}

}
public class MailItem{
	public GameObject g;
	public Text t1,t2;
	public Image bg;
	public MailVo vo;
	public MailItem(GameObject go, MailVo v){
		this.vo = v;
		g = go;
		// The Button is added at runtime, and clicking the row routes to MailView.Instance.choose
		// with this row's mail.
		g.AddComponent<Button>().onClick.AddListener(act);
		foreach (Transform child in g.GetComponentsInChildren<Transform>(true)) {
			if (child.name == "t1") {
				t1 = child.gameObject.GetComponent<Text> ();
			} else if (child.name == "t2") {
				t2 = child.gameObject.GetComponent<Text> ();
			} else if (child.name == "item") {
				bg = child.gameObject.GetComponent<Image> ();
			}
		}
		bg = g.GetComponent<Image> ();
		t1.text = v.l.title;
		t2.text = v.l.name;
	}

	private void act(){
		MailView.Instance.choose (vo);
	}
	/// <summary>
	/// Green marks the selected row and white marks every other row.
	/// </summary>
	public void choose(bool bo){
		if (bo) {
			bg.color=Color.green;
		} else {
			bg.color=Color.white;
		}
	}

}
