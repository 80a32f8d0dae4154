/*
 * Queues cannon-loading sequences so that each finishes before the next starts. ReloadFull
 * enqueues false and ReloadEmpty enqueues true, and either starts MoveQueue if the queue was
 * empty. MoveQueue, each frame, dequeues one entry whenever loading is false and starts the
 * matching ReadyBallArive coroutine. Both sequences play the ball's arrival, parent it to
 * loadingArm, play this object's animation and unparent the ball 0.4 s later. The empty branch
 * also calls cannon.Reload and LastAim, sets variable 30291 to 2 and plays cutscene 20. LoadingEnd
 * then frees the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WulkanGroobas : AdventureItem 
{
    public WulkanArmata cannon;
    public GameObject ball;
    public Transform loadingArm;
    
    /// <summary>
    /// true requests the empty sequence, false the full one.
    /// </summary>
    private Queue<bool> cannonLoadQueue;
    
    private bool loading;
    
    
    public override void OnInitialize()
    {
        base.OnInitialize();
        cannonLoadQueue = new Queue<bool>();
	}   
    public void ChangeParent(string a,int b)
    {
        // 0 detaches the ball to the scene root, 1 attaches it to loadingArm, and any other value
        // does nothing; the string is not read.
        if(b == 0)
        {
            ball.transform.parent = null; 
        }
        if(b == 1)
        {
            ball.transform.parent = loadingArm; 
        }
    } 
    
    void LoadingEnd()
    {
        loading = false;
    }
    IEnumerator MoveQueue()
    {
        // The loop ends as soon as the queue is empty, even while the last sequence is still
        // playing.
        while(cannonLoadQueue.Count > 0)
        {
            if(!loading)
            {
               if(cannonLoadQueue.Dequeue() == true)
               {
                   StartCoroutine("ReadyBallAriveE");
               }
               else
               {
                   StartCoroutine("ReadyBallAriveF");
               }
               // Cleared only by LoadingEnd, at the end of each sequence.
               loading = true;
            }
            yield return 0;
        }
        yield return 0;
    } 
    // FALOWA
    public void ReloadFull(string s,int i)
    {
        if(cannonLoadQueue.Count == 0)
        {
            // A coroutine is started only when the queue was empty; otherwise the MoveQueue
            // already looping picks the entry up.
            cannonLoadQueue.Enqueue(false);
            StartCoroutine("MoveQueue");
        }
        else
        {
            cannonLoadQueue.Enqueue(false);
        }
    }
    IEnumerator ReadyBallAriveF()
    {
        ball.renderer.enabled = true;
        ball.animation.Play("ReadyBallArive");
        while(ball.animation.isPlaying == true)
        {
            yield return 0;
        }
        ChangeParent(string.Empty,1);
        animation.Play("KrasnaMoveBallAway");
        Invoke("EndSequenceF",0.4f);
    }
    void EndSequenceF()
    {
        ChangeParent(string.Empty,0);
        ball.animation.Play("ReadyBallRemove");
        Invoke("LoadingEnd",0.7f);
    }
    // PUSTA
    public void ReloadEmpty(string s,int i)
    {
        if(cannonLoadQueue.Count == 0)
        {
            cannonLoadQueue.Enqueue(true);
            StartCoroutine("MoveQueue");
        }
        else
        {
            cannonLoadQueue.Enqueue(true);
        }
    }
    IEnumerator ReadyBallAriveE()
    {
        ball.renderer.enabled = true;
        ball.animation.Play("ReadyBallArive");
        while(ball.animation.isPlaying == true)
        {
            yield return 0;
        }
        ChangeParent(string.Empty,1);
        animation.Play("Take 001");
        cannon.Reload();
        Invoke("EndSequenceE",0.4f);
        yield return 0;
    }
    void EndSequenceE()
    {
        ball.renderer.enabled = false;
        ChangeParent(string.Empty,0);
        AdventureManager.Instance.SetVariable(30291,0x02);
        CutsceneManager.Instance.PlayCutsceneChecked(20);
        cannon.LastAim();
        Invoke("LoadingEnd",1.0f);
    }
}
