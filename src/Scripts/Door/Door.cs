/*
 * Detects an object crossing this door's trigger volumes in a set order. Each receiver reports
 * entries, and the door keeps, per collider tag, the recent sequence of receivers touched. That
 * history is trimmed to the longest configured path. When its tail matches a TriggerList with that
 * tag, the door sets that entry's adventure variable and tells the scene which cutscene mode to
 * use. Awake must run before any OnEnter, since it creates the history and computes the trim
 * length.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TriggerList
{
    /// <summary>
    /// Only colliders with this tag are matched against this entry.
    /// </summary>
    public string tag;
    /// <summary>
    /// Receivers that must be entered in this exact order, the last one most recently.
    /// </summary>
    public DoorTriggerReceiver[] entities;

    /// <summary>
    /// Variable name set on the adventure manager, with value, when this path completes.
    /// </summary>
    public string ItemName;

    public int value;
    public AdventureCutsceneMode mode;
    public int itemId = -1;
}

public class Door : MonoBehaviour
{
    public DoorTriggerReceiver[] receivers;

    public TriggerList[] triggers;
    private Dictionary<string, List<DoorTriggerReceiver>> doorPaths;
    private int longestPath = 0;

    public bool MogeBezDrabin;

    /// <summary>
    /// longestPath bounds every per-tag history, so memory stays fixed however often triggers fire.
    /// </summary>
    void Awake()
    {
        longestPath = 0;
        doorPaths = new Dictionary<string, List<DoorTriggerReceiver>>();
        foreach (TriggerList tl in triggers)
        {
            if (tl.entities.Length > longestPath)
            {
                longestPath = tl.entities.Length;
            }
        }
    }


    void Reset()
    {
        // Editor reset: gathers child receivers and points each back at this door.
        receivers = gameObject.transform.GetComponentsInChildren<DoorTriggerReceiver>();
        foreach (DoorTriggerReceiver dtr in receivers)
        {
            dtr.door = this;
        }
    }

    void AddTrigger(string tag, DoorTriggerReceiver doorTrigger)
    {
        List<DoorTriggerReceiver> list;
        if (!doorPaths.TryGetValue(tag, out list))
        {
            list = new List<DoorTriggerReceiver>();
            doorPaths.Add(tag, list);
        }
        list.Add(doorTrigger);

        if (list.Count > longestPath)
        {
            // Drops the oldest entries. With longestPath 2, history [A,B] plus C becomes [B,C].
            list.RemoveRange(0, list.Count - longestPath);
        }
    }

    private bool CompareTriggerPath(List<DoorTriggerReceiver> list, DoorTriggerReceiver[] compareTo)
    {
        // Compares the last n entries of list with compareTo; callers must ensure list.Count >= n.
        // For [A,B,C] and [B,C], start is 1.
        int n = compareTo.Length;
        int start = list.Count - n;
        for (int i = 0; i < n; ++i)
        {
            if (compareTo[i] != list[i + start])
            {
                return false;
            }
        }
        return true;
    }

    bool HitTest(string tag, out int index)
    {
        index = -1;
        List<DoorTriggerReceiver> list = null;
        if (!doorPaths.TryGetValue(tag, out list))
        {
            return false;
        }
        // Entries are tried in array order and the first match wins, so a shorter path that is a
        // suffix of a longer one listed later takes priority.
        for (int i = 0; i < triggers.Length; ++i)
        {
            if (triggers[i].tag == tag)
                if (list.Count >= triggers[i].entities.Length)
                {
                    if (CompareTriggerPath(list, triggers[i].entities))
                    {
                        index = i;
                        return true;
                    }
                }
        }
        return false;
    }

    public void OnEnter(Collider other, DoorTriggerReceiver receiver)
    {
        AddTrigger(other.tag, receiver);
        int index = -1;
        if (HitTest(other.tag, out index))
        {
            doorPaths.Remove(tag);
            if (DebuggerLog.AllowDebugLogCutscene) Debug.Log(string.Format("Door {0} engaged, index {1}", gameObject.name, index));
            AdventureManager.Instance.SetVariable(triggers[index].ItemName, triggers[index].value);
            // MogeBezDrabin is forwarded unchanged to the scene along with the matched entry's
            // mode.
            AdventureScene.Instance.OnDoorCollider(other, triggers[index].mode,MogeBezDrabin);
        }
    }

    public void OnExit(Collider other, DoorTriggerReceiver receiver)
    {

    }

}
