/*
 * Animates a UI element in one of four looping modes chosen by GuidFinger state constants. Two
 * modes slide horizontally or vertically from _pos1 past _pos2, jump back and repeat. The other
 * two are a shrink pulse and a grow pulse. SetMove takes world positions, while SetMiniPos takes
 * local positions and converts them to world. In the scale modes each wrap, after a start delay,
 * lowers _allNum unless it is 10000 or more, and the object deactivates once the count drops below
 * 0. The default of 11000 therefore loops without end. Get must run first, since Init fetches the
 * RectTransform.
 */
using UnityEngine;

/// <summary>
/// 移動
/// </summary>
public class ObjMoveAction : MonoBehaviourExt
{
    public bool isInit = false;

    private int _state;

    private Vector3 _pos1;

    private Vector3 _pos2;


    private float speed;

    RectTransform recTrans;

    private int _allNum;

    private float _lastCdTime;
    private float _lastTime;

    private void Init()
    {
        isInit = true;
        speed = GuidFinger.speed;
        recTrans = transform.GetComponent<RectTransform>();
    }


    void Update()
    {
        if (_state == GuidFinger.horiState)
        {
            // The direction comes from which endpoint has the larger x. The element moves speed
            // units per second, and once past _pos2 it snaps back to _pos1. With x running from 0
            // to 100 at speed 200, one pass takes about 0.5 s.
            if (_pos1.x < _pos2.x)
            {
                if (recTrans.position.x > _pos2.x)
                    recTrans.position = _pos1;
                recTrans.position = new Vector3(recTrans.position.x + Time.deltaTime * speed, recTrans.position.y, recTrans.position.z);
            }
            else
            {
                if (recTrans.position.x < _pos2.x)
                    recTrans.position = _pos1;
                recTrans.position = new Vector3(recTrans.position.x - Time.deltaTime * speed, recTrans.position.y, recTrans.position.z);
            }
        }
        else if (_state == GuidFinger.verState)
        {
            if (_pos1.y < _pos2.y)
            {
                if (recTrans.position.y > _pos2.y)
                    recTrans.position = _pos1;
                recTrans.position = new Vector3(recTrans.position.x, recTrans.position.y + Time.deltaTime * speed, recTrans.position.z);
            }
            else
            {
                if (recTrans.position.y < _pos2.y)
                    recTrans.position = _pos1;
                recTrans.position = new Vector3(recTrans.position.x, recTrans.position.y - Time.deltaTime * speed, recTrans.position.z);
            }
        }
        else if (_state == GuidFinger.scaleState)
        {
            // Scaling waits _lastCdTime seconds, 0.8 by default, after SetMove or SetMiniPos reset
            // _lastTime.
            if (_lastTime < _lastCdTime)
            {
                _lastTime += Time.deltaTime;
                return;
            }
            // In this mode _pos2.x is a scale threshold, not a position. When the scale falls
            // below it, the scale snaps back to 1 and one cycle is counted.
            if (recTrans.localScale.x < _pos2.x)
            {
                recTrans.localScale = new Vector3(1, 1, 1);
                // With num = 2 the count runs 1, 0, -1, so the object hides on the third wrap.
                if (_allNum < 10000 && this.gameObject.activeSelf)
                    _allNum--;
                if (_allNum < 0 && this.gameObject.activeSelf)
                    this.gameObject.SetActive(false);
            }
            recTrans.localScale = new Vector3(recTrans.localScale.x - speed * Time.deltaTime, recTrans.localScale.y - speed * Time.deltaTime, recTrans.localScale.z - speed * Time.deltaTime);
        }
        else if (_state == GuidFinger.scaleBigState)
        {
            if (_lastTime < _lastCdTime)
            {
                _lastTime += Time.deltaTime;
                return;
            }
            // The grow pulse rises from 0 and snaps back to 0 once the scale reaches 0.5, counting
            // down the same way.
            if (recTrans.localScale.x >= 0.5f)
            {
                recTrans.localScale = new Vector3(0, 0, 0);
                if (_allNum < 10000 && this.gameObject.activeSelf)
                    _allNum--;
                if (_allNum < 0 && this.gameObject.activeSelf)
                    this.gameObject.SetActive(false);
            }
            recTrans.localScale = new Vector3(recTrans.localScale.x + speed * Time.deltaTime, recTrans.localScale.y + speed * Time.deltaTime, recTrans.localScale.z + speed * Time.deltaTime);
        }
    }


