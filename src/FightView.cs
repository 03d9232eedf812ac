/*
 * Builds and runs the in-battle HUD. initUI looks up child transforms under fightCanvas and wires
 * the button callbacks, and after that Update, GlobalTimer intervals and static entry points keep
 * the display in step with the player's character. Presses and releases on the fire, jump, shield
 * and arrow buttons go to the controlled PlayerChara, which IsHasContro looks up lazily from
 * SceneMgr by the player's id. Interval timers run the match countdown, the respawn countdown and
 * repeated firing; each keeps its id in a field where -1 means none, and HideView and destoryPanel
 * clear them. Static fields hold the control scheme (saved in PlayerPrefs under one key), the
 * arrow-button hold state and the touch-stick hide requests, so other code can use them without
 * the panel. The static Refresh methods reach the live panel through Instance and do nothing while
 * none is registered.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System;

public class FightView : BasePanel
{
        /// <summary>
        /// Root of every lookup in the init methods; initUI sets it first, so every later Find
        /// resolves against it.
        /// </summary>
        private Transform _fightCanvas;
        private Transform clickRightPanel;
        public RedEffect redEffect;
        private Button shootBtn;
        private Button shieldBtn;
        private Button jumpBtn;
        private Transform _selectImg;
        /// <summary>
        /// Cached controlled character, read after IsHasContro, which fetches it again when it is
        /// null or its baseData is null.
        /// </summary>
        private PlayerChara controlChara;
        private Button _abtn1;
        private Button _abtn2;
        private Button _abtn3;
        private Image _abtn1Img;
        private Image _abtn2Img;
        private Image _abtn3Img;
        /// <summary>
        /// Only stored and returned through SetDownState and GetDownState.
        /// </summary>
        private bool _downState;
        private Text nowTime;
        /// <summary>
        /// Seconds left in the match; RefreshTime sets it and the one-second interval in SetTime
        /// counts it down.
        /// </summary>
        private int lastTime;
        /// <summary>
        /// InitTypeInfo sets this in team battles; while it is true, the countdown tick returns
        /// before decrementing, so the clock stays frozen.
        /// </summary>
        private bool pauseTime;
        private GameObject rankInfo;
        /// <summary>
        /// Pool of rows cloned from rankInfo; rows are reused across refreshes, and surplus rows
        /// are deactivated rather than destroyed.
        /// </summary>
        private List<GameObject> rankList;
        private GameObject myRankInfo;
        private Transform infos;
        /// <summary>
        /// Local position of the title row; each rank row and the player's own row are offset from
        /// it.
        /// </summary>
        private Vector3 infoPos;
        private Transform deadPanel;
        private Text _deadTimeTxt;
        private float _deadLastTime;
        private Transform leftPanel;
        private Transform topPanel;
        private Transform rightTopPanel;
        private EquipChangePanel _equipChangePanel;
        private MinimapPanel _minimapPanel;
        private FpsPanel fpsPanel;
        private GameObject arrowBtn;
        private Transform arrowselect;
        /// <summary>
        /// Double-tap state for the arrow buttons: the press count in the current run, its
        /// direction (-1 left, 1 right) and the seconds since the run began, advanced by
        /// UpdateClick.
        /// </summary>
        public int clickCount;
        public int clickRotate;
        public float clickLastTime;
        /// <summary>
        /// Last gun model id shown; kept so SetShootIcon can redraw with a null argument when only
        /// the big state changes.
        /// </summary>
        private int gunId;
        /// <summary>
        /// True while the character is at max speed, which selects the _2 variant of the
        /// fire-button sprite.
        /// </summary>
        private bool isBig;
        /// <summary>
        /// Ids of timers from GlobalTimer; -1 means no timer has been started for that slot.
        /// </summary>
        private int shootAction = -1;
        private int jumpAction = -1;
        private int timeActionId = -1;
        private int _deadActionId = -1;

        public static string CLASS_NAME = "FightView";
        public static int joyType = JoyType.round;
        /// <summary>
        /// True while any hide request is open in hideRoundList; showCtrs will not show the stick
        /// while it is set.
        /// </summary>
        public static bool hideRound = false;
        /// <summary>
        /// Open hide requests keyed by name; SetRoundHide adds and removes them and keeps hideRound
        /// equal to whether any remain.
        /// </summary>
        public static Dictionary<string, bool> hideRoundList = new Dictionary<string, bool>();
        /// <summary>
        /// Names of the aBtn* objects found by redInfo, which BtnExit walks to reset the entries of
        /// arrow.
        /// </summary>
        private static List<string> arrowK = new List<string>();
        /// <summary>
        /// Per-button hold state keyed by object name; BtnEnter sets one entry true and BtnExit
        /// sets all of them false.
        /// </summary>
        public static Dictionary<string, bool> arrow = new Dictionary<string, bool>();
        /// <summary>
        /// Set by a press on the fire button and cleared by OnUp for a release on any of the three
        /// action buttons.
        /// </summary>
        public static bool attackBtnDown = false;

        public static FightView Instance
        {
                get
                {
                        // Panels are registered in BasePanel.panelInstanceDic under their class
                        // name. The cast gives null if the entry holds another panel type, and the
                        // getter returns null when there is no entry.
                        if (BasePanel.panelInstanceDic.ContainsKey(CLASS_NAME))
                        {
                                return BasePanel.panelInstanceDic[CLASS_NAME].basePanel as FightView;
                        }
                        return null;
                }
        }

        public override void initUI()
        {
                _fightCanvas = this.transform.Find("fightCanvas");
                // Order matters here: redInfo finds arrowBtn, which InitLeftInfo reads, and
                // InitTopInfo and InitRightTopInfo must set topPanel and rightTopPanel before
                // InitTypeInfo hides them.
                redInfo();
                InitRightPanel();
                InitRightBoInfo();
                InitLeftInfo();
                InitTopInfo();
                InitRightTopInfo();
                InitDeadInfo();
                InitTypeInfo();
                InitEquipChangeInfo();
                InitMinimapPanel();
        }

        private void InitRightPanel()
        {
                clickRightPanel = _fightCanvas.Find("clickRightPanel");
                // A tap anywhere on the right panel sends a break-all-frozen request for the
                // controlled character; if no character is found, the tap does nothing.
                UnityEngine.Events.UnityAction closeActiom = delegate() {
                        if (IsHasContro())
                        {
                                controlChara.SendBreakAllFrozen();
                        }
                };
                // The Button component is added here at run time rather than looked up, and this
                // listener is its only one.
                Button closeBtn = clickRightPanel.gameObject.AddComponent<Button>(); 
                closeBtn.onClick.AddListener(closeActiom);
        }

        private void InitEquipChangeInfo()
        {
                var equipPanel = _fightCanvas.Find("equipPanel");

                _equipChangePanel = new EquipChangePanel(equipPanel);
        }

        private void InitMinimapPanel()
        {
                var minimapPanel = _fightCanvas.Find("MinimapPanel");

                _minimapPanel = new MinimapPanel(minimapPanel);
        }

        public void InitTypeInfo()
        {
                // Team battles hide the top timer panel and the rank panel and freeze the
                // countdown.
                if(Singleton<GameController>.GetInstance().IsTeamBattle())
                {
                        topPanel.gameObject.SetActive(false);
                        rightTopPanel.gameObject.SetActive(false);
                        pauseTime = true;
                }
        }

        private void  redInfo()
        {
                // RedEffect is attached to redBg at run time and initialised before the scan
                // below.
                redEffect = _fightCanvas.Find("redBg").gameObject.AddComponent<RedEffect>();

                redEffect.initUI();

                // Passing true includes inactive descendants, so buttons hidden in the prefab are
                // still found and wired.
                Transform[] buttons = _fightCanvas.GetComponentsInChildren<Transform>(true);
                
                foreach(Transform button in buttons)
                {
                    // Names are matched exactly, except for the aBtn prefix. The arrowBtn match
                    // must happen in this loop, before SetJoyCtrs below, because showCtrs toggles
                    // that object.
                    if(button.gameObject.name == "arrowBtn")
                    {
                        arrowBtn = button.gameObject;
                        arrowBtn.SetActive(false);
                    }
                    else if(button.gameObject.name == "changBtn")
                    {
                            EventTriggerListener.Get(button.gameObject).onClick = changeCtr;
                    }
                    else if(button.gameObject.name == "selectImg2")
                    {
                        arrowselect = button;
                        arrowselect.gameObject.SetActive(false);
                    }
                    else if(button.gameObject.name.StartsWith("aBtn"))
                    {
                        // Each arrow button starts unheld; a pointer entering or leaving the
                        // button drives its state afterwards.
                        arrow[button.gameObject.name] = false;
                        arrowK.Add(button.gameObject.name);
                        EventTriggerListener.Get(button.gameObject).onEnter = BtnEnter;
                        EventTriggerListener.Get(button.gameObject).onExit = BtnExit;
                    }
                }

                // This reads the stored preference, and the next line applies it. After building,
                // the saved scheme is therefore shown and the saved choice is kept; with none saved
                // yet, the arrow buttons are shown.
                joyType = PlayerPrefs.GetInt("msj_JoyType",JoyType.btn);

                SetJoyCtrs(joyType);
        }

       

        void Update()
        {
            // fpsPanel and _minimapPanel are created in initUI, so Update depends on initUI having
            // run.
            fpsPanel.Update(Time.deltaTime);
            SetShootBigIcon();
            // On Android, any frame with zero touches calls BtnExit. That releases every arrow
            // button and hides the arrow ring even when no exit event arrived.
            if(Global.isAndroid)
            {
                if(Input.touchCount == 0)
                {
                    BtnExit(null);
                }
            }

            UpdateClick(Time.deltaTime);

            _minimapPanel.UpdateInfo(Time.deltaTime);
        }

       private void changeCtr(GameObject go)
       {
                // Opens the SetView settings panel; the arguments are passed straight through to
                // BasePanel.showPanel.
                BasePanel.showPanel(new LoadPanelVo(SetView.CLASS_NAME, SetView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);
       }

       public void ChangeJoyType()
       {
            // Flips between the two schemes, saves the new one, then applies it to this panel.
            if(joyType == JoyType.btn)
            {
                joyType = JoyType.round;
            }
            else
            {
                joyType = JoyType.btn;
            }

            PlayerPrefs.SetInt("msj_JoyType", joyType);

            showCtrs();
       }

        public void showCtrs()
        {
            // In the button scheme the touch stick is hidden and the arrow buttons shown. In the
            // stick scheme the arrow buttons are hidden, and the stick is shown only when no hide
            // request is open.
            if(joyType == JoyType.btn)
            {
                    Singleton<TouchStickCtrs>.GetInstance().HideTouch();

                    arrowBtn.SetActive(true);
            }
            else{
                   if (!hideRound)
                    {
                        Singleton<TouchStickCtrs>.GetInstance().ShowTouch();
                    }
                    arrowBtn.SetActive(false);
            }
        }

        public static void SetJoyCtrs(int type)
        {
            // Being static, this can run with no FightView. The value is saved either way, and the
            // implicit bool test on Instance skips showCtrs when it is null.
            joyType = type;

            PlayerPrefs.SetInt("msj_JoyType", joyType);

            if (FightView.Instance)
            {
                    Instance.showCtrs();
            }
        }

        private void BtnEnter(GameObject go)
        {
                // Hold state is set for every aBtn* button, but the ring moves only for aBtn1 and
                // aBtn2; 160 is the ring's width and height.
                arrow[go.name] = true;

                if (go == _abtn1.gameObject)
                {
                        SetParent(arrowselect, _abtn1Img.transform, 160f,new Vector3(0f,0f,0f));
                }

                if (go == _abtn2.gameObject)
                {
                        SetParent(arrowselect, _abtn2Img.transform,160f, new Vector3(0f,0f,0f));
                }
        }

        private void BtnExit(GameObject go)
        {
            // Releases every arrow button, not only go. go may be null, as it is when Update calls
            // this.
            foreach (string key in arrowK)
            {
                    arrow[key] = false;
            }

            if(arrowselect.gameObject.activeSelf)
            {
                arrowselect.gameObject.SetActive(false);
            }
        }
  
        private void InitRightBoInfo()
        {
                // Fire, jump and shield share OnDown and OnUp, which tell them apart by comparing
                // the sender with each button's GameObject.
                leftPanel  = _fightCanvas.Find("leftPanel");

                shootBtn = _fightCanvas.Find("leftPanel/shootBtn").GetComponent<Button>();
                jumpBtn = _fightCanvas.Find("leftPanel/jumpBtn").GetComponent<Button>();
                shieldBtn = _fightCanvas.Find("leftPanel/shieldBtn").GetComponent<Button>();

                _selectImg = leftPanel.Find("selectImg");

                _selectImg.gameObject.SetActive(false);

             EventTriggerListener.Get(shootBtn.gameObject).onDown = OnDown;
             EventTriggerListener.Get(jumpBtn.gameObject).onDown = OnDown;
             EventTriggerListener.Get(shieldBtn.gameObject).onDown = OnDown;

             EventTriggerListener.Get(shootBtn.gameObject).onUp = OnUp;
             EventTriggerListener.Get(jumpBtn.gameObject).onUp = OnUp;
             EventTriggerListener.Get(shieldBtn.gameObject).onUp = OnUp;

                // Shows the current gun's icon if a character is already controlled; otherwise the
                // icon waits for RefreshShootView.
                RefreshShoot();
        }

        private void UpdateClick(float dt)
        {
                // Advanced each frame by Update and compared against GmDefine.clickTwoTime to
                // detect a repeated press.
                clickLastTime += dt;
        }

        private void InitLeftInfo()
        {

                // arrowBtn must already have been set by redInfo. Only aBtn1 and aBtn2 get press
                // handlers here; aBtn3 is looked up for its position in GetBtnMoveDownPos.
                _abtn1 = arrowBtn.transform.Find("aBtn1").GetComponent<Button>();
                _abtn2 = arrowBtn.transform.Find("aBtn2").GetComponent<Button>();
                _abtn3 = arrowBtn.transform.Find("aBtn3").GetComponent<Button>();
                _abtn1Img = arrowBtn.transform.Find("aBtn1/Image").GetComponent<Image>();
                _abtn2Img = arrowBtn.transform.Find("aBtn2/Image").GetComponent<Image>();
                _abtn3Img = arrowBtn.transform.Find("aBtn3/Image").GetComponent<Image>();
                EventTriggerListener.Get(_abtn1.gameObject).onDown = LeftAction;
                EventTriggerListener.Get(_abtn2.gameObject).onDown = RightAction;
        }

        private void LeftAction(GameObject game)
        {
                // The direction goes to KeyCtrs before the control check, so it is recorded even
                // while no character is found.
                var result = Singleton<KeyCtrs>.GetInstance().SetClickFan(-1);

                if (!IsHasContro())
                {
                        return;
                }

                // A press counts as a repeat when it matches the last direction, a run is open,
                // and the time since the run began is under GmDefine.clickTwoTime. With a limit of
                // 0.3, a left press at 0 starts a run, and a left press at 0.2 makes clickCount 2
                // and uses skill 1; a right press starts a new run instead. clickLastTime is not
                // reset on a repeat, so a third quick press also uses the skill while still under
                // the limit.
                if (clickRotate == -1 && clickCount > 0 && clickLastTime < GmDefine.clickTwoTime)
                {
                        clickCount += 1;

                        if (IsHasContro())
                        {
                                controlChara.isClickArow = true;
                                var useRet =  controlChara.UseSkill1(true);

                        }
                }
                else
                {
                        // Starts a new run in this direction; the press that starts a run does not
                        // use the skill itself.
                        clickCount = 1;
                        clickRotate = -1;
                        clickLastTime = 0;
                }
        }

        private void RightAction(GameObject game)
        {
                // Mirror of LeftAction with direction 1; the repeat rule is the same.
                var result = Singleton<KeyCtrs>.GetInstance().SetClickFan(1);

                if (!IsHasContro())
                {
                        return;
                }

                if (clickRotate == 1 && clickCount > 0 && clickLastTime < GmDefine.clickTwoTime)
                {
                        clickCount += 1;

                        if (IsHasContro())
                        {
                                controlChara.isClickArow = true;
                                var useRet =  controlChara.UseSkill1(true);

                        }
                }
                else
                {
                        clickCount = 1;
                        clickRotate = 1;
                        clickLastTime = 0;
                }
        }

        private void SetLeftInfo()
        {
                // Called from Refresh; its one effect is the character lookup that IsHasContro
                // performs.
                if (!IsHasContro())
                {
                        return;
                }


        }

        private void InitTopInfo()
        {
                topPanel = _fightCanvas.Find("topPanel");

                nowTime = _fightCanvas.Find("topPanel/leftTime").GetComponent<Text>();

                // FpsPanel is built on topPanel and ticked from Update.
                fpsPanel = new FpsPanel(topPanel);
        }

        private void SetTopInfo()
        {
                // Reads the remaining seconds from SelfModel and restarts the countdown through
                // RefreshTime.
                lastTime = Singleton<SelfModel>.GetInstance().NowTime;

                RefreshTime(lastTime);
        }

        private void InitRightTopInfo()
        {
                rightTopPanel = _fightCanvas.Find("rightTopPanel");

                // The title row also serves as the template cloned for each rank row and for the
                // player's own row.
                rankInfo = _fightCanvas.Find("rightTopPanel/infos/infostitle").gameObject;

                infos = _fightCanvas.Find("rightTopPanel/infos");

                rankList = new List<GameObject>();

                // Captured once, so later rows are placed relative to the title's original spot.
                infoPos = rankInfo.transform.localPosition;
        }

        private void InitDeadInfo()
        {

                deadPanel = _fightCanvas.Find("deadPanel");

                _deadTimeTxt = deadPanel.Find("deadTime").GetComponent<Text>();
                // Hidden until SetDeadInfo is called for a death.
                deadPanel.gameObject.SetActive(false);
        }

        public void SetDeadInfo(string killerName,bool isBorn = false)
        {

                // Any earlier respawn poll is stopped first, so repeated calls do not leave two
                // intervals writing the text.
                if (_deadActionId != -1)
                {
                        GlobalTimer.GetInstance().ClearTimer(_deadActionId);
                }
                // isBorn means a respawn: the panel is hidden and no new poll starts.
                if(isBorn)
                {
                        deadPanel.gameObject.SetActive(false);
                        return;
                }               
                deadPanel.gameObject.SetActive(true);

           

                Action controlWork = delegate() {
                        // The poll stops itself and hides the panel once no character is
                        // controlled, the character has no data, or it is no longer dead.
                        if (!IsHasContro() || controlChara.charaData ==null || !controlChara.charaData.isDead)
                        {
                                GlobalTimer.GetInstance().ClearTimer(_deadActionId);
                                deadPanel.gameObject.SetActive(false);

                                return;
                        }

                        // Seconds until respawn come from the config cooldown normally and from
                        // the team selection time in team battles.
                        float maxTime = ConfigDefine.deadCd;

                        if(Singleton<GameController>.GetInstance().IsTeamBattle())
                        {
                                maxTime = Singleton<SelfModel>.GetInstance().teamSelectTime;
                                // Each 100 ms tick takes 0.1 from selectGunTime, so it falls by
                                // about one per second while the poll runs.
                                Singleton<SelfModel>.GetInstance().selectGunTime -= 0.1f;
                        }

                        // Rounded up, so the number shown stays above 0 until the full time has
                        // passed: maxTime 5 and deadTime 3.2 give ceil(1.8) = 2.
                        int leftTime = (int) Mathf.Ceil(maxTime - controlChara.deadTime);

                        _deadTimeTxt.text = leftTime + string.Empty;
                };
                // Runs every 100 ms until the check above clears it.
                _deadActionId = GlobalTimer.GetInstance().SetInterval((uint) 100, controlWork);

        }

        public void AddPlayer(GameObject obj)
        {
                // Requests one AI through PrcController only while the number of AI characters is
                // below AiDefine.maxAiNum; at the cap it returns.
                int aiNum = Singleton<CharaCtrs>.GetInstance().GetCharaNumByType(SceneObjDefine.charaAi);

                if (aiNum >= AiDefine.maxAiNum)
                {
                        return;
                }
                
                Singleton<PrcController>.GetInstance().PrcOneAiInfo(1,true);
        }

        float GetEndScale(int killType,int num)
        {

                // Kill config rows are keyed by the count as a string; deadKill needs no row and
                // uses a fixed score of 100.
                KillscoreVo killScore = null;
                if (killType != KillType.deadKill)
                {
                        killScore = KillscoreModel.instance().GetVo(num + string.Empty);
                }

                int score = 0;

                // player_kill always reads row "1", while multi_kill uses score and constant_kill
                // uses score2 from the row for num.
                if (killType == KillType.player_kill)
                {
                        score = KillscoreModel.instance().GetVo("1").score;
                }
                else if (killType == KillType.multi_kill)
                {
                        score = killScore.score;
                }
                else if (killType == KillType.constant_kill)
                {
                        score = killScore.score2;
                }
                else if (killType == KillType.deadKill)
                {
                        score = 100;
                }
              
                // Takes the natural log of score/100, divides it by 10 and adds 0.2. The division
                // is integer, so 100 and 150 both give ln 1 = 0 and a result of 0.2. A score of
                // 1000 gives ln 10 / 10 + 0.2 ≈ 0.43, and 10000 gives ≈ 0.66, which the cap below
                // cuts to 0.5.
                float ret = (float)(Math.Log(score / 100) / 10f + 0.2);

                if (ret > 0.5f)
                {
                        ret = 0.5f;
                }
                return ret;
        }

        public bool IsHideKillData(int killType,string name,int num)
        {
                // Only continuous kills can be hidden, and only when their row's display is 0;
                // every other kill type returns false.
                if (killType == KillType.constant_kill)
                {
                        KillscoreVo killScore = KillscoreModel.instance().GetVo(num + string.Empty);

                        if (killScore.display == 0)
                        {
                                return true;
                        }
                }
                return false;
        }


        void SetBatTxtColor(int id,Text text)
        {
            // Outside team battles, and for ids with no character, the text colour is left
            // unchanged.
            if(Singleton<GameController>.GetInstance().IsTeamBattle())
            {
                BaseChara chara = Singleton<CharaCtrs>.GetInstance().GetChara(id);

                if(chara != null)
                {
                    // The player's own character takes myColor, the same side takes myTeamColor
                    // and all others take direnColor, each with alpha 1.
                    if(chara.isSelfControl)
                    {
                        text.color = new Color(DiffColor.myColor.x,DiffColor.myColor.y,DiffColor.myColor.z,1);
                    }
                    else if(chara.isMyZhenying())
                    {
                        text.color = new Color(DiffColor.myTeamColor.x,DiffColor.myTeamColor.y,DiffColor.myTeamColor.z,1);
                    }
                    else
                   {
                        text.color = new Color(DiffColor.direnColor.x,DiffColor.direnColor.y,DiffColor.direnColor.z,1);
                   }
                }
            }
        }

        private void RefreshShoot()
        {
                if (IsHasContro())
                {
                        // The gun equipped on the controlled character decides the icon.
                        var equipData = controlChara._equipMgr._isEquipData;

                        SetShootIcon(equipData.gunVo);
                }
        }

        private void SetShootIcon(GunVo gunvo = null)
        {
                string url = UrlConst.getpackuiUrl("fight");

                string name = string.Empty;

                // With no gun passed, the cached gunId is reused, which lets SetShootBigIcon
                // redraw just the size variant.
                if (gunvo == null)
                {
                
                }
                else
                {
                        gunId = gunvo.model_id;
                }

                // No gun has been seen yet, so there is no sprite to draw.
                if (gunId == 0)
                {
                        return;
                }

                // Only these three ids map to sprite names; any other id leaves name empty, or
                // just "_2" when big.
                switch (gunId)
                {
                        case 1101:
                                name = GunDefine.Name1101;
                                break;
                        case 1201:
                                name = GunDefine.Name1201;
                                break;
                        case 1301:
                                name = GunDefine.Name1301;
                                break;
                }

                if (isBig)
                {
                        name += "_2";
                }
               

                // The sprite is loaded by name from the fight UI atlas onto the fire button's
                // Image.
                Singleton<LoadAtlas>.GetInstance().SetImgSprite(shootBtn.GetComponent<Image>(), url, name);
        }


        private void SetShootBigIcon()
        {
                if (IsHasContro())
                {
                        // Redraws only when isMaxSpeed changes, so the sprite is not reloaded
                        // every frame.
                        if (controlChara.charaData.isMaxSpeed && !isBig)
                        {
                                isBig = true;
                                SetShootIcon(null);
                        }
                        else if (!controlChara.charaData.isMaxSpeed && isBig)
                        {
                                isBig = false;
                                SetShootIcon(null);
                        }
                }

        }

        void UpdateMiniPos(Vector3 pos)
        {
                _minimapPanel.UpdateRolePos(pos);
        }


        public void RefreshRankInfo()
        {
                // Shows at most the first five entries of the rank data, creating rows only as
                // needed.
                var retList = Singleton<RankModel>.GetInstance().GetRankData();

                int k = 0;
                for (k = 0; k < retList.Count && k < 5; k++)
                {
                        if (rankList.Count <= k)
                        {
                                // A new row is cloned only when the pool holds fewer than k + 1
                                // rows.
                                GameObject child = GameObject.Instantiate(rankInfo) as GameObject;
                                child.name = "rankInfo" + k;

                                child.transform.SetParent(infos);

                                // SetParent keeps the world transform by default, so scale is
                                // reset to 1 afterwards to match the template.
                                child.transform.localScale = new Vector3(1, 1, 1);

                                rankList.Add(child);
                        }

                        rankList[k].gameObject.SetActive(true);
                        // Rows are 56 units apart, starting one step above the title: k = 0 sits
                        // at infoPos.y + 56, k = 1 at infoPos.y and k = 2 at infoPos.y - 56.
                        rankList[k].transform.localPosition = new Vector3(infoPos.x, infoPos.y - 56 * (k - 1), infoPos.z);

                        rankList[k].transform.Find("TextName").GetComponent<Text>().text = retList[k].name;
                        // The rank shown is the list position plus one, not a stored rank.
                        rankList[k].transform.Find("TextNumber").GetComponent<Text>().text = (k + 1) + string.Empty;
                        rankList[k].transform.Find("TextNum").GetComponent<Text>().text = retList[k].killNum + string.Empty;

                        // The player's own row is tinted cyan and the others white. Both colours
                        // are written on every refresh because rows are reused.
                        if (retList[k].id == Singleton<SelfModel>.GetInstance().GetMyId())
                        {
                                rankList[k].transform.Find("TextName").GetComponent<Text>().color = new Color(0, 255, 255);
                                rankList[k].transform.Find("TextNumber").GetComponent<Text>().color = new Color(0, 255, 255);
                                rankList[k].transform.Find("TextNum").GetComponent<Text>().color = new Color(0, 255, 255);
                        }
                        else
                        {
                                rankList[k].transform.Find("TextName").GetComponent<Text>().color = new Color(255, 255, 255);
                                rankList[k].transform.Find("TextNumber").GetComponent<Text>().color = new Color(255, 255, 255);
                                rankList[k].transform.Find("TextNum").GetComponent<Text>().color = new Color(255, 255, 255);
                        }
                }

                // The player's own row is drawn separately, so it shows whenever GetMyData returns
                // data, including outside the top five.
                var myData = Singleton<RankModel>.GetInstance().GetMyData();

                SetMyRank(myData);

                // k ends at the number of rows filled, so every pooled row past that point is
                // hidden.
                for (int j = k; j < rankList.Count; j++)
                {
                        rankList[j].SetActive(false);
                }
        }

        public void SetMyRank(RankData myData)
        {

                // With no data, the row is hidden if it exists; it is created only on the first
                // call that has data.
                if (myData == null)
                {
                        if (myRankInfo != null)
                        {
                                myRankInfo.SetActive(false);
                        }
                        return;
                }


                if (myRankInfo ==null)
                {
                    myRankInfo =  GameObject.Instantiate(rankInfo) as GameObject;
                    myRankInfo.name = "myRankInfo";

                    myRankInfo.transform.SetParent(infos);
                    myRankInfo.transform.localScale = new Vector3(1, 1, 1);

                    // The colour is set once at creation, because this row only ever shows the
                    // player.
                    myRankInfo.transform.Find("TextName").GetComponent<Text>().color = new Color(0, 255, 255);
                    myRankInfo.transform.Find("TextNumber").GetComponent<Text>().color = new Color(0, 255, 255);
                    myRankInfo.transform.Find("TextNum").GetComponent<Text>().color = new Color(0, 255, 255);
                }

                myRankInfo.SetActive(true);
                // Placed 244 units below the title, under the five-row block, whose last row sits
                // at infoPos.y - 168.
                myRankInfo.transform.localPosition = new Vector3(infoPos.x, infoPos.y - 244, infoPos.z);

                myRankInfo.transform.Find("TextName").GetComponent<Text>().text = myData.name;

                // Unlike the list rows, the number here is the rankId taken from the data.
                myRankInfo.transform.Find("TextNumber").GetComponent<Text>().text = myData.rankId + string.Empty;
                myRankInfo.transform.Find("TextNum").GetComponent<Text>().text = myData.killNum + string.Empty;

        }

        public List<BaseChara> GetRankList(Dictionary<int,BaseObj> charaList)
        {
                List<BaseChara> ret = new List<BaseChara>();
                // The keys are copied to an array first, and the list is built from that snapshot.
                int[] keyList = new int[charaList.Count];
                charaList.Keys.CopyTo(keyList, 0);
                foreach (var key in keyList)
                {
                        ret.Add(charaList[key] as BaseChara);
                }

                // Exchange sort by kills, highest first: for each i, any later entry with more
                // kills is swapped into position i. Kills of 2, 5, 3 become 5, 2, 3 after i = 0
                // and 5, 3, 2 after i = 1.
                for (int i = 0; i < ret.Count; i++)
                {
                        for (int j = i + 1; j < ret.Count; j++)
                        {
                                if (ret[i].charaData.kill < ret[j].charaData.kill)
                                {
                                        var temp = ret[j];
                                        var temp2 = ret[i];
                                        ret[i] = temp;
                                        ret[j] = temp2;
                                }
                        }
                }

                return ret;
        }

        public void RefreshTime(int time)
        {
                lastTime = time;

                // A time of zero or less is stored, but it does not update the text or start the
                // countdown.
                if (lastTime <= 0)
                {
                        return;
                }

                // The time is shown in minute form by ChangeMath.GetMinuteTime, then the
                // per-second countdown is restarted.
                nowTime.text = ChangeMath.GetMinuteTime(lastTime);

                SetTime();
        }

        public void SetTime()
        {
                // Any running countdown is cleared, so only one interval decrements lastTime.
                if (timeActionId != -1)
                {
                        GlobalTimer.GetInstance().ClearTimer(timeActionId);
                }

                Action controlWork = delegate()
                {
                        if (pauseTime)
                        {
                            return;
                        }

                        lastTime--;
                        nowTime.text = ChangeMath.GetMinuteTime(lastTime);
                        // Within the final GmDefine.lastHideTime seconds, a TextAction is added
                        // once to flash the text between red and white; the GetComponent check
                        // stops it being added again.
                        if (lastTime < GmDefine.lastHideTime && lastTime > 0)
                        {
                            if(nowTime.GetComponent<TextAction>() == null)
                            {
                                var action = TextAction.Get(nowTime.gameObject);

                                action.SetColorChange(new Vector3(255,0,0),new Vector3(255,255,255));
                            }
                        }
                        else if (lastTime <= 0)
                        {
                                if (nowTime.GetComponent<TextAction>())
                                {
                                        nowTime.GetComponent<TextAction>().enabled = false;
                                }

                                Singleton<GameController>.GetInstance().GameOver();
                                GlobalTimer.GetInstance().ClearTimer(timeActionId);
                        }
                };
                // Ticks every 1000 ms, taking one second off lastTime per tick.
                timeActionId = GlobalTimer.GetInstance().SetInterval((uint) 1000, controlWork);
        }

        /// <summary>
        /// A press moves the selection ring onto the pressed button. The fire button fires once
        /// immediately, then again every 100 ms while held. The jump button sets moveUp, and the
        /// shield button uses the second skill.
        /// </summary>
        public void OnDown(GameObject obj)
        {
                if (!IsHasContro())
                {
                        return;
                }

                if (obj == shootBtn.gameObject)
                {
                        SetParent(_selectImg, shootBtn.transform, 135f, new Vector3(0, 0, 0));

                        attackBtnDown = true;

                        // Clearing any previous fire interval stops a second press from leaving
                        // two repeating timers.
                        if (shootAction != -1)
                        {
                                GlobalTimer.GetInstance().ClearTimer(shootAction);
                        }
                        
                        controlChara.UseSkillByEquip(true);

                        Action controlWork = delegate() {
                                // Each tick only checks that controlChara is set before firing
                                // again.
                                if (controlChara == null)
                                {
                                        return;
                                }

                               controlChara.UseSkillByEquip(true);

                              // In tutorial step guid14, a repeat tick marks the attack as used.
                              // The immediate first shot does not, so the button must be held for
                              // at least one tick.
                              if (Singleton<LearnController>.GetInstance().sceneState == LearnDefine.guid14 && Singleton<GameController>.GetInstance().IsGuid())
                              {
                                      Singleton<LearnController>.GetInstance().isUsingToAttack = true;
                              }
                        };
                        shootAction = GlobalTimer.GetInstance().SetInterval((uint) 100, controlWork);
                }

                if (obj == jumpBtn.gameObject)
                {
                        SetParent(_selectImg, jumpBtn.transform, 135f, new Vector3(0, 0, 0));

                        // Jump sets moveUp to 1 on the character and starts no timer.
                        controlChara.moveUp = 1;
                }

                if (obj == shieldBtn.gameObject)
                {
                        SetParent(_selectImg, shieldBtn.transform, 135f, new Vector3(0, 0, 0));
                        controlChara.UseSkillTwo();
                }
        }

        private void SetParent(Transform needSet, Transform parent, float width,Vector3 pos)
        {
                // The ring is activated before the null check, so a null parent shows it wherever
                // it already is.
                if (!needSet.gameObject.activeSelf)
                {
                        needSet.gameObject.SetActive(true);
                }

                if (parent == null)
                {
                        return;
                }

                needSet.SetParent(parent);
                // The ring is mirrored on x only when parent is aBtn1's own object; any other
                // parent gets scale 1.
                if (parent.gameObject == _abtn1.gameObject)
                {
                        needSet.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                        needSet.localScale = new Vector3(1, 1, 1);
                }
                needSet.localPosition = pos;

                // width sets both sides of the ring: 135 for the action buttons and 160 for the
                // arrows.
                needSet.GetComponent<RectTransform>().sizeDelta = new Vector2(width, width);

        }

        public void SetShootBtnCir()
        {

                SetParent(_selectImg, shootBtn.transform, 135f, new Vector3(0, 0, 0));
        }

        public void SetJumpBtnCir()
        {
                SetParent(_selectImg, jumpBtn.transform, 135f, new Vector3(0, 0, 0));
        }

        public void OnUp(GameObject obj)
        {
                // The hold flag and the ring are cleared before the control check, so a release
                // always resets them.
                attackBtnDown = false;

                _selectImg.gameObject.SetActive(false);

                if (!IsHasContro())
                {
                        return;
                }

                if (obj == shootBtn.gameObject)
                {
                        // Stops the repeat fire started in OnDown, then fires the release action
                        // UseSkillByPower.
                        if (shootAction != -1)
                        {
                                GlobalTimer.GetInstance().ClearTimer(shootAction);
                        }

                        controlChara.UseSkillByPower();
                }

                if (obj == jumpBtn.gameObject)
                {
                        if (jumpAction != -1)
                        {
                                GlobalTimer.GetInstance().ClearTimer(jumpAction);

                                jumpAction = -1;
                        }
                }
        }

        public void ChangeClip(GameObject obj)
        {
                if (!IsHasContro())
                {
                        return;
                }

                // Asks the equipment manager to refresh the clip for the current equipment.
                controlChara._equipMgr.RefreshClipByEquip();
        }

        public Vector3 GetJumpBtnPos()
        {
                return jumpBtn.transform.position;
        }

        public Vector3 GetShootBtnPos()
        {
                return shootBtn.transform.position;
        }

        public GameObject GetJumpBtnObj()
        {
                return jumpBtn.gameObject;
        }

        public GameObject GetShootBtnObj()
        {
                return shootBtn.gameObject;
        }

        public Vector3 GetBtnMovePos()
        {
                return _abtn2.transform.position;
        }

        public Vector3 GetBtnMoveDownPos()
        {
                return _abtn3.transform.position;
        }

        public void SetDownState(bool state)
        {
                _downState = state;
        }

        public bool GetDownState()
        {
                return _downState;
        }

        public override void Refresh()
        {
                // Runs the control lookup, restarts the countdown from SelfModel and rebuilds the
                // rank rows.
                SetLeftInfo();

                SetTopInfo();

                RefreshRankInfo();
        }

        public void SetWin(bool state =false)
        {
                // A win gives the canvas the main scene camera; otherwise worldCamera is cleared.
                if (state)
                {
                        _fightCanvas.GetComponent<Canvas>().worldCamera = SceneCtrs.mainCameRal;
                }
                else
                {
                        _fightCanvas.GetComponent<Canvas>().worldCamera = null;
                }
        }

        public bool IsHasContro()
        {
                // Looks the character up again when it is missing or its baseData is gone, using
                // the player's id from SelfModel.
                if (controlChara == null || controlChara.baseData == null)
                {
                        controlChara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, Singleton<SelfModel>.GetInstance().GetMyId()) as PlayerChara;
                }

                // Only a failed lookup returns false; a character that is found counts even if its
                // baseData is still null.
                if (controlChara == null)
                {
                        return false;
                }

                return true;
        }

  public override void HideView()
        {
                    // Stops each of the four intervals that was started, so no countdown, fire or
                    // respawn tick runs while the view is hidden.
                    if (timeActionId != -1)
                            {
                                    GlobalTimer.GetInstance().ClearTimer(timeActionId);
                            }

                                 if (shootAction != -1)
                                 {
             GlobalTimer.GetInstance().ClearTimer(shootAction);
     }

                                 if (jumpAction != -1)
                                 {
                         GlobalTimer.GetInstance().ClearTimer(jumpAction);
                 }

                                 if (_deadActionId != -1)
                                 {
                                         GlobalTimer.GetInstance().ClearTimer(_deadActionId);
                                 }

        }

  public override void destoryPanel()
        {
                        // Base teardown runs first, then the same four intervals are cleared as in
                        // HideView.
                        base.destoryPanel();

                        if (timeActionId != -1)
                                {
                                        GlobalTimer.GetInstance().ClearTimer(timeActionId);
                                }

                                 if (shootAction != -1)
                                 {
                                         GlobalTimer.GetInstance().ClearTimer(shootAction);
                                 }

                                 if (jumpAction != -1)
                                 {
                                         GlobalTimer.GetInstance().ClearTimer(jumpAction);
                                 }

                                 if (_deadActionId != -1)
                                 {
                                         GlobalTimer.GetInstance().ClearTimer(_deadActionId);
                                 }

        }

  /// <summary>
  /// Each name is a separate hide request. The stick stays hidden while any request remains. The
  /// stick call uses hideRound, so a release shows the stick only when no other requests are
  /// still open. It acts only when the saved scheme is the touch stick.
  /// </summary>
  public static void SetRoundHide(string name,bool hide)
  {
      // A release removes only an open request; a release for a name not in the list changes
      // nothing.
      if(!hide && hideRoundList.ContainsKey(name))
      {
          hideRoundList.Remove(name);      
      }
      else if(hide)
      {
          hideRoundList[name] = hide;
      } 
      if (hideRoundList.Count > 0)
      {
          hideRound = true;
      }
      else
      {
          hideRound = false;
      }

      // This local hides the static joyType and reads the saved scheme, which defaults to the
      // stick when nothing is saved.
      int joyType = PlayerPrefs.GetInt("msj_JoyType",JoyType.round);

      if(joyType == JoyType.round)
      {
           if(hideRound)
           {
               Singleton<TouchStickCtrs>.GetInstance().HideTouch();
           }
           else
           {
               Singleton<TouchStickCtrs>.GetInstance().ShowTouch();
           }
      }
  }

  public static void RefreshChangeEquipView()
  {
          // Does nothing unless a panel is registered and initUI has built its equip panel.
          if (Instance != null && Instance._equipChangePanel != null)
          {
                  Instance._equipChangePanel.RefreshEquipInfo();
          }
  }


  public static void RefreshShootView(GunVo gunvo)
  {
        if (Instance != null)
          {
                  // Passing the new gun updates the cached gunId as well as the fire icon.
                  Instance.SetShootIcon(gunvo );
          }
  }


  public static void RefreshMiniPos(Vector3 pos)
  {
                  if (Instance != null)
                  {
                          // Forwards the position to the minimap marker on the live panel.
                          Instance.UpdateMiniPos(pos);
                  }
  }

}
