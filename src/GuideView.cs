
/*
 * Runs a four-page guide in which each page pairs one hint string with one image. The b1 and b2
 * controls step backward and forward through the pages with wrap-around, and clicking the mask
 * closes the panel. initUI finds the parts by name, shows a page, then wires the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GuideView : BasePanel {

	public static GuideView Instance;

	public GameObject b1;
	public GameObject b2;
	private Text t;
	/// <summary>
	/// Page images keyed 1 to 4, so hd can index this directly by page.
	/// </summary>
	private Dictionary<int,GameObject> dic=new Dictionary<int, GameObject>();
	/// <summary>
	/// Current page, kept in 1..4; str is read at page-1.
	/// </summary>
	private int page=1;

	private List<string> str=new List<string>()
	{
		"双击方向键可以加速移动，会由慢到快逐渐达到最大速度",
		"达到最大速度以后，可以按攻击键释放大招",
		"使用盾",
		"盾可以使攻击你的敌人眩晕"
	};

	public static string CLASS_NAME = "GuideView";
	public override void initUI(){
		Instance = this;
        foreach (var tf in gameObject.GetComponentsInChildren<Transform>(true))
        {
            if (tf.name == "b1")
            {
				b1 = tf.gameObject;
            }
			else if (tf.name == "b2")
			{
				b2 = tf.gameObject;
			}
			else if (tf.name == "tt")
			{
				t = tf.gameObject.GetComponent<Text> ();
			}else if (tf.name == "img1")
			{
				dic[1] = tf.gameObject;
			}else if (tf.name == "img2")
			{
				dic[2] = tf.gameObject;
			}else if (tf.name == "img3")
			{
				dic[3] = tf.gameObject;
			}else if (tf.name == "img4")
			{
				dic[4] = tf.gameObject;
			}
			else if (tf.name == "mask")
			{
				EventTriggerListener.Get(tf.gameObject).onClick =closeBtnClick;
			}
		}
		// A null argument is neither button here, so page is not stepped and the current page is
		// shown.
		hd (null);
		EventTriggerListener.Get(b1.gameObject).onClick = hd;
		EventTriggerListener.Get(b2.gameObject).onClick = hd;
	}
	/// <summary>
	/// Hides every image, steps page by the clicked button, wraps it (5 becomes 1, 0 becomes 4),
	/// then shows that page's text and image.
	/// </summary>
	private void hd (GameObject g)
	{
		foreach (var item in dic.Values)
		{
			item.SetActive (false);
		}
		if (g == b2)
		{
			page++;
		}
		else if (g == b1)
		{
			page--;
		}
		if (page > 4)
		{
			page = 1;
		}
		if (page < 1)
		{
			page = 4;
		}
		t.text = str [page-1];
		dic [page].SetActive (true);
	}
}
