/*
 * Forwards ChangeRenderQueue calls to the assigned MaterialRenderQueue.
 */
using UnityEngine;

public class WiezaKulkaEvent : MonoBehaviour
{

    public MaterialRenderQueue renderQeueue;

    public void ChangeRenderQueue(int offset)
    {
        renderQeueue.ChangeRenderQueue(offset);
    }

}
