/*
 * Gives play and stop calls without arguments for the assigned SoundPlayer, with StopSound passing
 * true to Stop.
 */
using UnityEngine;

public class SimpleSound : MonoBehaviour
{
	public SoundPlayer Player;
	
	public void PlaySound() 
	{
		Player.Play();
	}
	
	public void StopSound() 
	{
		Player.Stop(true);
	}
}
