/*
 * One step of a splash sequence: kept hidden until the scene starts it, it replays its default
 * animation from the beginning and reports back to the scene through OnFinished.
 */
using UnityEngine;

public class SplashNode : MonoBehaviour 
{
	private SplashScene scene;
	public void Init(SplashScene scene)	
	{
		this.scene = scene;
	
		Hide();
	}
	
	public void Start()
	{
		gameObject.SetActive(true);
		
		animation.Rewind(animation.clip.name);
        animation.Play(animation.clip.name);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void OnFinished()
	{		
		if (scene != null)
		{
			scene.OnNodeFinished(this);
		}
	}
	
	public float NormalizedTime
	{
		get
		{
			return animation[animation.clip.name].normalizedTime;
		}
	}
}
