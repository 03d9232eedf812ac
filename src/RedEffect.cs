/*
 * Drives a full-screen red overlay for hurt and low-health states. The Image alpha pulses between
 * r1 and r2 in Update. showTime counts down and hides the object once it runs out. A black colour
 * (red channel 0) stops all of this, because Update returns early.
 */
using UnityEngine;
using UnityEngine.UI;
public class RedEffect : MonoBehaviour {
	private Image img;
	private float showTime = 0.5f;
	public float r1 = 0.1f;
	public float r2 = 0.4f;
	public float rate = 0.015f;
	public void initUI () {
		img = gameObject.GetComponent<Image>();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Black makes the red channel 0, which freezes Update, while false restores red at alpha r2.
	/// </summary>
	public void setBlack(bool bo){
		if(img == null){
			img = gameObject.GetComponent<Image>();
		}
		if(bo){
			img.color = new Color(0,0,0,1);
		}else{
			img.color = new Color(1,0,0,r2);
		}
	}
	
	public void setLowBlood(bool bo){
		// A showTime of 99999 keeps the overlay up indefinitely; switching off only happens when
		// showTime exceeds 1, so a short hurt flash is left to expire on its own.
		if(bo){
			gameObject.SetActive(true);
			showTime = 99999;
		}else if(showTime > 1){
			gameObject.SetActive(false);
			showTime = 0;
		}
	}

	public void setHurt(){
		// Alpha starts midway: with the defaults, (0.1 + 0.4) / 2 = 0.25.
		img.color = new Color(1,0,0,(r1+r2)/2);
		gameObject.SetActive(true);
		showTime = Mathf.Max(showTime, 0.2f);
	}

	public void SetChangRange(float getR1 = 0.1f, float getR2 = 0.4f)
	{
		r1 = getR1;
		r2 = getR2;
	}

	float tr = -1;
	void Update () {
		if(img == null||img.color.r == 0){
			return;
		}
		showTime -= Time.deltaTime;
		if(showTime <= 0){
			gameObject.SetActive(false);
		}
		if(img.color.a >= r2)
		{
			// Above r2 the step turns negative, for example alpha 0.4 gives 0.015 * (0.1 - 0.4) =
			// -0.0045 per frame. The step keeps that sign until alpha drops to r1 or below.
			tr = rate * (r1 - img.color.a);
		}
		if(img.color.a <= r1)
		{
			tr = rate * (r2 - img.color.a);
		}
		// A zero step would stall the pulse, so it falls back to a small rise.
		if(tr == 0)
		{
			tr = 0.01f;
		}
		img.color +=new Color(0,0,0,tr);
	}
}
