/*
 * Shows scrolling announcement text taken from SelfInfoModel. BeginScrol fetches the next
 * ScrolData and either hides the panel when its desc is empty or starts scrolling it. While a
 * message scrolls, a new request replaces it only if HasMorePriority reports true for the current
 * priority. When ScrolTextAction finishes, CallBack clears the flag and pulls the next message, so
 * messages chain until one comes back empty.
 */
using UnityEngine;

public class ScrolView : BasePanel
{
	public static ScrolView Instance;
	public static string CLASS_NAME = "ScrolView";

	private Transform _scrolCanvas;
	private Transform _scorlPanel;
	private Transform _scorlBar;
	private UnityEngine.UI.Text tips;
	private bool isScorl;
	private bool isCanCover;
	private int nowPrioriy;
	private float width;
	public override void initUI ()
	{
		Instance = this;
		nowPrioriy = 0;
		_scrolCanvas = base.transform.Find("scrolView");
		_scorlPanel = _scrolCanvas.Find("Panel");
		_scorlBar = _scorlPanel.Find("Scroll View");
		// The visible bar width is read once here and passed to every later scroll.
		width = _scorlBar.GetComponent<RectTransform>().sizeDelta.x;
		tips = GoTool.getChildByName(gameObject,"scrolDesc").GetComponent<UnityEngine.UI.Text>();
	}

	public override void Refresh ()
	{
		BeginScrol();
	}

	public void BeginScrol()
	{
		if(isScorl)
		{
			// A false result returns early, leaving the current message running.
			bool isHasMorePriority = Singleton<SelfInfoModel>.GetInstance().HasMorePriority(nowPrioriy);
			if(!isHasMorePriority)
			{
				return;
			}
		}
		ScrolData scrolVo = Singleton<SelfInfoModel>.GetInstance().GetScrolData();
		// An empty desc means nothing is left to show, so the panel is hidden.
		if(scrolVo.desc.Equals(string.Empty))
		{
			Hide();
		}
		else
		{
			nowPrioriy = scrolVo.priority;
			SetText(scrolVo.desc);
		}
	}

	public void Hide()
	{
		SetPanelActive(false);
	}

	public void SetText(string desc)
	{
		isScorl = true;
		tips.text = desc;
		// The text's preferred width and the bar width go to ScrolTextAction, which calls CallBack
		// when it is done.
		ScrolTextAction.Get (tips.gameObject).SetScorlInfo (tips.preferredWidth, width, CallBack);
	}

	private void CallBack()
	{
		// The flag is cleared before BeginScrol so the next message is not held back by the
		// priority check.
		isScorl = false;
		BeginScrol();
	}
}
