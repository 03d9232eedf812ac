/*
 * Slides a RectTransform along x through a fixed sequence: wait btweenTime, move from start to
 * middle, stay for stayTime, move from middle to end, then pause and run the callback. Get adds or
 * reuses the component, caches the RectTransform and clears pause. SetMove or SetSecondMove then
 * loads a path, and the next Update snaps the object to the start position. The steps are tracked
 * in state 0 to 3, with 100 marking the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjScrolMove : MonoBehaviourExt
{
    public delegate void CallBack();
    public bool isInit = false;
    private Vector2 _startPos;
    private Vector2 _middlePos; 
    private Vector2 _endPos;
    private float _moveSpeed;
    private float _stayTime;
    private bool pause;
    private int state;
    private int _endState;
    private bool initPos;
    private float _stayLastTime;
    private float _btweenTime;
    private float _btweenlastTime;
    private CallBack _callBack;
    RectTransform trsRec;
    public ObjScrolMove()
    {

    }

    private void Init()
    {
        isInit = true;
        trsRec = transform.GetComponent<RectTransform>();
    }

    void Awake()
    {
        
    }
    private void Update()
    {
        if (pause)
        {
            return;
        }
        if(!initPos)
        {
            trsRec.localPosition = new Vector3(_startPos.x,_startPos.y,0);
            initPos = true;
        }
        if(state == 0)
        {
            if(_btweenlastTime < _btweenTime)
            {
                _btweenlastTime += Time.deltaTime;
            }
            else
            {
                state = 1;
            }
        }
        else if(state == 1)
        {
            // Arrival snaps the object onto the middle position, removing any overshoot; arrival
            // at the end position in step 3 gets no such snap.
            if (IsMoveTarget(_startPos, _middlePos))
            {
                state += 1;
                _stayLastTime = 0f;
                trsRec.localPosition = new Vector3(_middlePos.x, _middlePos.y, 0);
            }
        }
        else if (state == 2)
        {
            _stayLastTime += Time.deltaTime;
            if (_stayLastTime > _stayTime)
            {
                state += 1;
            }
        }
        else if (state == 3)
        {
            if (IsMoveTarget(_middlePos, _endPos))
            {
                state = 100;
                pause = true;
                if (_callBack != null)
                {
                    _callBack();
                }
            }
        }
        // endState ends the run early: with 2 the sequence stops in the same frame the middle is
        // reached, skipping the stay and the exit. None of the steps sets the default of 4, so it
        // leaves the full run in place.
        if(state == _endState)
        {
            state = 100;
            pause = true;
            if (_callBack != null)
            {
                _callBack();
            }
        }
 
    }
    /// <summary>
    /// Moves x by moveSpeed times deltaTime in the direction from startPos to targetPos. It reports
    /// arrival only once the current x is already past the target, or at once when both x values
    /// are equal; y and z are kept.
    /// </summary>
    private bool IsMoveTarget(Vector2 startPos,Vector2 targetPos)
    {
        int isEnd = 0;
        Vector3 newPos = new Vector3(0f,0f,0f);
        if (startPos.x < targetPos.x)
        {
            if (trsRec.localPosition.x > targetPos.x)
            {
                isEnd += 1;
            }
            else
            {
                newPos.x += _moveSpeed * Time.deltaTime;
            }
        }
        else if (startPos.x > targetPos.x)
        {
            if (trsRec.localPosition.x < targetPos.x)
            {
                isEnd += 1;
            }
            else
            {
                newPos.x -= _moveSpeed * Time.deltaTime;
            }
        }
        else
        {
            isEnd ++ ;
        }
        trsRec.localPosition = new Vector3(trsRec.localPosition.x + newPos.x, trsRec.localPosition.y, trsRec.localPosition.z);
    
        if (isEnd >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void SetMove(Vector2 startPos, Vector2 middlePos, Vector2 endPos,float moveSpeed, float stayTime, int endState = 4,float btweenTime = 0, CallBack callBack = null)
    {
        // SetMove adds 450 to every x while SetSecondMove uses the positions unchanged; neither
        // touches pause, so a finished run restarts only after Get clears it.
        _startPos = new Vector2(startPos.x + 450, startPos.y);
        _middlePos = new Vector2(middlePos.x + 450, middlePos.y);
        _endPos = new Vector2(endPos.x + 450, endPos.y);
        _moveSpeed = moveSpeed;
        _stayTime = stayTime;

        _btweenTime = btweenTime;
        _btweenlastTime = 0f;

        state = 0;
        _callBack = callBack;
        _endState = endState;
        initPos = false;
    }

    public void SetSecondMove(Vector2 startPos, Vector2 middlePos, Vector2 endPos, float moveSpeed, float stayTime, int endState = 4, float btweenTime = 0, CallBack callBack = null)
    {
        _startPos = new Vector2(startPos.x, startPos.y);
        _middlePos = new Vector2(middlePos.x, middlePos.y);
        _endPos = new Vector2(endPos.x, endPos.y);
        _moveSpeed = moveSpeed;
        _stayTime = stayTime;

        _btweenTime = btweenTime;
        _btweenlastTime = 0f;
        state = 0;
        _callBack = callBack;
        _endState = endState;
        initPos = false;
    }
    public static ObjScrolMove Get(GameObject obj)
    {
        ObjScrolMove script = obj.GetComponent<ObjScrolMove>();
        if (script == null)
        {
            script = obj.AddComponent<ObjScrolMove>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        script.GetComponent<ObjScrolMove>().enabled = true;
        script.pause = false;
        return script;
    }
}
