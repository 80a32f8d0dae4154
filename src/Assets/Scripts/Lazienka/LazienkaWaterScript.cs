/*
 * Float-and-sink motion in which przysp is a downward speed: gravity grows it above the water line
 * and buoyancy shrinks it below. Each entry damps it, and after five entries the script removes
 * itself and the body stops moving.
 */
using UnityEngine;

public class LazienkaWaterScript : MonoBehaviour {
	
	public GameObject cialo; 
	public GameObject woda;
	public float grawitacja = 0.48f;
	public float nap_pow = 1.2f;
	public float wypornosc = 0.15f;
	private float przysp;
	private bool kontakt;
	private int life = 5;
	
	void Update () {
		
		Vector3 cialo_pos = cialo.transform.position;
		if(cialo_pos.y < woda.transform.position.y)
		{
			if(kontakt == false)
			{
				if(life == 5)
				{
					AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx,"5/zapalka woda");
				}
				// Entry damping, for example przysp 1.2, nap_pow 1.2 and deltaTime 0.02 give 0.02.
				przysp = przysp/nap_pow*Time.deltaTime;
				kontakt = true;
				life--;
			}
			
			przysp = przysp - wypornosc * Time.deltaTime;
		}
		else
		{
			if(kontakt == true)
			{
				kontakt = false;
			}
			
			przysp = przysp + grawitacja * Time.deltaTime;
		}
		cialo_pos.y = cialo_pos.y - przysp*Time.deltaTime;
		cialo.transform.position = cialo_pos;
		
		if(life<=0)
		{
			Destroy(this);
		}
	}
}
