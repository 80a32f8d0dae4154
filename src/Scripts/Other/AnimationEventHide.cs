/*
 * Deactivates game objects from a configured list, one by index or all at once, through
 * int-parameter methods suited to animation events.
 */
using UnityEngine;

public class AnimationEventHide : MonoBehaviour 
{
    public GameObject[] objects;

    public void Hide(int id)
    {
        if (id >= objects.Length || id < 0)
            return;


        objects[id].SetActive(false);
    }

    public void HideAll(int id)
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(false);
        }
    }
}
