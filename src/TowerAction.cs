/*
 * Passes a tower's state to its Animator as the integer parameter "action". BaseTowerObj calls
 * updateActionMove on every tick, which stores the state in both fields and then writes it. The
 * constructor copies the tower's Animator, so that Animator must be set before construction.
 */
using UnityEngine;

/// <summary>
/// 塔动作类
/// </summary>
public class TowerAction
{
    private BaseTowerObj baseTower;
    private Animator _animator;                     //动画
    private TowerAct _moveMent;//运动状态         
    private TowerAct _nowMoveMent;//始终状态

    public TowerAction(BaseTowerObj tower)
    {
        baseTower = tower;
        _animator = baseTower._animator;
    }

    /// <summary>
    /// 更新动作
    /// </summary>
    /// <param name="move"></param>
    public void updateActionMove(TowerAct move)
    {
        _moveMent = move;
        SetCharaAction(_moveMent);
    }

    //设置动作状态
    private void SetCharaAction(TowerAct move)
    {
        _nowMoveMent = move;
        setActionMove();
    }


    //设置动作
    private void setActionMove()
    {
        // The integer sent to the Animator is the enum value's hash code, so the Animator's
        // "action" transitions must be keyed to those integers.
        int move = _nowMoveMent.GetHashCode();
        _animator.SetInteger("action", move);
    }

}
