/*
 * Sets the render queue of every material on this object's renderer to a base queue plus an
 * offset, once in Awake when allowed and again whenever ChangeRenderQueue is called.
 */
using UnityEngine;

public class MaterialRenderQueue : MonoBehaviour
{
    public enum RenderQueue
    {
        Background      = 1000,
        Geometry        = 2000,
        AlphaTest       = 2450,
        Transparent     = 3000,
        Overlay         = 4000
    }
    
    public int renderQueueOffset = 0;
    public MaterialRenderQueue.RenderQueue renderQueue = MaterialRenderQueue.RenderQueue.Transparent;
    public bool changeOnAwake = true;
    
    public void Awake()
    {
        // A disabled component, or changeOnAwake set to false, skips the automatic apply.
        if(enabled && changeOnAwake)
        {
            SetRenderQueue();
        }
    }

    void Start () {
	}
	
	void SetRenderQueue() {
        // Transparent (3000) with offset 5 gives 3005; a sum of zero or less leaves the materials
        // unchanged.
        int newQueue = (int)renderQueue + renderQueueOffset;
        if(newQueue > 0)
        {
            Renderer renderer = gameObject.GetComponent<Renderer>();
            if(renderer != null)
            {
                for(int i = 0; i< renderer.materials.Length; i++)
                {
                    renderer.materials[i].renderQueue = newQueue;
                }
            }
            else
            {
                SkinnedMeshRenderer skin = gameObject.GetComponent<SkinnedMeshRenderer>();
                if(skin != null)
                {
                    for(int i = 0; i< skin.materials.Length; i++)
                    {
                        skin.materials[i].renderQueue = newQueue;
                    }
                }
            }
        }
	}
    
    /// <summary>
    /// Replaces the offset but keeps the current base queue, then reapplies even when changeOnAwake
    /// is false.
    /// </summary>
    public void ChangeRenderQueue(int offset)
    {
        renderQueueOffset = offset;
        SetRenderQueue();
    }
    
    public void ChangeRenderQueue(int offset, MaterialRenderQueue.RenderQueue newRenderQueue)
    {
        renderQueueOffset = offset;
        renderQueue = newRenderQueue;
        SetRenderQueue();
    }
}
