/*
 * Binds one UI row, made of Slider, Text, InputField and Button children, to the GmDefine value
 * picked by its ConType. The slider and input field mirror each other, and any edit writes the
 * slider value into GmDefine. The constructor's onUpdate(null) goes the other way and reads
 * GmDefine into the slider. The button re-centres the slider's range on its current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConItem {

	private GameObject go;
	private ConType type;
	private Slider slider;
	private float maxValue;
	private float minValue;
	private string strDesc;
	private Text desc;
	private InputField inputF;
	private Button btn;
	

	public ConItem(ConType t, GameObject obj, float max,float min){

		type = t;
		go = obj;

		maxValue = max;
		minValue = min;

		slider = obj.transform.Find ("Slider").gameObject.GetComponent<Slider> ();
		desc = obj.transform.Find ("Text").gameObject.GetComponent<Text> ();
		inputF = obj.transform.Find ("InputField").gameObject.GetComponent<InputField> ();
		btn = obj.transform.Find ("Button").gameObject.GetComponent<Button> ();

		slider.maxValue = maxValue;
		slider.minValue = minValue;
		desc.text = t.ToString();
		inputF.text = string.Empty;

		EventTriggerListener.Get (slider.gameObject).onUpdateSelect = onUpdate;
		EventTriggerListener.Get (inputF.gameObject).onUpdateSelect = onUpdate;
		EventTriggerListener.Get (btn.gameObject).onClick = changeClick;

		// A null object means load from GmDefine rather than write to it.
		onUpdate (null);

	}

    private void changeClick(GameObject go)
    {
        // The range becomes value ±10, so a value of 35 gives 25 to 45.
        slider.minValue = slider.value - 10;
        slider.maxValue = slider.value + 10;
    }

	private void onUpdate(GameObject go){

		if (go == slider.gameObject) {
			inputF.text = slider.value.ToString ();
		} else if (go == inputF.gameObject) {
			int num = 0;
			// Text that is not a whole number, such as "3.5", parses as 0, and the slider then
			// clamps it into its range.
			int.TryParse (inputF.text, out num);
			slider.value = num;
		}

		switch(type){

		case ConType.横移:
			if (go == null) {
				slider.value = GmDefine.speed;
			} else {
				GmDefine.speed = slider.value;
			}

			
			break;
		case ConType.起跳:
			
			if (go == null) {
				slider.value = GmDefine.jumpSpeed;
			} else {
				GmDefine.jumpSpeed = slider.value;
			}

			
			break;

		case ConType.重力:
			
			if (go == null) {
				slider.value = GmDefine.jumpGri;
			} else {
				GmDefine.jumpGri = slider.value;
			}

			
			break;

		case ConType.二跳:
			
			if (go == null) {
				slider.value = GmDefine.jumpSpeed_2;
			} else {
				GmDefine.jumpSpeed_2 = slider.value;
			}
			break;
		case ConType.同步:
			
			if (go == null) {
				slider.value = GmDefine.posTime;
			} else {
				GmDefine.posTime = slider.value;
			}
			break;
		}

		// Only the initial load re-centres the range and fills the input field.
		if (go == null) {
            slider.minValue = slider.value - 10;
            slider.maxValue = slider.value + 10;
			inputF.text = slider.value.ToString ();
		}
	}


}
