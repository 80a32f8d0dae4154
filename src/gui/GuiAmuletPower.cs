using UnityEngine;

/// <summary>
/// One power of the amulet: the object of its state and the bar of its power.
/// </summary>
public class GuiAmuletPower : MonoBehaviour
{
	/// <summary>
	/// Objects shown for the states: 0 not found, 1 medallion found, 2 power in the amulet.
	/// </summary>
	public GameObject[] states = new GameObject[0];
	
	/// <summary>
	/// Its local y scale shows the power, from 0 to 1.
	/// </summary>
	public Transform bar;
	
	public Animation anim;
	public string outOfPowerAnimation = "OutOfPower";
	
	public int state = 0;
	public float power = 0f;
	public float targetPower = 0f;
	
	public void SetState(int state)
	{
		this.state = state;
		for (int i = 0; i < states.Length; i++)
		{
			if (states[i] != null)
			{
				states[i].SetActive(i == state);
			}
		}
	}
	
	public void SetPower(float value, bool now)
	{
		targetPower = Mathf.Clamp01(value);
		if (now)
		{
			power = targetPower;
			UpdateBar();
		}
	}
	
	public void UpdatePower(float lerpSpeed)
	{
		if (power == targetPower)
		{
			return;
		}
		power = Mathf.Lerp(power, targetPower, lerpSpeed * Time.deltaTime);
		if (Mathf.Abs(power - targetPower) < 0.001f)
		{
			power = targetPower;
		}
		UpdateBar();
	}
	
	/// <summary>
	/// The power ran out (the hero lost the final fight): the bar empties and blinks.
	/// </summary>
	public void OutOfPower()
	{
		targetPower = 0f;
		power = 0f;
		UpdateBar();
		if (anim != null && anim[outOfPowerAnimation] != null)
		{
			anim.Play(outOfPowerAnimation);
		}
	}
	
	private void UpdateBar()
	{
		if (bar != null)
		{
			Vector3 scale = bar.localScale;
			scale.y = power;
			bar.localScale = scale;
		}
	}
}
