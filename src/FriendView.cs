/*
 * Builds a friend list panel and its pop-up action menu. initUI finds the item template, the
 * scroll Content and the menu by node name and must run before Refresh, which rebuilds ten
 * placeholder rows from that template. Clicking a row reaches the view through the static Instance
 * and opens FriendMenu at the row's position; the menu rebuilds one FriendMenuBtn per action, and
 * only the 聊天 action does anything when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendView : BasePanel
{
    public static FriendView Instance;

    public static string CLASS_NAME = "FriendView";
    public static LoadPanelVo loadPanelVo = new LoadPanelVo(CLASS_NAME, CLASS_NAME, Vector3.zero, false, true, true);
    
    GameObject item;
    GameObject Content;
    FriendMenu menu;
    FriendItem groupBtn;

    List<FriendItem> list = new List<FriendItem>();

    public override void initUI()
    {
        Instance = this;
        
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>(true))
        {
            string name = child.gameObject.name;

            if (name == "title") continue;

            if (name == "item")
            {
                item = child.gameObject;
                // The template itself is also wrapped as an item, so it gets its own click
                // handler.
                groupBtn = new FriendItem(item);
            }
            else if (name == "Content")
            {
                Content = child.gameObject;
            }
            else if (name == "menu")
            {
                menu = new FriendMenu(child.gameObject);
                menu.show(false);
            }
        }
    }

    /// <summary>
    /// Destroys the previous rows first so repeated refreshes don't stack copies; each row is
    /// offset by -140 * (i + 1), so the first sits at -140 and the tenth at -1400.
    /// </summary>
    public void SetRankData()
    {
        foreach (FriendItem fi in list)
        {
            GameObject.Destroy(fi.go);
        }
        list.Clear();

        int i = 0;
        float itemHight = 140;
        for (i = 0; i < 10; i++)
        {

            GameObject newItem = GoTool.copy(item, -itemHight * (i + 1), 0, false);
            FriendItem fi = new FriendItem(newItem);
            FriendVo v = new FriendVo("1", "name" + i);
            fi.update(v);
            list.Add(fi);
        }

        // Content height matches the ten rows: 10 * 140 = 1400.
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(128, 10 * itemHight);
    }

    public override void Refresh()
    {
        SetRankData();
    }

    public void showMenu(FriendItem fItem)
    {
        menu.show(true, fItem);
    }

}

public class FriendItem
{

    public GameObject go;

    public Text t1;
    public Text t2;
    public Image i;

    public FriendVo vo;
    public GroupVo gVo;

    /// <summary>
    /// Registers the click handler before looking up children; the Text and Image fields stay null
    /// when no child has the expected name.
    /// </summary>
    public FriendItem(GameObject g)
    {
        go = g;

        EventTriggerListener.Get(go).onClick += hd;

        foreach (Transform child in g.GetComponentsInChildren<Transform>(true))
        {
            string n = child.gameObject.name;

            if (n == "t1")
            {
                t1 = child.GetComponent<Text>();
            }
            else if (n == "t2")
            {
                t2 = child.GetComponent<Text>();
            }
            else if (n == "icon")
            {
                i = child.GetComponent<Image>();
            }
        }
    }

    public void hd(GameObject g)
    {
        FriendView.Instance.showMenu(this);
    }

    public void update(FriendVo v)
    {
        vo = v;

        t1.text = vo.name;

        // Loads the icon with the fixed key "1"; vo.icon is not consulted.
        IconTool.getIcon(i, "1", false);

    }

    void cb(LoaderInfo info = null)
    {
        // Uses the lower-left 100 by 100 pixels of the loaded texture, with the pivot at that
        // corner.
        Texture2D t = info.www.texture;
        i.sprite = Sprite.Create(t, new Rect(0, 0, 100, 100), Vector2.zero);
    }

    public void updateGvo(GroupVo gvo)
    {
        gVo = gvo;

        // With GroupVo defaults this shows "5/0".
        t1.text = gVo.all + "/" + gVo.now; 
    }

}

public class FriendMenu
{
    public GameObject go;
    public GameObject btn;
    RectTransform bg;


    List<FriendMenuBtn> list = new List<FriendMenuBtn>();

    public FriendMenu(GameObject g)
    {
        go = g;

        foreach (Transform child in g.GetComponentsInChildren<Transform>(true))
        {
            string n = child.gameObject.name;

            if (n == "bg")
            {
                bg = child.gameObject.GetComponent<RectTransform>();
            }
            else if (n == "btn")
            {
                btn = child.gameObject;
                btn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With no item, only visibility changes and the existing buttons stay; gVo is checked before
    /// vo, so an item carrying both gets the single 队伍信息 button.
    /// </summary>
    public void show(bool bo, FriendItem fItem = null)
    {
        go.SetActive(bo);

        if (fItem != null)
        {
            if (fItem.gVo != null)
            {
                showFun(new FriendFun[] { FriendFun.队伍信息 });
            }
            else if (fItem.vo != null)
            {
                showFun(new FriendFun[] { FriendFun.聊天, FriendFun.组队 });
            }

            go.transform.position = fItem.go.transform.position;
        }

    }

    /// <summary>
    /// Replaces all buttons: each copy of the hidden btn template gets offset 120 * i, and the
    /// background widens by 150 per button, so two actions give width 300 with the height kept.
    /// </summary>
    public void showFun(FriendFun[] arr)
    {
        foreach (FriendMenuBtn b in list)
        {
            GameObject.Destroy(b.go);
        }
        list.Clear();

        for (int i = 0; i < arr.Length; i++)
        {
            list.Add(new FriendMenuBtn(GoTool.copy(btn, 0, 120 * i, false), arr[i]));
        }

        bg.sizeDelta = new Vector2(150 * arr.Length, bg.sizeDelta.y);
    }
}

public class FriendMenuBtn
{
    public GameObject go;
    public Text t;

    FriendFun fun;

    public FriendMenuBtn(GameObject g, FriendFun fun)
    {
        go = g;
        this.fun = fun;

        foreach (Transform child in g.GetComponentsInChildren<Transform>(true))
        {
            string n = child.gameObject.name;

            if (n == "btnTxt")
            {
                t = child.GetComponent<Text>();
                // The label is the enum member's name as written.
                t.text = fun.ToString();
            }
        }

        // The handler is assigned rather than added, replacing whatever onClick held on this
        // listener.
        EventTriggerListener.Get(go).onClick = hd;
    }

    public void hd(GameObject g)
    {
        if (fun == FriendFun.聊天)
        {
            SdkTool.callSdk(ChatData.chatTo, new object[] { });
        }

    }

}

public class FriendVo
{
    public int type = 0;
    public string name;
    public int sex;
    public string icon;

    public int relation = 1;

    public FriendVo(string i, string n)
    {
        icon = i;
        name = n;
    }
}

public class GroupVo
{
    public int now = 0;
    public int all = 5;
}
