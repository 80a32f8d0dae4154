/*
 * Fades every material on the listed renderers in and out over a fixed timeline. Awake gathers the
 * materials once. Play resets the clock and applies the first alpha. Update advances the clock
 * each frame and writes the alpha that Sample picks for the current time into each material's
 * color. The five time fields are absolute points on that clock, not durations, so they only make
 * sense in rising order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditsAnimation : MonoBehaviour
{
	
	//PUBLIC
	public float leadInTime = 0.0f;
	public float fadeInTime = 3.0f;
	public float visibleTime = 7.0f;
	public float fadeOutTime = 10.0f;
	public float leadOutTime = 10.0f;
	public Renderer[] renderers = null;
	
	//PRIVATE
	Material[] materials = null;
	
	//STATUS
	public bool IsPlaying = false;
	float elapsed = 0;
	
	void Reset()
	{
        	leadInTime = 0.0f;
		fadeInTime = 3.0f;
		visibleTime = 7.0f;
		fadeOutTime = 10.0f;
		leadOutTime = 10.0f;
		// Reset runs when the component is added or reset in the editor, so by default every child
		// renderer is picked up.
		renderers = gameObject.GetComponentsInChildren<Renderer>();
    	}
	
	// Use this for initialization
	void Awake ()
	{
		List<Material> mats = new List<Material>();
		foreach(Renderer r in renderers)
		{
			// Renderer.materials returns this renderer's own material instances, so the alpha
			// changes below reach only these renderers, not other objects that share the asset.
			foreach(Material m in r.materials)
			{
				mats.Add( m );
			}
		}
		materials = mats.ToArray();
	}
	
	public void Play()
	{
		elapsed = 0;
		Sample( elapsed);
		IsPlaying = true;
	}
	
	/// <summary>
	/// The timeline ends at leadOutTime, so that value doubles as the total length.
	/// </summary>
	public float Length { get { return leadOutTime; } }
	public float Position { get { return elapsed; } }	
	
	void Sample( float time )
	{
		if(time < leadInTime )
		{
			SetAlpha( 0 );
		}
		else if(time < fadeInTime )
		{
			// Linear ramp from leadInTime to fadeInTime; with leadIn 0 and fadeIn 3, elapsed 1.5
			// gives alpha 0.5.
			float val = (elapsed-leadInTime) / (fadeInTime-leadInTime);
			SetAlpha( val );
		}
		else if(time < visibleTime )
		{
			SetAlpha( 1 );
		}
		else if(time < fadeOutTime )
		{
			// Linear ramp down from visibleTime to fadeOutTime; with 7 and 10, elapsed 8.5 gives 1
			// - 1.5/3 = 0.5.
			float val = 1-((elapsed-visibleTime) / (fadeOutTime-visibleTime));
			SetAlpha( val );
		}
		else
		{
			SetAlpha( 0 );
		}
	}
	
	void SetAlpha( float alpha )
	{
		for(int i = 0; i<materials.Length; i++ )
		{
			Color c = materials[i].color;
			c.a = alpha;
			materials[i].color = c;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This runs every frame the component is enabled, not only after Play; IsPlaying only
		// reports whether the clock is still before leadOutTime.
		elapsed += Time.deltaTime;
		Sample( elapsed);
		IsPlaying = (elapsed < leadOutTime);
	}
}
