/*
 * Practice control panel. initUI finds the panel under practiceCanvas and wires the hide button to
 * toggle it. It clones the hidden addBtn template into an add-AI button, then builds one ConItem
 * row per tuning value from the addInput template before destroying that template. AddNewPlayer
 * asks PrcController for one more AI unless the AI count has already reached AiDefine.maxAiNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContrlView : BasePanel
{

	public static ContrlView Instance;
	
	public static string CLASS_NAME = "ContrlView";
	
	private GameObject _prcView;
	private GameObject _addBtn;
	private GameObject _addInput;
	private GameObject _hideObj;
	private Text _hideObjName;
	private bool isHideAll;
	
	private GameObject _addNewPlayer;
	private Text textPlayerName;
	
	private GameObject _addNewGood;
	private Text textGoodName;
	
	private GameObject _HideBlood;
	private Text textHideBlood;
	
	private int changeNumber;

    private int posx = 350;
    private int posy = -190;

	#region 第一个组

	GameObject _inputAttack;
	Slider _inputAttSld;
	Text _inputAttDesc;
	InputField _inputAttData;
	Button _inputAttOk;
	#endregion

	public override void initUI(){
		
		Instance = this;
		
		_prcView = transform.Find ("practiceCanvas/Panel").gameObject;
		
		InitHideObj ();
		
		InitGameObj ();
		
		InitData ();
		
		
		// HideAll toggles activeSelf, so the panel ends in the opposite state to the one it had in
		// the prefab.
		HideAll();
		
	}
	
	
	private void InitHideObj(){
		_hideObj = transform.Find ("practiceCanvas/hideBtn").gameObject;
		EventTriggerListener.Get (_hideObj.gameObject).onClick = HideAll;
	}
	
	private void InitGameObj(){
		
		
		_addBtn = _prcView.transform.Find ("addBtn").gameObject;
		_addBtn.SetActive (false);
		
		// The clone is made from the deactivated template, so it has to be activated itself.
		_addNewPlayer = GameObject.Instantiate(_addBtn) as GameObject;
		_addNewPlayer.name = "addNewPlayer";
		_addNewPlayer.SetActive (true);
		_addNewPlayer.transform.SetParent(_prcView.transform);
		
		_addNewPlayer.transform.GetComponent<RectTransform>().localPosition = new Vector3(350,-120,0);
		_addNewPlayer.transform.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		
		textPlayerName = _addNewPlayer.transform.Find("Text").GetComponent<Text>();
		textPlayerName.text = "增加人物";
		
		EventTriggerListener.Get (_addNewPlayer.gameObject).onClick = AddNewPlayer;
		
	}

    private void addItem(ConType type, float max, float min)
    {
        _inputAttack = GameObject.Instantiate(_addInput) as GameObject;
        _inputAttack.SetActive(true);
        _inputAttack.transform.SetParent(_prcView.transform);
        // Rows stack 40 units apart from y = -190, so the fifth row (changeNumber 4) sits at y =
        // -350.
        _inputAttack.transform.GetComponent<RectTransform>().localPosition = new Vector3(posx, posy - changeNumber *40, 0);
        _inputAttack.transform.GetComponent<RectTransform>().localScale = Vector3.one;
        // The ConItem is not stored; its slider, input and button listeners keep it in use.
        new ConItem(type, _inputAttack, max, min);
        changeNumber++;
    }
	private void InitData(){
		
		_addInput = _prcView.transform.Find ("addInput").gameObject;
        changeNumber = 0;
        addItem(ConType.起跳, 100, 10);
        addItem(ConType.重力, 100, 10);
        addItem(ConType.二跳,100,10);
        addItem(ConType.横移, 100, 0);
        // Here max is 20 and min is 1; ConItem's initial update re-centres the range on the
        // current value anyway.
        addItem(ConType.同步, 20, 1);
        // The template is gone after this, so addItem only works before this point.
        GameObject.Destroy(_addInput);
        _addInput = null;
    }
	
	
	
	
	private void AddNewPlayer(GameObject go)
	{
        int aiCount = Singleton<CharaCtrs>.GetInstance().GetCharaNumByType(SceneObjDefine.charaAi);
        // At or above the cap the click does nothing.
        if (aiCount >= AiDefine.maxAiNum)
        {
            return;
        }
		Singleton<PrcController>.GetInstance().PrcOneAiInfo (1,true);
	}
	
	private void AddNewGood(GameObject go)
	{
		Singleton<PrcController>.GetInstance().PrcGoodInfo ();
	}
	
	
	private void HideBlood(GameObject go){
		
	}
	
	private void HideAll(GameObject go=null){
		_prcView.SetActive (!_prcView.activeSelf);
		
	}
	
	
}
