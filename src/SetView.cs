/*
 * Settings panel with a sound tab of three volume sliders: game, effect and voice. While the panel
 * is open, UpdateSound polls the sliders each frame and pushes any changed value to SetSoundModel.
 * The mask closes the panel and stops the polling. The phone button calls an SDK account function
 * and is hidden for one channel. The control tab button is hidden, and the sound button takes its
 * place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetView : BasePanel
{
    public static SetView Instance = null;
    public static string CLASS_NAME = "SetView";

    Transform _setView;
    Transform _setPanel;

    Transform _maskPanel;
    Transform _setInfoPanel;

    Button controlBtn;
    Button soundBtn;

    GameObject phoneBtn;

    Image setOkImg;

    Transform _soundObj;
    Transform gameSound;
    Transform gameSoundSlider;
    Transform effectSound;
    Transform effectSoundSlider;
    Transform yuyinSound;
    Transform yuyinSoundSlider;

    bool isCanSetSound;

    float lastGameSound;
    float lastEffectSound;
    float lastYuyinSound;

    /// <summary>
    /// Starts on the sound tab; RefreshBtn and RefreshInfo read it to order the tab buttons and
    /// show the sound controls.
    /// </summary>
    int btnIdx = 2;             //1,控制方式 2,声音

    /// <summary>
    /// Buttons and slider references are found before base.initUI runs; hideBtn runs last and needs
    /// phoneBtn assigned.
    /// </summary>
    public override void initUI()
    {
        Instance = this;
        _setView = transform.Find("setView");
        _setPanel = _setView.Find("setPanel");

        _maskPanel = _setView.Find("mask");
        EventTriggerListener.Get(_maskPanel.gameObject).onClick = HideView;

        InitBtn();
        InitSetInfo();
        base.initUI();
        hideBtn();
    }

    void InitBtn()
    {
        controlBtn = _setPanel.Find("controlBtn").GetComponent<Button>();
        
        // The control button's position is read before it is hidden so the sound button can be
        // moved into that slot.
        Vector3 posV3 = controlBtn.transform.localPosition;
        controlBtn.gameObject.SetActive(false);             //暂时隐藏该按钮


        soundBtn = _setPanel.Find("soundBtn").GetComponent<Button>();
        phoneBtn = _setPanel.Find("phoneBtn").gameObject;
        soundBtn.transform.localPosition = posV3;


        EventTriggerListener.Get(soundBtn.gameObject).onClick = SetSound;
        EventTriggerListener.Get(phoneBtn).onClick = SetPhone;

        RefreshBtn();
    }

    /// <summary>
    /// Hides the phone button only when the SDK channel is "7682". Off Android the channel is null
    /// and the button stays. Exceptions are rethrown unchanged.
    /// </summary>
    void hideBtn()
    {
        try
        {
            if (SdkTool.FNChannel() == "7682")
            {
                phoneBtn.gameObject.SetActive(false);
            }
        }
        catch (Exception) { throw; }
    }

    void SetPhone(GameObject go)
    {
        SdkTool.callSdk(SdkTool.API_4399SenselessAccountSetFunc);
    }

    void InitSetInfo()
    {
        _setInfoPanel = _setPanel.Find("setInfoPanel");

        _soundObj = _setInfoPanel.Find("soundObj");

        gameSound = _soundObj.Find("gameSound");
        gameSoundSlider = gameSound.Find("soundSlider");

        effectSound = _soundObj.Find("effectSound");
        effectSoundSlider = effectSound.Find("soundSlider");

        yuyinSound = _soundObj.Find("yuyinSound");
        yuyinSoundSlider = yuyinSound.Find("soundSlider");

        RefreshInfo();
    }


    /// <summary>
    /// The active tab gets sibling index 100, which puts it last so it draws above the other; the
    /// inactive one goes to index 1.
    /// </summary>
    void RefreshBtn()
    {
        if (btnIdx == 1)
        {
            controlBtn.transform.SetSiblingIndex(100);
            soundBtn.transform.SetSiblingIndex(1);
        }
        else if (btnIdx == 2)
        {
            controlBtn.transform.SetSiblingIndex(1);
            soundBtn.transform.SetSiblingIndex(100);
        }
    }

    /// <summary>
    /// Copies the model's volumes into the last* fields and the sliders, so UpdateSound finds no
    /// change until the user moves a slider.
    /// </summary>
    void RefreshInfo()
    {
        if (btnIdx == 1)
        {
            _soundObj.gameObject.SetActive(false);
        }
        else if(btnIdx == 2)
        {
            _soundObj.gameObject.SetActive(true);
        }

        lastGameSound = SetSoundModel.GetInstance().gameSound;
        lastEffectSound = SetSoundModel.GetInstance().effectSound;
        lastYuyinSound = SetSoundModel.GetInstance().yuyinSound;
        gameSoundSlider.GetComponent<Slider>().value = lastGameSound;
        effectSoundSlider.GetComponent<Slider>().value = lastEffectSound;
        yuyinSoundSlider.GetComponent<Slider>().value = lastYuyinSound;
    }

    void SetControl(GameObject obj)
    {
        btnIdx = 1;
        RefreshBtn();
        RefreshInfo();
    }

    void SetSound(GameObject obj)
    {
        btnIdx = 2;
        RefreshBtn();
        RefreshInfo();
    }

    public override void OnUpdate(float dt)
    {
        UpdateSound(dt);
    }

    /// <summary>
    /// Each slider is compared with its last sent value and only changed ones are written. For
    /// example, moving the effect slider from 0.5 to 0.6 sends one SetSound(effectType, 0.6).
    /// </summary>
    void UpdateSound(float dt)
    {
        if (btnIdx == 1 || !isCanSetSound)
        {
            return;
        }

        float gameSlider = gameSoundSlider.GetComponent<Slider>().value;
        float effectSlider = effectSoundSlider.GetComponent<Slider>().value;
        float yuyinSlider = yuyinSoundSlider.GetComponent<Slider>().value;

        if (lastGameSound != gameSlider)
        {
            lastGameSound = gameSlider;
            Singleton<SetSoundModel>.GetInstance().SetSound(SoundDefine.gameType, gameSlider);
        }

        if (lastEffectSound != effectSlider)
        {
            lastEffectSound = effectSlider;
            Singleton<SetSoundModel>.GetInstance().SetSound(SoundDefine.effectType, effectSlider);
        }

        if (lastYuyinSound != yuyinSlider)
        {
            lastYuyinSound = yuyinSlider;
            Singleton<SetSoundModel>.GetInstance().SetSound(SoundDefine.yuyinType, yuyinSlider);
        }
    }

    /// <summary>
    /// Clearing isCanSetSound stops slider polling while the panel is hidden.
    /// </summary>
    void HideView(GameObject obj)
    {
        SetPanelActive(false);
        isCanSetSound = false;
    }

    /// <summary>
    /// Values are reloaded from the model before polling is enabled, so the first frame compares
    /// against current settings.
    /// </summary>
    public override void Refresh()
    {
        RefreshBtn();
        RefreshInfo();

        isCanSetSound = true;
    }

    /// <summary>
    /// The login view is hidden while this panel shows and shown again when it closes.
    /// </summary>
    public override void SetPanelActive(bool value)
    {
        base.SetPanelActive(value);
        loginView.SetPanelVisible(!value);

        FightView.SetRoundHide(CLASS_NAME,value);
    }
}
