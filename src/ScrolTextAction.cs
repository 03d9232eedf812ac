/*
 * Scrolls an object to the left at TipsDefine.scrolSpeed units per second until it has travelled a
 * set distance, then stops and runs an optional callback. SetScorlInfo sets that distance to
 * descLength plus needLength, moves the object back to its recorded start position and starts the
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrolTextAction : MonoBehaviourExt
{

    public delegate void CallBack();
    CallBack _callBack;
    bool isInit;
    private bool start;
    private bool getStartState;
    private float nowLength;
    private float allLength;
    private float posx;
    private Vector3 startPos;
    public ScrolTextAction()
    {

    }

    private void Init()
    {
        isInit = true;
        nowLength = 0f;
        allLength = 1000f;
        startPos = this.transform.localPosition;
    }

    private void Update()
    {
        if(!isInit || !start)
        {
            return;
        }
        if (!getStartState)
        {
            getStartState = true;
            // Recorded only on the first running frame, so every later SetScorlInfo rewinds to
            // where that first run began.
            startPos = this.transform.localPosition;
        }
        if (nowLength < allLength)
        {
            nowLength += Time.deltaTime * TipsDefine.scrolSpeed;
            posx = transform.localPosition.x - Time.deltaTime * TipsDefine.scrolSpeed;
            transform.localPosition = new Vector3(posx, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            start = false;
            if (_callBack != null)
            {
                _callBack();
            }
        }
    }

    public void SetScorlInfo(float descLength,float needLength,CallBack callBack = null)
    {
        // E.g. 300 plus 200 at a speed of 100 gives a 5 second scroll over 500 units.
        allLength = descLength + needLength;
        nowLength = 0f;
        this.transform.localPosition = startPos;
        _callBack = callBack;
        start = true;
    }

    public static ScrolTextAction Get(GameObject obj)
    {
        ScrolTextAction script = obj.GetComponent<ScrolTextAction>();
        if (script == null)
        {
            script = obj.AddComponent<ScrolTextAction>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        return script;
    }
}
