/*
 * Base for the hero: it holds Inspector tuning values and a state machine whose setter records a
 * checkpoint and notifies subclasses. Assigning a different state first stores safePos if the hero
 * is leaving run or stand, then calls the virtual ChangeState. Assigning the current state again
 * does nothing.
 */
using UnityEngine;

public class HeroBase : MonoBehaviour {

    protected int jumpCount = 0;

    //检查点的位置
    protected Vector3 safePos;

    [Header("英雄当前状态")]
    public HeroState curState = HeroState.stand;

    //英雄状态枚举
    public enum HeroState
    {
        stand,//站立
        run,//跑
        jump,//跳起
        drop,//下落
        die//死亡
    }

    protected HeroState CurState
    {
        get
        {
            return curState;
        }
        set
        {

            if (value != curState)
            {
                //把safe点记录为离开run或stand状态时的位置
                if (curState == HeroState.run || curState == HeroState.stand)
                {
                    // The checkpoint lies 0.8 behind and 0.5 above the spot where the hero left
                    // run or stand. For example, (10, 2, 0) becomes (9.2, 2.5, 0).
                    safePos = transform.position + new Vector3(-0.8f, 0.5f, 0);
                }
                curState = value;
                ChangeState(curState);
            }
        }
    }

    protected virtual void ChangeState(HeroState curState)
    {
    }

    //x轴速度
    [Header("X轴移动速度 :")]
    public float moveSpeedX = 1.5f;

    [Header("Y轴下落速度限制 :")]
    public float moveSpeedY = -6.0f;

    [Header("Y轴最小起跳速度限制 :")]
    public float moveMinSpeedY = 1.0f;

    [Header("Y轴最大起跳速度限制 :")]
    public float moveMaxSpeedY = 3.0f;

    //跳起Y轴速度
    [Header("单跳Y轴速度 :")]
    public float jumpSingleSpeedY = 11.0f;//跳的速度

    [Header("连跳Y轴速度 :")]
    public float jumpCombSpeedY = 11.0f;//跳的速度

    [Header("小跳Y轴速度 :")]
    public float jumpSmallSpeedY = 8.0f;//跳的速度

    [Header("连跳次数限制 :")]
    public int jumpNumLimit = 2;

    //重力
    [Header("重力指数 :")]
    public float gravity = 2.5f;

    //连跳翻滚
    [Header("连跳是否翻滚 :")]
    public bool isJumpCombRoll = true;

    //死亡后隐藏的时间
    [Header("连跳是否翻滚 :")]
    public float hideTimeForDie = 0.3f;

}
