/*
 * Runs a hint panel made of a fixed row of hint buttons that unlock one at a time, a stock of hint
 * uses shown as bar segments, and an experience bar that refills the uses over play time. Start
 * loads this location's unlock bitmask, the shared use count and the experience from
 * AdventureManager variables, then subscribes Click. Click either shows an unlocked hint or calls
 * HintRequest, which spends a use and saves the new mask. Update adds one experience point per
 * second of hero movement, and HintExpPlus turns a full bar into an extra use through HintAdd. The
 * Rury and Final locations skip all of this through Exceptions.
 */
using System;
using UnityEngine;

public class GuiHints : GuiState
{
	public	ButtonBase	askButton;
	
	/// <summary>
	/// Remaining hint uses; Start overwrites it from variable 30034, and every change is written
	/// back there. Segments with an index below it stay visible.
	/// </summary>
	private int hintUses = 10;
	private int hintUses_count;
	public GameObject[] hintUseBar;
	
	public Button[] hintButtons;
	
	private int hints_count = 4;
	
	public HintPopup[] hintGraphic;
	
	public Transform levelBar;
	public GameObject levelBarGameobj;
	
	/// <summary>
	/// Experience needed to earn one use; Start replaces it with 480, and the level bar width is
	/// experience divided by this value.
	/// </summary>
	private int hintBar_count = 180;	// 3 min
	
	
	private NPCController ctrl;

	public	Transform parent;
	
	/// <summary>
	/// Unlocked hints summed over all locations; refreshed by CountTakenHints after each successful
	/// request and 0 until then.
	/// </summary>
	private int _uniqeHintsTaken;
	public int uniqeHintsTaken
	{
		get{return _uniqeHintsTaken;}
	}

	/// <summary>
	/// Returns true when Start must stop. In Rury the panel deactivates itself; in Final the ask
	/// button is rewired to ClickFinal and enlarged, the panel moves to Hide, and the regular
	/// buttons and bars are hidden.
	/// </summary>
	private	bool Exceptions()
	{
		if (AdventureScene.Instance.location == Location.Rury)
		{
			gameObject.SetActive(false);
			return true;
		}
		
		if (AdventureScene.Instance.location== Location.Final)
		{
			hintGraphic = FindObjectsOfType<HintPopup>();
			askButton.OnClick += ClickFinal;
			askButton.transform.localScale = new Vector3(25f, 25f, 0.1f);
			askButton.GetComponent<SphereCollider>().radius = 0.7f;
			askButton.GetComponent<SphereCollider>().center = new Vector3(0.25f, -0.25f, 0f);
			transform.position = Hide.position;
			visible = false;
			for (int i = 0; i < hints_count; i++)
			{
				hintButtons[i].background.gameObject.SetActive(false);
				hintButtons[i].SetActive(false);
			}
			levelBarGameobj.SetActive(false);
			for (int i = 0; i < hintUses_count; i++)
				hintUseBar[i].SetActive(false);
			
			return true;
		}
		
		return false;
	}

