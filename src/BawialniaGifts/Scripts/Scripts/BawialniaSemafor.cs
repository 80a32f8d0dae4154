/*
 * Adventure item that turns the green light on and the red one off. EyesCheck shows the coal and
 * water eyes for a timed window.
 */
using UnityEngine;

public class BawialniaSemafor : AdventureItem
{
	public GameObject greenLight;
	public GameObject redLight;

	/*
	 * Oczy semafor
	 */
	public GameObject eyeWater;
	public GameObject eyeCoal;
	public GameObject eyePasanger;
	
	public void GreenLightOn(string i, int a)
	{
		greenLight.SetActive(true);
		redLight.SetActive(false);
	}
	
	public void EyesCheck(string i, int a)
	{	
		// Eyes appear after 3 seconds and are hidden after 6, giving a three-second window.
		Invoke("StartCoalWaterEyes",3);
		Invoke("StopCoalWaterEyes",6);
		
	}

	
	private void StartCoalWaterEyes()
	{
		// Each eye shows only while its variable is 0, but both are hidden together.
		if(AdventureManager.Instance.GetVariable(30243) == 0)
		{
			eyeCoal.renderer.enabled = true;
		}
		if(AdventureManager.Instance.GetVariable(30244) == 0)
		{
			eyeWater.renderer.enabled = true;
		}
		
	}
	
	private void StopCoalWaterEyes()
	{
		eyeCoal.renderer.enabled = false;
		eyeWater.renderer.enabled = false;	
	}
	


}
