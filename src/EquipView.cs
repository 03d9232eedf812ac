/*
 * Equipment panel. initUI scans all descendants, inactive ones included, wiring each "btnClose" to
 * close and wrapping Role1 and Role2 as EquipInfoItem rows. Refresh calls choose on each row.
 * Showing or hiding this panel also hides or shows loginView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装备界面
/// </summary>
public class EquipView : BasePanel
{
    public static EquipView Instance;

    public static string CLASS_NAME = "EquipView";

    private List<EquipInfoItem> list = new List<EquipInfoItem>();


    public static LoadPanelVo loadPanelVo = new LoadPanelVo(CLASS_NAME, CLASS_NAME, Vector3.zero, false, true, true);

    public override void initUI()
    {
        Instance = this;

        foreach (Transform tra in gameObject.GetComponentsInChildren<Transform>(true))
        {
            if (tra.gameObject.name == "btnClose")
            {
                // This reaches the SetPanelActive override below, so closing also updates
                // loginView.
                EventTriggerListener.Get(tra.gameObject).onClick = closeBtnClick;
            }
            else if (tra.gameObject.name == "Role1")
            {
                list.Add(new EquipInfoItem(tra.gameObject, "player1"));
            }
            else if (tra.gameObject.name == "Role2")
            {
                list.Add(new EquipInfoItem(tra.gameObject, "player2"));
            }



        }
    }

    public override void Refresh()
    {

        foreach (EquipInfoItem item in list)
        {
            item.choose();
        }

    }

    public override void SetPanelActive(bool value)
    {
        base.SetPanelActive(value);
        if (!value)
        {
            // Closing updates the red-dot marker; the new fans stay new until the friends panel closes.
            loginView.updateRed();
        }
        // loginView is visible exactly while this panel is hidden.
        loginView.SetPanelVisible(!value);
    }

    public static void update()
    {
        // Unity's bool check is also false once Instance is destroyed, so update does nothing
        // then.
        if (Instance)
        {
            Instance.Refresh();
        }
    }

}