	private	void ClickFinal(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputStarted)
		{
			ShowFinalHint();
			button.OnFocusOff();
		}
	}

	private	AnimationPlayer[]	elementPlayer;
	
	/// <summary>
	/// Pauses the game by zeroing Time.timeScale, even outside Final. In Final it also shows the
	/// first popup with its tutorial animation, and FinalHintEnd hides the popup when the second
	/// AnimationPlayer finishes.
	/// </summary>
	public	void ShowFinalHint()
	{
		if (AdventureScene.Instance.location == Location.Final)
		{
			ShowHint(0);
			hintGraphic[0].underCollider.collider.enabled = true;
			elementPlayer = hintGraphic[0].GetComponentsInChildren<AnimationPlayer>();
			elementPlayer[0].Play("tutorial_on");
			elementPlayer[1].onAnimationEnded += FinalHintEnd;
		}
		
		Time.timeScale = 0;
	}
	
	private	void FinalHintEnd(string name)
	{
		Debug.Log("Ended");
		hintGraphic[0].PowerHide();
		// Unsubscribing means a later animation end on that player no longer hides the popup.
		elementPlayer[1].onAnimationEnded -= FinalHintEnd;
	}

	private float sec;
	
	protected override void Start()
	{
		hintBar_count = 60*8;	// 8 min
		
		// Both counts must be set before Exceptions, because its Final branch loops over them.
		hints_count = hintButtons.Length;
		hintUses_count = hintUseBar.Length;

		if (Exceptions())
		{
			return;
		}
		
		if (AdventureScene.Instance.CurrentHero != null)
		{
			ctrl = AdventureScene.Instance.CurrentHero.NPCController;
		}
		
		askButton.OnClick += Click;
		
		for (int i = 0; i < hints_count; i++)
		{
			hintButtons[i].OnClick += Click;
			hintButtons[i].SetEnable(false);
		}
		
		// The mask is stored per location, with index 0 as the highest bit: a stored 5 becomes
		// "0101" and unlocks buttons 1 and 3.
		variableName = AdventureScene.Instance.location + "_Hints";
		int val = AdventureManager.Instance.GetVariable(variableName);
		SetHintsEnable(DecToBin(val));
		
		// in first start
		if (AdventureManager.Instance.GetVariable(30033) == 0)
		{
			AdventureManager.Instance.SetVariable(30033, 1);			// hints ready for first use
			AdventureManager.Instance.SetVariable(30034, 10);		// hint counter state
		}
		
		hintUses = AdventureManager.Instance.GetVariable(30034);
		
		// Hides the segments for spent uses: with 7 uses and 10 segments, segments 7 to 9 go dark.
		for (int i = hintUses; i < hintUses_count; i++)
			hintUseBar[i].renderer.enabled = false;
		
		int hintExp = AdventureManager.Instance.GetVariable(30035);
		Vector3 scale = levelBar.localScale;
		scale.x = (float)hintExp / (float)hintBar_count;
		levelBar.localScale = scale;
		
		// Replaces hintGraphic with every HintPopup in the scene, sorted by name, so
		// hintGraphic[i] is the popup that ShowHint and HintRequest use for button i.
		SortHints();
	}
	
	private void CountTakenHints()
	{
		// Walks the indices 0 to one less than the enum's name count, casts each to Location, and
		// counts the '1' digits in that location's saved mask.
		int locs = System.Enum.GetNames(typeof(Location)).Length;
		int cnt = 0;
		for (int i = 0; i < locs; i++)
		{
			Location loc = (Location)i;
			int val = AdventureManager.Instance.GetVariable(loc.ToString() + "_Hints");
			cnt += CountHintsEnabled(DecToBin(val));
		}
		_uniqeHintsTaken = cnt;
	}
	
	protected int CountHintsEnabled(string str)
	{
		char[] enables = str.ToCharArray();
		
		int cnt = 0;
		
		for (int i = 0; i < hints_count; i++)
		{
			if (enables[i] == '1')
			{
				cnt++;
			}
		}
		
		return cnt;
	}
	
	private void SortHints()
	{
		HintPopup[] replaceHintGraphic = FindObjectsOfType<HintPopup>();
		
		// Bubble sort: passes repeat until one pass finds no adjacent pair whose names compare as
		// out of order.
		bool swapped;
	    do
	    {
	        swapped = false;
	        for( int i = 0; i < replaceHintGraphic.Length - 1; i++ )
	        {
	            if( string.Compare(replaceHintGraphic[i].name, replaceHintGraphic[i + 1].name) == 1 )
	            {
	                HintPopup temp = replaceHintGraphic[i + 1];
	                 replaceHintGraphic[i + 1] = replaceHintGraphic[i];
	                 replaceHintGraphic[i] = temp;
	                 swapped = true;
	            }
	        }
	    } while( swapped );
	
	    hintGraphic = replaceHintGraphic;
	}
	
	protected string DecToBin(int val)
	{
		// Left-pads with zeros to hints_count digits, so 3 with four buttons gives "0011"; a
		// binary string that is already longer gets no padding.
		string binary = System.Convert.ToString(val, 2);
		string result = string.Empty;
		for (int i = 0; i < hints_count - binary.Length; i++)
		{
			result += "0";
		}
		result += binary;
		return result;
	}
	
	protected int BinToDec(string str)
	{
		// Inverse of DecToBin: "0011" gives 3.
		return System.Convert.ToInt32(str, 2);
	}

	/// <summary>
	/// Only enables buttons and never disables them, which is why Start disables every button
	/// before calling this.
	/// </summary>
	protected void SetHintsEnable(string str)
	{
		char[] enables = str.ToCharArray();
		
		for (int i = 0; i < hints_count; i++)
		{
			if (enables[i] == '1')
			{
				hintButtons[i].SetEnable(true);
			}
		}
	}
	
	/// <summary>
	/// Builds the mask in button order; appending the ints 1 and 0 to a string adds the digit
	/// characters.
	/// </summary>
	protected string GetHintsEnable()
	{
		string str = string.Empty;
		
		for (int i = 0; i < hints_count; i++)
		{
			if (hintButtons[i].IsButtonEnabled)
			{
				str += 1;
			}
			else
			{
				str += 0;
			}
		}
		
		return str;
	}
	
	/// <summary>
	/// Unlocks the first locked button, so hints open front to back. Nothing is spent when no uses
	/// are left, a cutscene is playing, or every button is already unlocked.
	/// </summary>
	protected void HintRequest()
	{
		if (hintUses > 0 & !CutsceneManager.Instance.IsPlaying)
		{
			int hintId = -1;
			
			for (int i = 0; i < hints_count; i++)
			{
				if (!hintButtons[i].IsButtonEnabled)
				{
					hintId = i;
					break;
				}
			}
			
			if (hintId == -1)
			{
				return;
			}
			
			hintButtons[hintId].SetEnable(true);
			hintGraphic[hintId].PowerShow();
			
			// Saves the mask; with buttons 0 and 1 unlocked out of four, this gives "1100", stored
			// as 12.
			AdventureManager.Instance.SetVariable(variableName, BinToDec(GetHintsEnable()));
			
			hintUses--;
			
			// After the decrement, hintUses is the index of the segment just spent: 10 uses become
			// 9, which hides segment 9.
			hintUseBar[hintUses].renderer.enabled = false;
			AdventureManager.Instance.SetVariable(30034, hintUses);
			
			// count stats
			CountTakenHints();
			
		}		
	}
	
	/// <summary>
	/// Adds a use and re-shows its segment unless all segments are already filled. Returns true
	/// only if the count afterwards is below hintUses_count - 1: with 10 segments, going from 7 to
	/// 8 returns true and going from 8 to 9 returns false.
	/// </summary>
	public bool HintAdd()
	{
		// Add hint
		if (hintUses < hintUses_count)
		{
			hintUseBar[hintUses].renderer.enabled = true;
			hintUses++;
			AdventureManager.Instance.SetVariable(30034, hintUses);
		}
		
		if (hintUses < hintUses_count - 1)
		{
			return true;
		}
		return false;
	}
	
	protected void ShowHint(int x)
	{
		// show hint clicked
		if (!CutsceneManager.Instance.IsPlaying)
			hintGraphic[x].PowerShow();
	}
		
	/// <summary>
	/// Only a press start acts. A hint button shows its popup, the ask button spends a use through
	/// HintRequest, and then the pressed button loses focus.
	/// </summary>
	public	void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputStarted)
		{
			for (int i = 0; i < hints_count; i++)
			{
				if (hintButtons[i] == button)
				{
					ShowHint (i);
				}
			}
		
			if (askButton == button)
			{
				HintRequest();
			}
			button.OnFocusOff();
		}
	}

	protected override void OnVisibilityChange ()
	{
		base.OnVisibilityChange ();
	}

	protected override void Update ()
	{
		base.Update ();
		
		// hint exp count
		if (ctrl != null && (ctrl.state == NPCController.State.Deffered | ctrl.state == NPCController.State.NavmeshWalk | ctrl.state == NPCController.State.Ladder | ctrl.state == NPCController.State.Custom))
		{
			// Counts only while the hero's controller is in one of the four states above.
			// Resetting sec to 0 drops the part past one second, so each point takes slightly more
			// than a second.
			sec += Time.deltaTime;
			if (sec > 1)
			{
				sec = 0;
				HintExpPlus(1);
			}
		}
		
		// Checked every frame, so changing the preference takes effect at once; a disabled panel
		// is moved 10000 units away.
		EnableDisableHints(ViolettPlayerPrefs.AllowHelpHints);
	}

	private void EnableDisableHints( bool allow)
	{
		if (!allow)
		{
			parent.localPosition = new Vector3(10000f, 10000f, 0f);
		}
		else
		{
			parent.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Does nothing while uses are full. With hintBar_count 480, experience 480 plus 1 gives 481,
	/// which is over 480. HintAdd then adds a use, and the carry of 1 is kept if HintAdd returns
	/// true; otherwise experience resets to 0.
	/// </summary>
	public void HintExpPlus(int val)
	{
		if (hintUses < hintUses_count)
		{
			int hintExp = AdventureManager.Instance.GetVariable(30035);
			
			if (hintExp + val > hintBar_count)
			{
				if (HintAdd())
				{
					hintExp = hintExp + val - hintBar_count;
				}
				else
				{
					hintExp = 0;
				}
				AdventureManager.Instance.SetVariable(30035, hintExp);
			}
			else
			{
				hintExp += val;
				AdventureManager.Instance.SetVariable(30035, hintExp);
			}
			
			Vector3 scale = levelBar.localScale;
			scale.x = (float)hintExp / (float)hintBar_count;
			levelBar.localScale = scale;
		}
	}

	/// <summary>
	/// Set in Start to the location name plus "_Hints"; it is the key for this location's unlock
	/// mask.
	/// </summary>
	public string variableName;
	
}
