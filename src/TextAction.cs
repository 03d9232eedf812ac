/*
 * Pulses a Text by stepping its alpha between 0 and 1 by GmDefine.circleTime each frame, and can
 * switch its RGB between two colors. Get adds or reuses the component and caches the Text;
 * SetColorChange turns the switching on.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAction : MonoBehaviourExt
{
    bool isInit;
    private float _touchTrans;
    private float _touchReduce;
    private Text touchTxt;
    private bool isChangeColor;
    private Vector3 color1;
    private Vector3 color2;
    private Vector3 nowColor;
    public TextAction()
    {

    }

    private void Init()
    {
        isInit = true;
        _touchTrans = 1f;
        _touchReduce = 0.05f;
        touchTxt = GetComponent<Text>();
    }

    private void Update()
    {
        if(!isInit)
        {
            return;
        }
        nowColor = new Vector3(touchTxt.color.r, touchTxt.color.g, touchTxt.color.b);
        if (_touchTrans <= 0f)
        {
            _touchReduce = GmDefine.circleTime;
            // The swap happens while the text is fully faded, so the new color shows as it fades
            // back in; any current color other than color1 gives way to color1.
            if (isChangeColor)
            {
                if(nowColor == color1)
                {
                    nowColor = color2;
                }
                else
                {
                    nowColor = color1;
                }
            }
            
        }
        else if (_touchTrans >= 1f)
        {
            _touchReduce = -GmDefine.circleTime;
        }
        // The step is per frame, not per second; if circleTime were 0.05, one fade out and back in
        // would take about 40 frames.
        _touchTrans = _touchTrans + _touchReduce;
        touchTxt.color = new Color(nowColor.x, nowColor.y, nowColor.z, _touchTrans);
    }
    public void SetColorChange(Vector3 color1, Vector3 color2)
    {
        isChangeColor = true;
        this.color1 = color1;
        this.color2 = color2;
    }

    public static TextAction Get(GameObject obj)
    {
        TextAction script = obj.GetComponent<TextAction>();
        if (script == null)
        {
            script = obj.AddComponent<TextAction>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        return script;
    }
}