    public void SetMove(int state, Vector3 pos1, Vector3 pos2, bool setScale = false, int num = 11000, float lastCdTime = 0.8f)
    {
        _state = state;
        _pos1 = pos1;
        _pos2 = pos2;
        _lastCdTime = lastCdTime;
        _lastTime = 0;
        speed = GuidFinger.speed;
        recTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        recTrans.localScale = new Vector3(1, 1, 1);
        // The start is offset by (+20, -20), rotated 90 degrees and begun at scale 0. When _pos2.x
        // is above 0, that zero scale wraps on the first frame after the delay and costs a count,
        // which num++ offsets.
        if (setScale && state == GuidFinger.scaleState)
        {
            _pos1.x = _pos1.x + 20f;
            _pos1.y = _pos1.y - 20f;
            recTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 90f));
            recTrans.localScale = new Vector3(0, 0, 0);
            num++;
        }
        if (state == GuidFinger.scaleState)
        {
            speed = GuidFinger.scaleSpeed;
        }
        recTrans.position = _pos1;
        _allNum = num;
    }
    /// <summary>
    /// Switches to the grow pulse, undoes the (+20, -20) offset and spends one count. _lastTime is
    /// not reset, so any start delay that has passed is not repeated.
    /// </summary>
    public void SetMoveToBig()
    {
        _state = GuidFinger.scaleBigState;
        _pos1.x = _pos1.x - 20f;
        _pos1.y = _pos1.y + 20f;
        recTrans.position = _pos1;
        recTrans.localScale = new Vector3(0, 0, 0);
        _allNum--;
    }



    public void SetMiniPos(int state, Vector3 pos1, Vector3 pos2, bool setScale = false, int num = 11000, float lastCdTime = 0.8f)
    {
        _state = state;
        _pos1 = pos1;
        _pos2 = pos2;
        _lastCdTime = lastCdTime;
        _lastTime = 0;
        speed = GuidFinger.speed;
        recTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        recTrans.localScale = new Vector3(1, 1, 1);
        if (setScale && state == GuidFinger.scaleState)
        {
            recTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 90f));
            recTrans.localScale = new Vector3(0, 0, 0);
            num++;
        }
        if (state == GuidFinger.scaleState)
        {
            speed = GuidFinger.scaleSpeed;
        }
        // The position is set locally and then read back in world space, because Update compares
        // world positions. _pos2 is converted through the parent only for the slide modes, since
        // the scale modes use it as a threshold.
        recTrans.localPosition = _pos1;
        _pos1 = recTrans.position;
        if ((state == GuidFinger.horiState || state == GuidFinger.verState) && recTrans.parent != null)
            _pos2 = recTrans.parent.TransformPoint(pos2);
        _allNum = num;
    }

    /// <summary>
    /// Moves the loop start to a new local position and stores its world equivalent, as SetMiniPos
    /// does.
    /// </summary>
    public void RefreshPos(Vector3 pos1)
    {
        _pos1 = pos1;
        recTrans.localPosition = _pos1;
        _pos1 = recTrans.position;
    }

    public void SetRotate(float rotate)
    {
        recTrans.localRotation = Quaternion.Euler(new Vector3(recTrans.localRotation.eulerAngles.x, recTrans.localRotation.eulerAngles.y, rotate));
    }

    /// <summary>
    /// Shifts the current world x only. _pos1 is unchanged, so the next wrap returns to the old
    /// start.
    /// </summary>
    public void SetChangePos(float posx)
    {
        recTrans.position = new Vector3(recTrans.position.x + posx, recTrans.position.y, recTrans.position.z);
    }


    public static ObjMoveAction Get(GameObject obj)
    {
        ObjMoveAction comp = obj.GetComponent<ObjMoveAction>();
        if (comp == null)
            comp = obj.AddComponent<ObjMoveAction>();
        if (!comp.isInit)
            comp.Init();
        comp.GetComponent<ObjMoveAction>().enabled = true;
        return comp;
    }
}
