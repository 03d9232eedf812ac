/*
 * Controls a panel of gun buttons, each named "btn" plus a gun id. RefreshEquipInfo shows only the
 * button for the local character's temporary equipment, and hides the panel when there is none.
 * Any button hides the panel and sends an equipment change for the character.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 操控控制
/// </summary>

public class EquipChangePanel {
	
	

	private Transform _panel;
	
	private Dictionary<string,UIButton> _equipTraList;
	
	private int _gunId;
	
	
	public EquipChangePanel( Transform panel) {
		
		_panel = panel;
		
		InitPanel ();

	}

	private void InitPanel(){

		_equipTraList = new Dictionary<string, UIButton> ();

		// Only direct children are taken, inactive ones included, so their names
		// must be unique or Add throws.
		foreach (Transform tra in _panel) {
			if(!tra.name.Equals(_panel.name)){
				UIButton ui = new UIButton(tra);
				_equipTraList.Add(tra.name,ui);
				// Every button runs the same action, and which one was clicked is not passed on.
				UnityEngine.Events.UnityAction ueAction=() =>{
					ClickToChange();
				};
				_equipTraList[tra.name].btn.onClick.AddListener(ueAction);
			}
		}

		RefreshEquipInfo ();

	}

	private void HideIcon(){
		foreach(UIButton btn in _equipTraList.Values){
			btn.transform.gameObject.SetActive(false);
		}
	}

	public void RefreshEquipInfo(){

		// Without a character the panel keeps its current state.
		if (ControlChara.GetChara () == null) {
			return;
		}

		EquipData vo = ControlChara.GetChara ()._equipMgr.GetTempEquip ();

		if (vo == null) {
			_panel.gameObject.SetActive(false);
			return;
		}

		_panel.gameObject.SetActive(true);
		SetEquipBtnIcon (vo.gunVo.id);

		if (vo.changeTrans) {
			TransChangeObj.Get(_panel.gameObject).SetTransMin();
		} else {
			TransChangeObj.Get(_panel.gameObject).ResetTrans();
		}

	}

	public void SetEquipBtnIcon(int gunId){
		_gunId = gunId;
		string btnName = "btn" + gunId;

		HideIcon ();

		// Gun id 3 looks for "btn3"; if it is missing, all buttons stay hidden while the panel
		// stays active.
		if (_equipTraList.ContainsKey (btnName)) {
			_equipTraList[btnName].transform.gameObject.SetActive(true);
		}
	

	}
	
	public void ClickToChange(){
		if (ControlChara.GetChara () == null) {
			return;
		} 

		_panel.gameObject.SetActive (false);
		ControlChara.GetChara ().SendChangeEquip ();

	}
	

}
