/*
 * End-of-game results panel. initUI loads the background, wires the again button to
 * GameController.GameAgin and keeps the "player" row as a template. Every Refresh, which
 * SetPanelActive calls when the panel becomes visible, rebuilds the ranking from TeamBatModel. It
 * reuses rows made earlier and hides spare ones. Clicking a row's follow icon sends friendCare for
 * that row's role and hides the icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndView : BasePanel
{
    public static EndView Instance;

    public static string CLASS_NAME = "EndView";

    private GameObject _endCanvas;
    private GameObject _endPanel;

    private GameObject _againBtnObj;
    private Transform _endView;
    private Image _backImg;
    GameObject rankInfo;
    List<GameObject> rankList;

    List<GameObject> aixinObjs;
    List<GameObject> guanzhuObjs;
    Transform rankPanel;
    Vector3 infoPos;
    Transform rankScrol;
    private Button shareBtn;

    private List<TeamBatData> charaList;
    
    Vector3 pos;
    public override void initUI()
    {
        Instance = this;
        _endView = transform.Find("endView");
        _backImg = _endView.Find("Image").GetComponent<Image>();
        SetImgBack();

        _againBtnObj = GoTool.getChildByName(gameObject, "againBtn");
        EventTriggerListener.Get(_againBtnObj.gameObject).onClick = GameAgin;

        InitRankData();

        shareBtn = GoTool.getChildByName(gameObject, "shareBtn").GetComponent<Button>();
        shareBtn.onClick.AddListener(() => {
            
        });
    }

    void InitRankData()
    {

        rankPanel = _endView.Find("score");

        rankInfo = rankPanel.Find("player").gameObject;
        // Only the z of the template position is reused when rows are placed.
        infoPos = rankInfo.transform.localPosition;
        rankList = new List<GameObject>();
        aixinObjs = new List<GameObject>();
        guanzhuObjs = new List<GameObject>();
        rankScrol = GoTool.getChildByName(gameObject, "Content").transform;
    }

    private void SetImgBack()
    {
        string url = UrlConst.getTexturesUrl("_backImg2");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_backImg, url, string.Empty);
    }

    public void SetRankData()
    {
        charaList = Singleton<TeamBatModel>.GetInstance().GetTeamBatList();
        // i is declared outside the loop so that afterwards it equals the number of filled rows,
        // which is where the hiding loop starts.
        int i = 0;
        for (i = 0; i < charaList.Count; i++)
        {
            // Rows are made only for indexes without one: 3 teams then 5 creates rows 3 and 4, and
            // dropping to 2 later hides rows 2 to 4.
            if (rankList.Count <= i)
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(rankInfo);
                go.name = "rankInfo" + i;
                go.transform.SetParent(rankScrol);
                go.transform.localScale = new Vector3(1, 1, 1);
                rankList.Add(go);
                aixinObjs.Add(go.transform.Find("aixin").gameObject);
                guanzhuObjs.Add(go.transform.Find("guanzhu").gameObject);
                // Every row comes from the same template, so pos is the heart icon's starting
                // spot, restored below to undo a clickGuanzhu move.
                pos = aixinObjs[i].transform.localPosition;

                EventTriggerListener.Get(aixinObjs[i]).onClick = clickAixin;
                EventTriggerListener.Get(guanzhuObjs[i]).onClick = clickGuanzhu;
            }
            aixinObjs[i].transform.localPosition = pos;
            rankList[i].SetActive(true);
            // Row i sits at y = -60 - 100i, so the third row (i = 2) is at -260.
            rankList[i].transform.localPosition = new Vector3(0, -60 - 100 * i, infoPos.z);
            rankList[i].transform.Find("tabelText2").GetComponent<Text>().text = charaList[i].name;
            rankList[i].transform.Find("tabelText1").GetComponent<Text>().text = (i + 1) + "";
            rankList[i].transform.Find("tabelText3").GetComponent<Text>().text = charaList[i].energy + "";
            rankList[i].transform.Find("tabelText5").GetComponent<Text>().text = charaList[i].exp + "";
            // Colours are set both ways each time because rows are reused: the own row is cyan and
            // all others are white.
            if (charaList[i].role_id == Singleton<SelfModel>.GetInstance().GetMyId())
            {
                rankList[i].transform.Find("tabelText2").GetComponent<Text>().color = new Color(0, 1, 1);
                rankList[i].transform.Find("tabelText1").GetComponent<Text>().color = new Color(0, 1, 1);
                rankList[i].transform.Find("tabelText3").GetComponent<Text>().color = new Color(0, 1, 1);
                rankList[i].transform.Find("tabelText5").GetComponent<Text>().color = new Color(0, 1, 1);
            }
            else
            {
                rankList[i].transform.Find("tabelText2").GetComponent<Text>().color = new Color(1, 1, 1);
                rankList[i].transform.Find("tabelText1").GetComponent<Text>().color = new Color(1, 1, 1);
                rankList[i].transform.Find("tabelText3").GetComponent<Text>().color = new Color(1, 1, 1);
                rankList[i].transform.Find("tabelText5").GetComponent<Text>().color = new Color(1, 1, 1);
            }

        }

        // Height counts every row made so far, hidden ones too, so five rows with two shown gives
        // 500.
        rankScrol.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rankList.Count * 100);
        for (int j = i; j < rankList.Count; j++)
        {
            rankList[j].SetActive(false);
        }
    }
    public void clickAixin(GameObject obj)
    {

    }


    public void clickGuanzhu(GameObject obj)
    {
        // The follow icon's index is its row index, which matches charaList from the last
        // SetRankData.
        int i = guanzhuObjs.IndexOf(obj);

        SceneController.friendCare(charaList[i].role_id, 1);
        obj.SetActive(false);
        // The heart moves to the midpoint between the follow icon and its starting spot.
        aixinObjs[i].transform.localPosition = (obj.transform.localPosition + pos) / 2;

    }

    public override void Refresh()
    {
        SetRankData();
    }

    public void GameAgin(GameObject go)
    {
        Singleton<GameController>.GetInstance().GameAgin();
    }

}
