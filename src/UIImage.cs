/*
 * Holders pairing a Transform with the Button, Image or Text on it; components are looked up once
 * in each constructor, so components added later are not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton {
	public Transform transform;
	public Button btn;
	public Image image;
	public UIButton(Transform trans){

		transform = trans;

		btn = transform.GetComponent<Button> ();

		image = transform.GetComponent<Image>();

	}
}

public class UIImage {
	public Transform transform;
	public Image image;
	public UIImage(Transform trans){
		

		transform = trans;

		image = transform.GetComponent<Image>();
		
	}
}

public class UIText {
	public Transform transform;
	public Text text;
	public UIText(Transform trans){
		

		transform = trans;
		
		text = transform.GetComponent<Text>();
		
	}
}
