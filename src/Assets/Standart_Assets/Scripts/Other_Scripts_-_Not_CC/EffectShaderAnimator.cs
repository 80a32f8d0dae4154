/*
 * Feeds the material's _frameTime a value that starts at zero and falls by Speed each second.
 */
using UnityEngine;

public class EffectShaderAnimator : MonoBehaviour
{

	public float Speed = 1f;
	private float currentTime;
	
	private Material mat;
	
	private void Start()
	{
		mat = gameObject.renderer.material;	
	}
	
	private void Update()
	{
		mat.SetFloat("_frameTime", currentTime);
		currentTime -= Speed * Time.deltaTime;
	}

}
