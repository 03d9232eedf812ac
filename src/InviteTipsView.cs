/*
 * Holds the invitation tips panel and refreshes it only while in the login scene.
 * RefreshInviteTipsView requests the panel when no instance exists yet and otherwise has the
 * existing InviteTipsPanel reload its content; initUI sets the static Instance that decides
 * between the two.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteTipsView : BasePanel
{
	/* ==========单例========== */
	public static InviteTipsView Instance;
	/* ==========变量========== */
	private Transform _inviteTipsView;
	private Transform inviteTipsObj;
	private InviteTipsPanel inviteTipsPanel;
	/* ==========静态变量========== */
	new public static string CLASS_NAME = "InviteTipsView";
	/* ==========重写父类========== */
	// 初始化UI
	public override void initUI()
	{
		Instance = this;
		_inviteTipsView = transform.Find ("inviteTipsView");
		inviteTipsObj = _inviteTipsView.transform.Find ("inviteTipsPanel");
		inviteTipsPanel = new InviteTipsPanel (inviteTipsObj);
	}
	public static void RefreshInviteTipsView()
	{
		if (Singleton<SelfInfoModel>.GetInstance ().sceneStr != SceneDefine.login) {
			return;
		}
		if (Instance == null) {
			showPanel (new LoadPanelVo (InviteTipsView.CLASS_NAME, InviteTipsView.CLASS_NAME, Vector3.zero, false, true, true));
			return;
		}
		Instance.inviteTipsPanel.SetInfo ();
	}
}
