/*
 * Draws the in-battle overlay on a screen-space canvas: floating damage numbers anchored above
 * units, a reload progress indicator over the local player, and word pop-ups passed on to
 * InfoWordPanel. AddFlyBlood builds one entry per hit, splitting the number into digit images
 * under a per-id head anchor. OnUpdate then moves the anchors above each character and tower and
 * advances every entry through grow, hold and shrink phases. Finished entries go to HideFlyObj,
 * which parks their objects in pools that later AddFlyBlood calls draw from. InitUI, run from
 * Awake, creates every collection the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 玩家信息界面
public class InfoView : BasePanel
{

	/* ==========单例========== */
	public static InfoView Instance;
	/* ==========变量========== */
	private GameObject _infoCanvas;
	// 信息UI
	private InfoObjPanel infoObjPanel;
	private InfoWordPanel infoWordPanel;
	Transform _bloodObj;    //血条父类对象
	Transform wordParent;
	Vector2 cameraPos;      //相机位置
	Camera camera;          //相机
	// 更换弹夹UI
	GameObject reclipParent;
	GameObject clipObj;
	Image clipImg;
	Text clipText;
	// 血量动画
	Transform flyImg;
	Transform bloodFlyPa;
	Transform playerObj;
	Transform blooflyObj;
	
	/// <summary>
	/// Keyed by one id space shared by character keys, tower keys and the playerId passed to
	/// AddFlyBlood; an entry is created only by AddFlyBlood.
	/// </summary>
	Dictionary<int, GameObject> playerUiPos;  //玩家头顶UI
	

	/// <summary>
	/// Pools of recycled objects: parents are keyed by id, digit images by digit value, so a pooled
	/// image already carries that digit's sprite.
	/// </summary>
	Dictionary<int, List<GameObject>> tmpbloodParents;      //缓存闪血父类
	Dictionary<int, List<GameObject>> tmpMybloodFly;      //缓存我的闪血
	Dictionary<int, List<GameObject>> tmpOtherbloodFly;   //缓存别人的闪血
	Dictionary<int, List<GameObject>> tmpAddNumFly;   //缓存闪血

	/// <summary>
	/// Live floating numbers; each entry's state field picks its current animation phase.
	/// </summary>
	List<BloodFlyData> playerflyBlood;      //玩家伤害
	Transform tempFlyImg;
	/* ==========静态变量========== */
	new public static string CLASS_NAME = "InfoView";
    /* ==========生命周期========== */
    // awake
    void Awake()
    {
		Instance = this;
		// Camera.main can be null at this point; OnUpdate retries the lookup.
		camera = Camera.main;
		// 初始化UI
		InitUI();
	}
    /* ==========UI========== */
    private void InitUI()
	{
		// Every lookup below needs these exact child names; a missing child makes the chained call
		// throw a NullReferenceException.
		_infoCanvas = transform.Find("infoCanvas").gameObject;
		_bloodObj = _infoCanvas.transform.Find ("infoPanel");
		wordParent = _infoCanvas.transform.Find ("wordParent");

		infoObjPanel = new InfoObjPanel (_bloodObj);
		infoWordPanel = new InfoWordPanel (wordParent);

		reclipParent = _infoCanvas.transform.Find ("reclipParent").gameObject;
		clipObj = reclipParent.transform.Find ("ReClipObj").gameObject;
		clipImg = clipObj.transform.Find ("ReClipImg").GetComponent<Image> ();
		clipText = clipObj.transform.Find ("Text").GetComponent<Text> ();

		// flyImg, playerObj and bloodFlyPa serve as templates cloned by GetCreateObj, while
		// tempFlyImg is the holding parent for pooled digit images.
		blooflyObj = _infoCanvas.transform.Find ("blooflyObj");
		flyImg = blooflyObj.transform.Find ("flyImg");
		playerObj = blooflyObj.transform.Find ("playerObj");
		bloodFlyPa = blooflyObj.transform.Find ("bloodFlyPa");
		tempFlyImg = blooflyObj.transform.Find ("tempFlyImg");

		playerUiPos = new Dictionary<int, GameObject>();
		tmpbloodParents = new Dictionary<int, List<GameObject>>();
		tmpMybloodFly = new Dictionary<int, List<GameObject>>();
		tmpOtherbloodFly = new Dictionary<int, List<GameObject>>();
		tmpAddNumFly = new Dictionary<int, List<GameObject>>();
		playerflyBlood = new List<BloodFlyData>();
	}
    /* ==========逻辑========== */
    // 刷新
    public override void OnUpdate(float dt)
	{
		// Skips the whole frame while no main camera exists, since every positioning step projects
		// through it.
		if (camera == null) {
			camera = Camera.main;	
			return;
		}
		// 设置信息位置
		SetInfo(dt);
		SetBloodFly (dt);
	}
	// 添加 文字信息
	private void AddWordInfo(string name,Vector3 pos)
	{
		infoWordPanel.AddInfoWord (name, pos);
	}
	// 设置信息
	void SetInfo(float dt)
	{
		// 设置玩家信息
		infoObjPanel.UpdateInfo ();
		// Every anchor starts hidden each frame; only anchors whose id matches a live character or
		// tower below are shown again, so anchors of removed objects stay hidden.
		foreach (int i in playerUiPos.Keys) {
			playerUiPos [i].SetActive (false);
		}
		// 设置玩家血条
		Dictionary<int,BaseObj> charaDic = SceneMgr.GetInstance ().GetList (SceneObjDefine.charaDefine);
		if (charaDic != null) {
			foreach (BaseChara baseChara in charaDic.Values) {
				GameObject targetObj = baseChara.baseObj;
				if (targetObj != null && baseChara.charaData != null) {
					// Lifts the projected point by the collider's world height so the UI sits
					// above the model; a unit at y=0 with a 2-unit-tall collider is projected from
					// y=2.
					float addY = targetObj.GetComponent<BoxCollider> ().bounds.size.y;
					Vector3 tmpV = new Vector3 (targetObj.transform.position.x, targetObj.transform.position.y + (addY ), targetObj.transform.position.z);
					cameraPos = camera.WorldToScreenPoint (tmpV);
					// Anchors exist only for ids AddFlyBlood has already handled, so an object
					// gets head UI only after its first hit.
					if (playerUiPos.ContainsKey (baseChara.charaData.key)) {
						playerUiPos [baseChara.charaData.key].SetActive (true);									
						playerUiPos [baseChara.charaData.key].GetComponent<RectTransform> ().position = new Vector3 (cameraPos.x, cameraPos.y, 0);
					}


				}
			}
		}
		// 设置箭塔血条
		Dictionary<int,BaseObj> towerDic = SceneMgr.GetInstance ().GetList (SceneObjDefine.towerDefine);
		// Towers use the same anchor dictionary as characters, so a tower key equal to a character
		// key drives the same anchor.
		if (towerDic != null) {
			foreach (BaseTowerObj baseChara in towerDic.Values) {
				GameObject targetObj = baseChara.baseObj;
				if (targetObj != null && baseChara.towerData != null) {
					float addY = targetObj.GetComponent<BoxCollider> ().bounds.size.y;
					Vector3 tmpV = new Vector3 (targetObj.transform.position.x, targetObj.transform.position.y + (addY), targetObj.transform.position.z);
					cameraPos = camera.WorldToScreenPoint (tmpV);
					if (playerUiPos.ContainsKey (baseChara.towerData.key)) {
						playerUiPos [baseChara.towerData.key].SetActive (true);									
						playerUiPos [baseChara.towerData.key].GetComponent<RectTransform> ().position = new Vector3 (cameraPos.x, cameraPos.y, 0);
					}


				}
			}
		}
		
	}
	public void SetBloodFly(float dt)
	{
		// Runs from the end because both phase methods can call HideFlyObj, which removes entry i;
		// going backwards keeps the indices still to visit valid.
		for (int i = playerflyBlood.Count - 1; i >= 0; i-- ) {
			if (playerflyBlood [i].isAdd == false) {
				SetFlyBlood (i, dt);			
			} else {
				SetAddFly (i, dt);
			}
		}
	}
	private void SetFlyBlood(int i ,float dt)
	{
		// Phase one grows the number toward GetBloodScale; the rate (target - startScale) /
		// firstTime makes the growth last about firstTime seconds.
		if (playerflyBlood [i].state == flyBloodDefine.firstState) {
			// 放大
			float needTime = GetBloodScale (playerflyBlood [i].num);
			if (playerflyBlood [i].nowScale < needTime) {
				float dis = (needTime - flyBloodDefine.startScale) / flyBloodDefine.firstTime;
				playerflyBlood [i].nowScale += dis * dt;
				playerflyBlood [i].obj.transform.localScale = new Vector3 (playerflyBlood [i].nowScale, playerflyBlood [i].nowScale, playerflyBlood [i].nowScale);
			} else {
				playerflyBlood [i].secondTime = 0;
				playerflyBlood [i].state = flyBloodDefine.secondState;
				// Reparenting to blooflyObj stops the number following its head anchor; from here
				// on ResetObjPos places it from its worldPos.
				playerflyBlood [i].obj.transform.SetParent (blooflyObj);
				// When SetWorldPos returns false the entry is recycled at once instead of entering
				// phase two.
				if (playerflyBlood [i].SetWorldPos () == false) {
					HideFlyObj (playerflyBlood [i].playerId,i);
				}

			}
		} else if(playerflyBlood [i].state == flyBloodDefine.secondState)
		{
			// Phase two holds the scale for secondTime seconds, re-projecting each frame so the
			// number stays over its world point as the camera moves.
			playerflyBlood [i].secondTime += dt;
			ResetObjPos (i);
			if (playerflyBlood [i].secondTime > flyBloodDefine.secondTime) {
				playerflyBlood [i].thirdTime = 0;
				playerflyBlood [i].state = flyBloodDefine.thirdState;
			}
		}else if(playerflyBlood [i].state == flyBloodDefine.thirdState)
		{
			playerflyBlood [i].thirdTime += dt;
			ResetObjPos (i);
			// Phase three shrinks at the same rate phase one grew; once nowScale is no longer
			// positive the entry is pooled and removed.
			float needTime = GetBloodScale (playerflyBlood [i].num);
			if (playerflyBlood [i].nowScale > 0) {
				float dis = (needTime - flyBloodDefine.startScale) / flyBloodDefine.firstTime;
				playerflyBlood [i].nowScale -= dis * dt;
				playerflyBlood [i].obj.transform.localScale = new Vector3 (playerflyBlood [i].nowScale, playerflyBlood [i].nowScale, playerflyBlood [i].nowScale);
			} else {
				HideFlyObj (playerflyBlood [i].playerId,i);
			}
		}
	}
	/// <summary>
	/// Addition entries grow to GetBloodScale times addFlyScale over about addFirestTime seconds,
	/// then rise and fade in phase two rather than tracking a world point.
	/// </summary>
	private void SetAddFly(int i,float dt)
	{
		if (playerflyBlood [i].state == flyBloodDefine.firstState) {
			// 放大
			float needTime = GetBloodScale (playerflyBlood [i].num) * flyBloodDefine.addFlyScale;
			if (playerflyBlood [i].nowScale < needTime) {
				float dis = (needTime - flyBloodDefine.startScale) / flyBloodDefine.addFirestTime;
				playerflyBlood [i].nowScale += dis * dt;
				playerflyBlood [i].obj.transform.localScale = new Vector3 (playerflyBlood [i].nowScale, playerflyBlood [i].nowScale, playerflyBlood [i].nowScale);
			} else {
				playerflyBlood [i].secondTime = 0;
				playerflyBlood [i].hidePercent = 1f;
				playerflyBlood [i].state = flyBloodDefine.secondState;
			}
		} else if (playerflyBlood [i].state == flyBloodDefine.secondState) {
			// The rise target is the object's own height times secondheight; each frame adds
			// distance * dt / addSecondTime, so climbing from zero takes about addSecondTime
			// seconds.
			float distance = playerflyBlood [i].obj.GetComponent<RectTransform> ().sizeDelta.y * flyBloodDefine.secondheight;
			// 透明度  
			if (playerflyBlood [i].hidePercent > 0 && playerflyBlood [i].secondTime < flyBloodDefine.secondHideTime) {
				// Alpha starts at 1 and drops by dt per frame, fading the digits over roughly one
				// second.
				playerflyBlood [i].hidePercent -= dt;
				for (int j = 0; j < playerflyBlood [i].bloodfly.Count; j++) {
					playerflyBlood [i].bloodfly [j].bloodflyObj.GetComponent<Image> ().color = new Color (255f, 255f, 255f, playerflyBlood [i].hidePercent);
				}
			}
			if (playerflyBlood [i].obj.transform.localPosition.y < distance) {
				
				Vector3 tmpDis;
				tmpDis = new Vector3 ();
				tmpDis.x = playerflyBlood [i].obj.transform.localPosition.x;
				tmpDis.y = playerflyBlood [i].obj.transform.localPosition.y + distance * dt / flyBloodDefine.addSecondTime;
				tmpDis.z = playerflyBlood [i].obj.transform.localPosition.z;
				playerflyBlood [i].obj.transform.localPosition = tmpDis;
			} else {
				HideFlyObj (playerflyBlood [i].playerId, i);
			}
		}
	}
	/// <summary>
	/// Maps hit size to peak scale: below 10 it is 2 × firstScale, otherwise firstScale ×
	/// (ln(|num|/10)/2 + 2) with integer division. E.g. -250 gives 25, ln 25 ≈ 3.22, about 3.61 ×
	/// firstScale; -10 gives ln 1 = 0, exactly 2 × firstScale, matching the small case.
	/// </summary>
	private float GetBloodScale(int num)
	{
		float bloodscale = 0;
		if (Mathf.Abs (num) < 10) {
			bloodscale = flyBloodDefine.firstScale * 2;
		} else {
			bloodscale = flyBloodDefine.firstScale * ((Mathf.Log (Mathf.Abs (num) / 10)) / 2 + 2);
		}
		return bloodscale;
	}
	private void ResetObjPos(int idx)
	{
		Vector3 tmpV = new Vector3(playerflyBlood [idx].worldPos.x, playerflyBlood [idx].worldPos.y, playerflyBlood [idx].worldPos.z); 
		cameraPos = camera.WorldToScreenPoint (tmpV);
		// Adds the horizontal jitter picked in AddFlyBlood to the projected screen x, so the
		// offset survives the move out of the anchor.
		cameraPos.x = cameraPos.x + playerflyBlood [idx].randomx;
		playerflyBlood [idx].obj.transform.GetComponent<RectTransform> ().position = new Vector3 (cameraPos.x, cameraPos.y, 0);
	}
	/// <summary>
	/// Recycles entry idx: each digit image is hidden, reset to opaque, parked under tempFlyImg and
	/// pushed to the pool for its colour and digit; the parent joins tmpbloodParents under
	/// playerId, then the entry leaves playerflyBlood, so idx no longer refers to it.
	/// </summary>
	public void HideFlyObj(int playerId ,int idx)
	{
		for (int i = 0; i < playerflyBlood [idx].bloodfly.Count; i++) {
			int tmpNum = playerflyBlood [idx].bloodfly [i].numId;
			if (playerflyBlood [idx].isAdd == false) {
				playerflyBlood [idx].bloodfly [i].bloodflyObj.SetActive (false);
				// Restoring full alpha undoes any fade so a reused image starts opaque.
				playerflyBlood [idx].bloodfly [i].bloodflyObj.GetComponent<Image> ().color = new Color (255f, 255f, 255f,1);
				playerflyBlood [idx].bloodfly [i].bloodflyObj.transform.SetParent (tempFlyImg);
				if (playerflyBlood [idx].isMyBlood == true) {		
					if (tmpMybloodFly.ContainsKey (tmpNum) == false) {
						tmpMybloodFly [tmpNum] = new List<GameObject> ();
					}
					tmpMybloodFly [tmpNum].Add (playerflyBlood [idx].bloodfly [i].bloodflyObj);
				} else {
					if (tmpOtherbloodFly.ContainsKey (tmpNum) == false) {
						tmpOtherbloodFly [tmpNum] = new List<GameObject> ();
					}
					tmpOtherbloodFly [tmpNum].Add (playerflyBlood [idx].bloodfly [i].bloodflyObj);

				}
			} else {
				if (tmpAddNumFly.ContainsKey (tmpNum) == false) {
					tmpAddNumFly [tmpNum] = new List<GameObject> ();
				}
				playerflyBlood [idx].bloodfly [i].bloodflyObj.SetActive (false);
				playerflyBlood [idx].bloodfly [i].bloodflyObj.GetComponent<Image> ().color = new Color (255f, 255f, 255f,1);
				playerflyBlood [idx].bloodfly [i].bloodflyObj.transform.SetParent (tempFlyImg);
				tmpAddNumFly [tmpNum].Add (playerflyBlood [idx].bloodfly [i].bloodflyObj);

			}
		}
		if (tmpbloodParents.ContainsKey (playerId) == false) {
			tmpbloodParents [playerId] = new List<GameObject> ();	
		}
		playerflyBlood [idx].obj.SetActive (false);
		tmpbloodParents [playerId].Add (playerflyBlood [idx].obj);
		playerflyBlood.RemoveAt (idx);
	}
	// 设置更换弹夹时间显示
	public void SetClipReInfo(float percent, bool isClip,string desc = "更换弹夹中")
	{
		// Switching off hides the indicator and returns; otherwise it is shown and filled to
		// percent, which Image.fillAmount clamps to 0..1.
		if (isClip == false && clipObj.activeSelf == true) {
			clipObj.SetActive (false);
			return;
		}
		if (isClip == true && clipObj.activeSelf == false) {
			clipObj.SetActive (true);
		}		
		clipImg.fillAmount = percent;
		int myId = SelfModel.GetInstance ().GetMyId ();
		BaseChara myPlayer = SceneMgr.GetInstance ().GetObj (SceneObjDefine.charaDefine, myId) as BaseChara;
		// Without a local player object the indicator keeps its last position and text.
		if (myPlayer == null || myPlayer.baseObj == null) {
			return;
		}
		Vector3 tmpV = new Vector3 (myPlayer.baseObj.transform.position.x, myPlayer.baseObj.transform.position.y, myPlayer.baseObj.transform.position.z);
		cameraPos = camera.WorldToScreenPoint (tmpV);
		clipText.text = desc;
		clipObj.transform.GetComponent<RectTransform>().position = new Vector3 (cameraPos.x, cameraPos.y, 0);
	}
	public void AddFlyBlood(int playerId, int blood)
	{
		// Returns at once for zero or positive blood; a negative value is displayed as its
		// magnitude.
		if (blood >= 0) {
			return;
		}
		// The head anchor for an id is cloned once, hidden, and from then on shown and positioned
		// by SetInfo.
		if (playerUiPos.ContainsKey (playerId) == false) {
			GameObject createTmp = GetCreateObj (playerObj.gameObject, blooflyObj, new Vector3 (0,0,0), new Vector3 (1, 1, 1), "playerObj" + playerId);
			createTmp.SetActive (false);
			playerUiPos.Add (playerId, createTmp);
		}
		BloodFlyData tmpbloodFly = new BloodFlyData ();
		tmpbloodFly.playerId = playerId;
		tmpbloodFly.num = blood;
		if (tmpbloodParents.ContainsKey (playerId) == false) {
			tmpbloodParents [playerId] = new List<GameObject> ();
		}
		float tmpscale = flyBloodDefine.startScale;
		// A pooled parent for this id is reused before a new one is cloned; either way it starts
		// at startScale, the size phase one grows from.
		if (tmpbloodParents [playerId].Count > 0) {
			tmpbloodFly.obj = GetBloodParent (playerId, playerUiPos [playerId].transform, new Vector3 (0, 0, 0), new Vector3 (tmpscale, tmpscale, tmpscale), "fly" + playerId + "blo" + blood);
		} else {		
			tmpbloodFly.obj = GetCreateObj (bloodFlyPa.gameObject, playerUiPos [playerId].transform, new Vector3 (0, 0, 0), new Vector3 (tmpscale, tmpscale, tmpscale), "fly" + playerId + "blo" + blood);
		}
		bool isAdd = false;
		if (blood > 0) {		
			isAdd = true;
			tmpbloodFly.isAdd = true;
		}
		if (playerId == SelfModel.GetInstance ().GetMyId ()) {
			tmpbloodFly.isMyBlood = true;
		}
		// Splits the magnitude into digits from least significant upward; num is the 1-based digit
		// position given to GetFlyBloodPosX. E.g. -250 yields 0, 5, 2 at offsets +d, 0, -d,
		// reading 250 left to right.
		int tmpNum = Mathf.Abs(blood);
		int num = 1;
		int maxIdx = GetNum (tmpNum);
		while (tmpNum != 0) {
			int n = tmpNum % 10;
			tmpNum /= 10;
			GameObject tmpCreate = null;
			float flyDis = GetFlyBloodPosX (num, maxIdx);
			// The sprite is assigned only when an image is first cloned, so pools are split by
			// digit and colour: red for the local player's own damage, yellow for others'.
			if (isAdd == false) {
				if (tmpbloodFly.isMyBlood == true) {
					if (tmpMybloodFly.ContainsKey (n) == false) {
						tmpMybloodFly [n] = new List<GameObject> ();
					}
					if (tmpMybloodFly [n].Count > 0) {
						tmpCreate = GetMyFlyBlood (n, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodFly" + n);
					} else {
						tmpCreate = GetCreateObj (flyImg.gameObject, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodFly" + n);
						// The sprite arrives only when the atlas bundle finishes loading through
						// LoadAtlas.
						string imgUI = UrlConst.getpackuiUrl ("word");
						Singleton<LoadAtlas>.GetInstance ().SetImgSprite (tmpCreate.GetComponent<Image> (), imgUI,"red_num_" + n);					
					}
				} else {
					if (tmpOtherbloodFly.ContainsKey (n) == false) {
						tmpOtherbloodFly [n] = new List<GameObject> ();
					}
					if (tmpOtherbloodFly [n].Count > 0) {
						tmpCreate = GetOtherFlyBlood (n, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodFly" + n);
					} else {
						tmpCreate = GetCreateObj (flyImg.gameObject, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodFly" + n);
						string imgUI = UrlConst.getpackuiUrl ("word");
						Singleton<LoadAtlas>.GetInstance ().SetImgSprite (tmpCreate.GetComponent<Image> (), imgUI,"yellow_num_" + n);
					}
				}
			} else {
				if (tmpAddNumFly.ContainsKey (n) == false) {
					tmpAddNumFly [n] = new List<GameObject> ();
				}
				if (tmpAddNumFly [n].Count > 0) {
					tmpCreate = GetFlyAddNum (n, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodAddFly" + n);
				} else {
					tmpCreate = GetCreateObj (flyImg.gameObject, tmpbloodFly.obj.transform, new Vector3 (flyDis, 0, 0), new Vector3 (1, 1, 1), "bloodAddFly" + n);
					string imgUI = UrlConst.getpackuiUrl ("word");
					Singleton<LoadAtlas>.GetInstance ().SetImgSprite (tmpCreate.GetComponent<Image> (), imgUI,"heal_" + n);
				}
			}
			num++;
			BloodGamObj flyNumObj = new BloodGamObj ();
			flyNumObj.numId = n;
			flyNumObj.bloodflyObj = tmpCreate;
			tmpbloodFly.bloodfly.Add (flyNumObj);
		}
		// Non-addition numbers get a random horizontal offset within ±randomBlood, stored in
		// randomx so ResetObjPos keeps it after the entry is detached.
		if (!isAdd) {
			Vector3 tmpb = tmpbloodFly.obj.transform.localPosition;
			float tmD = UnityEngine.Random.Range (-flyBloodDefine.randomBlood, flyBloodDefine.randomBlood);
			tmpb.x = tmpb.x + tmD;
			tmpbloodFly.obj.transform.localPosition = tmpb;
			tmpbloodFly.randomx = tmD;
		}
		playerflyBlood.Add (tmpbloodFly);		
	}
	public GameObject GetCreateObj(GameObject needObj, Transform parent, Vector3 pos,Vector3 scale,string name)
	{
		GameObject t_GO = GameObject.Instantiate(needObj.gameObject);
		t_GO.transform.SetParent(parent);
		t_GO.transform.localPosition = pos;
		t_GO.transform.localScale = scale;
		t_GO.name = name;
		t_GO.SetActive(true);
		return t_GO;
	}
	/// <summary>
	/// Takes the oldest pooled parent for playerId; the list must hold at least one element, which
	/// AddFlyBlood checks before calling.
	/// </summary>
	public GameObject GetBloodParent(int playerId, Transform parent, Vector3 pos,Vector3 scale,string name)
	{
		GameObject t_GO = tmpbloodParents[playerId][0];
		tmpbloodParents[playerId].RemoveAt (0);
		t_GO.transform.SetParent(parent);
		t_GO.transform.localPosition = pos;
		t_GO.transform.localScale = scale;
		t_GO.name = name;
		t_GO.SetActive(true);
		return t_GO;
	}
	/// <summary>
	/// Same pattern for each digit pool: the list for num must exist and be non-empty, or the
	/// lookup throws.
	/// </summary>
	public GameObject GetMyFlyBlood(int num, Transform parent, Vector3 pos,Vector3 scale,string name)
	{
		GameObject t_GO = tmpMybloodFly[num][0];
		tmpMybloodFly[num].RemoveAt (0);
		t_GO.transform.SetParent(parent);
		t_GO.transform.localPosition = pos;
		t_GO.transform.localScale = scale;
		t_GO.name = name;
		t_GO.SetActive(true);
		return t_GO;
	}
	public GameObject GetOtherFlyBlood(int num, Transform parent, Vector3 pos,Vector3 scale,string name)
	{
		GameObject t_GO = tmpOtherbloodFly[num][0];
		tmpOtherbloodFly[num].RemoveAt (0);
		t_GO.transform.SetParent(parent);
		t_GO.transform.localPosition = pos;
		t_GO.transform.localScale = scale;
		t_GO.name = name;
		t_GO.SetActive(true);
		return t_GO;
	}
	public GameObject GetFlyAddNum(int num, Transform parent, Vector3 pos,Vector3 scale,string name)
	{
		GameObject t_GO = tmpAddNumFly[num][0];
		tmpAddNumFly[num].RemoveAt (0);
		t_GO.transform.SetParent(parent);
		t_GO.transform.localPosition = pos;
		t_GO.transform.localScale = scale;
		t_GO.name = name;
		t_GO.SetActive(true);
		return t_GO;
	}
	/// <summary>
	/// Counts decimal digits by repeated division: 250 gives 3, 7 gives 1, 0 gives 0.
	/// </summary>
	public int GetNum(int number)
	{
		int num = 0;
		for (int i = number; i != 0; i /= 10) {
			num++;
		}

		return num;
	}

	/// <summary>
	/// Centres the digits on zero: the centre is (maxIdx+1)/2 and position idx sits (centre - idx)
	/// × bloodFlyDis from it; for 4 digits the centre is 2.5, giving offsets 1.5, 0.5, -0.5 and
	/// -1.5 spacings.
	/// </summary>
	public float GetFlyBloodPosX(int idx, int maxIdx)
	{
		float disCenter = (maxIdx + 1) / 2f;
		float flyDis = (disCenter - idx) * flyBloodDefine.bloodFlyDis;
		return flyDis;
	}
	/// <summary>
	/// Empties the live list and every pool; this method only clears collections and does not
	/// deactivate or destroy their GameObjects.
	/// </summary>
	public override void destoryPanel ()
	{
		base.destoryPanel ();
		for (int j = playerflyBlood.Count - 1; j >= 0; j--) {
			playerflyBlood [j].bloodfly.Clear ();
		}
		playerflyBlood.Clear ();

		int[] keys1 = new int[tmpMybloodFly.Count];
		tmpMybloodFly.Keys.CopyTo (keys1, 0);
		foreach (int i1 in keys1) {
			tmpMybloodFly [i1].Clear ();
		}
		tmpMybloodFly.Clear ();
		int[] keys2 = new int[tmpOtherbloodFly.Count];
		tmpOtherbloodFly.Keys.CopyTo (keys2, 0);
		foreach (int i1 in keys2) {
			tmpOtherbloodFly [i1].Clear ();
		}
		tmpOtherbloodFly.Clear ();
		int[] keys3 = new int[tmpAddNumFly.Count];
		tmpAddNumFly.Keys.CopyTo (keys3, 0);
		foreach (int i1 in keys3) {
			tmpAddNumFly [i1].Clear ();
		}
		tmpAddNumFly.Clear ();
		int[] keys10 = new int[tmpbloodParents.Count];
		tmpbloodParents.Keys.CopyTo (keys10, 0);
		foreach (int i1 in keys10) {
			tmpbloodParents [i1].Clear ();
		}
		tmpbloodParents.Clear ();

		playerUiPos.Clear ();
	}
	// 外部调用 设置文字
	static public void SetWord(string name,Vector3 pos)
	{
		// Does nothing while no InfoView instance exists, so words sent before the panel exists
		// are dropped.
		if (Instance != null) {
			Instance.AddWordInfo (name, pos);		
		}
	}
}
