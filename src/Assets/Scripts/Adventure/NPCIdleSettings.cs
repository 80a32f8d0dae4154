using UnityEngine;

// A named idle scheme of an NPC: the clips of its Animation played in turn, at random, while idle.
[System.Serializable]
public class NPCIdleSettings
{
    public string name;
    public string[] animations = new string[0];
    public float crossFade = 0.3f;
}
