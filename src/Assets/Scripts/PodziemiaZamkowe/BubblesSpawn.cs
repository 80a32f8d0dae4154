/*
 * Keeps spawning clones of origin under this object at jittered intervals, each at a random local
 * point with a random animation, until the coroutine stops.
 */
using UnityEngine;
using System.Collections;

public class BubblesSpawn : MonoBehaviour 
{
	public GameObject origin;
    MaterialRenderQueue renderQueueObject;

	public float xMax, xMin, yMax, yMin;
	public float time;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("SpawnBubbles");
	}
	
	IEnumerator SpawnBubbles()
	{
	
		while(true)
		{
            // Waits time ± 30%, so a time of 2 gives 1.4 to 2.6 s.
            yield return new WaitForSeconds(time + Random.Range(-0.3f * time, 0.3f * time));
            GameObject bubble = Instantiate(origin, origin.transform.position, origin.transform.rotation) as GameObject;

			bubble.transform.parent = transform;
			bubble.transform.localPosition = new Vector3( Random.Range(xMin, xMax ), Random.Range(yMin, yMax), 0);
			
			bubble.SetActive(true);
			
            renderQueueObject = bubble.GetComponentInChildren<MaterialRenderQueue>();
            // The queue value is -2000 × y, so y 0.5 gives -1000 and y -0.5 gives 1000.
            renderQueueObject.ChangeRenderQueue((int)(-bubble.transform.localPosition.y * 2000));
			
			// Integer Range excludes 5, so the clips run from bubble1 to bubble4.
			int r = Random.Range(1,5);
						
			bubble.animation.Play("bubble"+r);
		}
	
		
	}
}
