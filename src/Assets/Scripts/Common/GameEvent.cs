/*
 * Central hub of parameterless game events. Each event is paired with a lower-case method that
 * logs the event's name and invokes its handlers, or does nothing when none are subscribed. The
 * subscribers shown add themselves in OnEnable and remove themselves in OnDisable. Handlers run
 * synchronously, in subscription order, before the raise returns.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public class GameEvent : Singleton<GameEvent>
{
    //声明遵循这个优秀的签名的delegate  
    public delegate void GameEvents();

    public event GameEvents ReadyRun;
    public void readyRun()
    {
        // Without this null check, invoking an event with no subscribers would throw
        // NullReferenceException.
        if (ReadyRun != null)
        {
            Debug.Log("ReadyRun!!!");
            ReadyRun();
           
        }

    }

    public event GameEvents StartRun;
    public void startRun()
    {
        if (StartRun != null)
        {
            Debug.Log("StartRun!!!");
            StartRun();
        }

    }

    public event GameEvents FinishRun;

    public event GameEvents HeroDie;
    public void heroDie()
    {
        if (HeroDie != null)
        {
            Debug.Log("HeroDie!!!");
            HeroDie();
        }
    }

    public event GameEvents Revive;
    public void revive()
    {
        if (Revive != null)
        {
            Debug.Log("Revive!!!");
            Revive();
        }

        Debug.Log("HeroDie!!!");
    }



    public void finishRun()
    {
        if (FinishRun != null)
        {
            Debug.Log("FinishRun!!!");
            FinishRun();
        }
    }

    public event GameEvents OverRun;
    public void overRun()
    {
        if (OverRun != null)
        {
            Debug.Log("OverRun!!!");
            OverRun();
        }
    }

    public event GameEvents ArriveEnd;
    public void arriveEnd()
    {
        if (ArriveEnd != null)
        {
            Debug.Log("ArriveEnd!!!");
            ArriveEnd();
        }
    }

    public event GameEvents RewardedForAD;
    public void rewardedForAD()
    {
        if (RewardedForAD != null)
        {
            Debug.Log("RewardedForAD!!!");
            RewardedForAD();
        }
    }
}
