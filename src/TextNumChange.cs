/*
 * Counts the number shown in a Text from a start value toward an end value, moving by the speed
 * truncated to an int each frame. Get caches the Text, so it must run before SetNumChange, which
 * shows the start value and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextNumChange : MonoBehaviourExt
{
    public bool isInit = false;
    private Text text;
    private int _startNum;
    private int _endNum;
    private int _nowNum;
    private float _speed;
    private bool pause;
    public TextNumChange()
    {

    }

    private void Init()
    {
        isInit = true;
        text = transform.GetComponent<Text>();
    }

    private void Update()
    {
        if (pause)
        {
            return;
        }
        // Speeds below 1 become 1.5, which truncates to a step of 1.
        if(_speed < 1)
        {
            _speed = 1.5f;
        }
        if (_endNum > _startNum)
        {
            // Passing the end is clamped: 0 to 10 at speed 3 displays 0, 3, 6, 9 and then 10
            // before pausing.
            if (_nowNum >= _endNum)
            {
                pause = true;
                _nowNum = _endNum;
            }
            text.text = _nowNum + string.Empty;
            _nowNum += (int)_speed;
        }
        else
        {
            // Equal start and end values also land here and stop on the first frame.
            if (_nowNum <= _endNum)
            {
                pause = true;
                _nowNum = _endNum;
            }
            text.text = _nowNum + string.Empty;
            _nowNum -= (int)_speed;
        }


    }

    public void SetNumChange(int startNum, int endNum, float speed = 2)
    {
        this._startNum = startNum;
        this._nowNum = startNum;
        this._endNum = endNum;
        text.text = _nowNum + string.Empty;
        this._speed = speed;
        pause = false;
    }

    public void SetSpeed(float speed)
    {
        this._speed = speed;
    }
    public static TextNumChange Get(GameObject obj)
    {
        TextNumChange script = obj.GetComponent<TextNumChange>();
        if (script == null)
        {
            script = obj.AddComponent<TextNumChange>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        script.GetComponent<TextNumChange>().enabled = true;
        return script;
    }
}
