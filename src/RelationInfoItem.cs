/*
 * Renders one friend card and its action buttons. The RelationInfoItem constructor finds the name,
 * level, icon, friend marker, red badge and the hidden "btn1" template. update binds a p_friend
 * and picks the actions for the given RelationTitle. For each action it copies the template into a
 * RelationBtn. A RelationBtn maps its RelationFun to a SceneController or SDK call for that
 * friend.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RelationInfoItem{
	public GameObject go;
	public Text t1;
	public Text t2;
	public GameObject item;
	public GameObject f;
	public GameObject red;
	public Image img;
	public p_friend vo;
	private RelationTitle showType;
	private List<GameObject> temp = new List<GameObject>();
	public RelationInfoItem(GameObject g,int index){
		go = g;
		Transform[] ts = g.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			if(t.gameObject.name == "t1"){
				t1 = t.GetComponent<Text>();
			}
			if(t.gameObject.name == "t2"){
				t2 = t.GetComponent<Text>();
			}
			if(t.gameObject.name == "btn1"){
				item = t.gameObject;
				// The button template, friend marker and red badge all start hidden; update
				// decides which to show.
				item.SetActive(false);
			}
			if(t.gameObject.name == "friend"){
				f = t.gameObject;
				f.SetActive(false);
			}
			if(t.gameObject.name == "red"){
				red = t.gameObject;
				red.SetActive(false);
			}
			if(t.gameObject.name == "icon"){
				img = t.GetComponent<Image>();
				// The listener reads the vo field at click time, so it opens stats for whichever
				// friend was bound last.
				t.GetComponent<Button>().onClick.AddListener(()=>{
					SceneController.GetStatisInfo(vo.id);
				});
			}
		}
	}

	public void hd3(GameObject g)
	{
		SceneController.friendCare(vo.id, 2);
	}

	public void update(p_friend v,RelationTitle type){
		showType = type;
		vo = v;
		t1.text = vo.nickname;
		t2.text = "Lv." + vo.lv;
		// The friend marker shows only when FriendCache lists this id under FriendType.friend.
		f.SetActive(Singleton<FriendCache>.Instance.inList(FriendType.friend,vo.id));
		foreach(GameObject go in temp){
			GameObject.Destroy(go);
		}
		temp.Clear();
		List<RelationFun> li = new List<RelationFun>();
		
		// Each tab maps to an action set. 关注 and 好友 get chat, join and 取消关注. 找朋友 and 推荐 get only
		// 关注. 粉丝 gets chat and join, plus 关注 when the fan is not already followed. Any other type
		// gets no buttons.
		if(showType == RelationTitle.关注 || showType == RelationTitle.好友){
			li = new List<RelationFun>(){RelationFun.聊天,RelationFun.加入游戏,RelationFun.取消关注};
		}
		if(showType == RelationTitle.找朋友){
			li = new List<RelationFun>(){RelationFun.关注};
		}
		if(showType == RelationTitle.粉丝){
			li = new List<RelationFun>(){RelationFun.聊天,RelationFun.加入游戏};
			if(!Singleton<FriendCache>.Instance.inList(FriendType.follow,vo.id)){
				li.Add(RelationFun.关注);
			}
			// The red badge is set only on the 粉丝 tab and otherwise keeps its earlier state, which
			// starts hidden.
			red.SetActive(Singleton<FriendCache>.Instance.newFans(vo.id));
		}
		if(showType == RelationTitle.推荐){
			li = new List<RelationFun>(){RelationFun.关注};
		}
		
		for(int i = 0; i < li.Count ; i ++){
			// Buttons are offset by 100 per index from the template, so the third sits at -200.
			GameObject go = GoTool.copy(item,-100 * i,0);
			RelationBtn rbBtn = new RelationBtn(go,vo);
			rbBtn.setFun(li[i]);
		}
		IconTool.getIcon(img,"3");
	}
}

public class RelationBtn{
	private GameObject go;
	private Text t;
	private RelationFun fun;

	public p_friend vo;

	public static bool hasSendInvite = false;

	public RelationBtn(GameObject g,p_friend v){
		vo = v;
		go = g;
		t = GoTool.getChildByName(go,"txt").GetComponent<Text>();


		EventTriggerListener.Get(go).onClick = hd;
	}
	
	public void setFun(RelationFun f){
		fun = f;
		// The label is the enum member name itself.
		t.text = fun.ToString();
	}
	
	public void hd(GameObject g){
		if(fun == RelationFun.聊天){
			SdkTool.callSdk(SdkCallCsMothod.callChatSdk.ToString(),ChatData.chatTo,vo.id + "");
		}else if(fun == RelationFun.关注){
			// friendCare takes 1 for the follow action and 2 for the unfollow action.
			SceneController.friendCare(vo.id, 1);
		}else if(fun == RelationFun.取消关注){
			SceneController.friendCare(vo.id, 2);
		}else if(fun == RelationFun.加入游戏){ 
			// 客户端限制好友邀请
			if (hasSendInvite) {
				return;
			}
			SceneController.JoinGame(vo.id);
			hasSendInvite = true;
		} 
	}
}
