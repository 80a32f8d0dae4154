/*
This fake things around a directional sphere audio. 
You attach a faked point source to a sphere that follows the camera.
The script then move the real source to where the faked one is,
realtive to the faked listener.
So the sound can have exactly the same volume and panning value as the 
sound on the faked sphere that follows the camera.
*/
using UnityEngine;

public class CameraSound3D : MonoBehaviour 
{
	public Transform fakedListener;
	public Transform fakedSoundSource;
	public Transform realSoundSource;
	public Transform realListener;
	public bool UpdateEnabled = false;
	
	private Vector3  distance = new Vector3();
	
	/// <summary>
	/// Puts the real source at the same world offset from the real listener as the faked source has
	/// from the faked listener. For example, 2 units right of the faked listener gives 2 units
	/// right of the real one. Rotations are not applied.
	/// </summary>
	public void Update()
	{
		if (UpdateEnabled)
		{
			distance = fakedSoundSource.position - fakedListener.position;
			realSoundSource.position = realListener.position + distance;
		}
	}
	
	/// <summary>
	/// The null checks let gizmos draw in the editor before the transforms are assigned.
	/// </summary>
	public void OnDrawGizmos()
	{
		if (fakedSoundSource != null && fakedListener != null)
		{
			Gizmos.DrawLine(fakedSoundSource.position, 
				fakedListener.position);
		}
		
		if (realListener != null && realSoundSource != null)
		{	
			Gizmos.DrawLine(realListener.position, 
				realSoundSource.position);
		}
	}
}
