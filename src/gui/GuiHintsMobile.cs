/*
 * Runs a touch hint panel: hint buttons unlock one at a time, a stock of uses shows as bar
 * segments, and an experience bar earns uses over play time, with masks and counts saved as
 * AdventureManager variables. When ViolettPlayerPrefs.NewHints is set, Click handles a two-step
 * gesture. A first touch or a hold opens the buttons, showing their enabled view and enlarging
 * their colliders, and a release either picks a button or leaves them open for four seconds. Click
 * and Update share timer, timeCount, alternativeTimer, autoNormal, readyForClick and tempButton to
 * tell taps from holds. Update also eases the ask button's scale and glow according to askState.
 */
using System;
using UnityEngine;

public class GuiHintsMobile : GuiState
{
	public	ButtonBase	askButton;
	public Renderer askButtonRenderer;
	
	/// <summary>
	/// Remaining uses; Start loads it from variable 30034, and every change is written back there.
	/// </summary>
	private int hintUses = 10;
	private int hintUses_count;
	public GameObject[] hintUseBar;
	
	public ButtonMobile[] hintButtons;
	
	private int hints_count = 4;
	/// <summary>
	/// Read every frame by Update: Enabled and EnabledWithGlow grow the ask button, while Normal
	/// and NormalWithoutScale hide its glow children.
	/// </summary>
	private ButtonState askState = ButtonState.Normal;
	
	public HintPopup[] hintGraphic;
	
	public Transform levelBar;
	public GameObject levelBarGameobj;
	
	private int hintBar_count = 180;	// 3 min
	
	/// <summary>
	/// While true, Update previews the held button after 0.5 s. Dragging onto a button clears it so
	/// that Click's focus handling controls the highlight.
	/// </summary>
	private bool autoNormal = true;
	
	private NPCController ctrl;

	public	Transform parent;
	
	private int _uniqeHintsTaken;
	public int uniqeHintsTaken
	{
		get{return _uniqeHintsTaken;}
	}

	/// <summary>
	/// Returns true when Start must stop: Rury deactivates the panel, and Final rewires and
	/// enlarges the ask button and hides everything else.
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
	/// Zeroes Time.timeScale in any location. In Final it also shows popup 0 and hides it again
	/// through FinalHintEnd when the second AnimationPlayer finishes.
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
		elementPlayer[1].onAnimationEnded -= FinalHintEnd;
	}

	Shader glowShader;
	
	/// <summary>
	/// Collider centres and sizes per button, captured in Start and restored by
	/// ColliderResize(false).
	/// </summary>
	private Vector3[] defaultColSize;
	private Vector3[] defaultColPosition;
	private Vector3 targetColSize;
	private Vector3[] targetColPosition;
	
	private float sec;
	
	protected override void Start()
	{
		// These arrays have four slots, so hintButtons must hold at most four entries;
		// targetColPosition gives a fixed centre for each index.
		defaultColPosition = new Vector3[4];
		defaultColSize = new Vector3[4];
		targetColPosition = new Vector3[4];
		targetColSize = new Vector3(18, 18, 0);
		
		for(int i = 0; i < hintButtons.Length; i++)
		{
			defaultColPosition[i] = hintButtons[i].GetComponent<BoxCollider>().center;
			defaultColSize[i] = hintButtons[i].GetComponent<BoxCollider>().size;
		}
		
		targetColPosition[0] = new Vector3(6.5f, 4, 0);
		targetColPosition[1] = new Vector3(4.5f, -4.5f, 0);
		targetColPosition[2] = new Vector3(-4.5f, -5, 0);
		targetColPosition[3] = new Vector3(-3.5f, 5, 0);
		
		glowShader = Shader.Find ("Particles/Additive");
		
		// The counts are set before Exceptions because its Final branch loops over them.
		hintBar_count = 60*8;	// 8 min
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
		
		// Index 0 is the highest bit: a stored 5 becomes "0101" and unlocks buttons 1 and 3.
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
		
		// With 7 uses and 10 segments, segments 7 to 9 are hidden.
		for (int i = hintUses; i < hintUses_count; i++)
			hintUseBar[i].renderer.enabled = false;
		
		int hintExp = AdventureManager.Instance.GetVariable(30035);
		Vector3 scale = levelBar.localScale;
		scale.x = (float)hintExp / (float)hintBar_count;
		levelBar.localScale = scale;
		
		// Sorts all scene popups by name so that hintGraphic[i] belongs to hintButtons[i].
		SortHints();
	}
	
	private void CountTakenHints()
	{
		// Counts the '1' digits in every location's mask, casting each index from 0 to the name
		// count to Location.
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
		
		bool swapped;
	    // Bubble sort: passes repeat until a pass makes no swap.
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
		// Pads to hints_count digits, so 3 with four buttons gives "0011".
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
		return System.Convert.ToInt32(str, 2);
	}

	/// <summary>
	/// Only enables buttons, which relies on Start disabling all of them first.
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
	/// Unlocks the first locked button in order. Nothing is spent with no uses left, during a
	/// cutscene, or when every button is unlocked.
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
			
			AdventureManager.Instance.SetVariable(variableName, BinToDec(GetHintsEnable()));
			
			hintUses--;
			
			// After the decrement, hintUses indexes the segment just spent.
			hintUseBar[hintUses].renderer.enabled = false;
			AdventureManager.Instance.SetVariable(30034, hintUses);
			
			// count stats
			CountTakenHints();
			
		}		
	}
	
	/// <summary>
	/// Returns true only if, after adding, the count is below hintUses_count - 1; with 10 segments,
	/// going from 8 to 9 returns false.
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
	/// Called every frame while askState is Enabled or EnabledWithGlow. Each call moves the scale
	/// 10*deltaTime of the remaining way toward (15,15,2), which is about a sixth per frame at 60
	/// fps, so it eases in gradually. With glow, the child objects get the additive shader and are
	/// shown.
	/// </summary>
	private void LerpToEnabled(bool withGlow = false)
	{
		if (withGlow == true)
			foreach(Transform child in askButton.transform)
			{
				child.renderer.material.shader = glowShader;
				child.gameObject.SetActive(true);
			}	
		askButton.transform.localScale = Vector3.Lerp(askButton.transform.localScale, new Vector3(15.0f, 15.0f, 2.0f), 10 * Time.deltaTime);
	}

	/// <summary>
	/// Hides the glow children on every call; the scale eases toward (9,9,0.1) unless withScale is
	/// false, which keeps the current size.
	/// </summary>
	private void LerpToNormal(bool withScale=true)
	{
		foreach(Transform child in askButton.transform)
		{
			child.renderer.material.shader = glowShader;
			child.gameObject.SetActive(false);
		}
		if (withScale == true)
			askButton.transform.localScale = Vector3.Lerp(askButton.transform.localScale, new Vector3(9.0f, 9.0f, 0.1f), 10 * Time.deltaTime);
	}
	
	/// <summary>
	/// Sets the hint button states at once; only the ask button eases afterwards, through askState.
	/// Normal resets every button and shows the level bar. Any other state shows unlocked buttons
	/// as Enabled, or as EnabledWithGlow when withGlow is true, shows locked ones as Disabled, and
	/// hides the level bar. Unless withNoReady4Click is true, Normal clears readyForClick and the
	/// other states set it.
	/// </summary>
	private void HintsLerpTo(ButtonState bs, bool withGlow = false, bool withNoReady4Click = false)
	{
		if (bs == ButtonState.Normal)
		{
			foreach(ButtonMobile _b in hintButtons)
			{
				_b.ButtonState = ButtonState.Normal;
			}
			askState = ButtonState.Normal;
			
			levelBarGameobj.SetActive(true);
			
			if (withNoReady4Click == false)
				readyForClick = false;
		}
		else
		{
			foreach(ButtonMobile _b in hintButtons)
			{
				if (_b.IsButtonEnabled == true && withGlow == false)
					_b.ButtonState = ButtonState.Enabled;
				else if (_b.IsButtonEnabled == true && withGlow == true)
					_b.ButtonState = ButtonState.EnabledWithGlow;
				else 
					_b.ButtonState = ButtonState.Disabled;
			}
			askState = ButtonState.Enabled;
			
			levelBarGameobj.SetActive(false);
			if (withNoReady4Click == false)
				readyForClick = true;
		}
	}
	
	// Checks whether this button on game counter has a value just before her 
	private bool checkPrevious(ButtonMobile button)
	{
		// Starts at index 1, so the first button always gives false, which is why callers also
		// test its name; a button not in hintButtons also gives false.
		for(int i = 1; i < hints_count; i++)
		{
			if (hintButtons[i] == button)
			{
				if (hintButtons[i-1].IsButtonEnabled == true)
					return true;
				else
					return false;
			}
		}
		return false;
	}
	
	private void OnGUI()
	{
	}
	
	// Resize colliders of buttons to bigger (during clicking)
	private void ColliderResize(bool toBigger)
	{
		// Gives every collider an 18x18 size and its fixed centre from targetColPosition, so the
		// open buttons have larger touch areas.
		if (toBigger == true)
		{
			for(int i = 0; i < hintButtons.Length; i++)
			{
				hintButtons[i].GetComponent<BoxCollider>().size = targetColSize;
				hintButtons[i].GetComponent<BoxCollider>().center = targetColPosition[i];
			}
		}
		else
		{
			for(int i = 0; i < hintButtons.Length; i++)
			{
				hintButtons[i].GetComponent<BoxCollider>().center = defaultColPosition[i];
				hintButtons[i].GetComponent<BoxCollider>().size = defaultColSize[i];
			}
		}
	}
	
	// Behaviour of counter and buttons
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		// Kept for Update, which previews this button after a 0.5 s hold.
		tempButton = button;
		if (ViolettPlayerPrefs.NewHints == true)
		{
			if (askButton != button)
			{
				// Behaviour in individual button
				ButtonMobile b;
				if(inputPhase == InputPhase.InputStarted) // Click
				{
					b = (ButtonMobile)button;
					autoNormal = true;		// Auto change colors to normal
					
					// When the buttons are already open, a press only previews. An unlocked button
					// glows, a locked one shows disabled if no uses remain, and the first button
					// or the one after an unlocked button glows. Nothing is spent until release.
					// When the buttons are closed, they open without setting readyForClick.
					if (readyForClick == true)	// buttons ready
					{
						timeCount = true;
						button.OnFocusOff();
						
						if (b.IsButtonEnabled == true)
							b.ButtonState = ButtonState.EnabledWithGlow; 	// Change button to glow mode (on click)
						else if (hintUses == 0)
							b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
						else if (checkPrevious(b) == true || b.name == "hint_1_button")	// If previous button has a value, make it active
							b.ButtonState = ButtonState.EnabledWithGlow; 	// Change button to glow mode (on click)
						else
							b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
					}
					else		// buttons not ready
					{
						timeCount = true;				// Time activated
						autoNormal = true;
						HintsLerpTo(ButtonState.Enabled, false, true);	// Change all active buttons to enabled view
						ColliderResize(true);			// Make collider bigger
					}
				}
				
				// During a hold of at least 0.5 s, dragging onto a button dims the others and
				// previews that button with the same rules as a press.
				if (inputPhase == InputPhase.InputFocusOn && timer >= 0.5f)
				{
					autoNormal = false;
					foreach(ButtonMobile _b in hintButtons)
					{
						_b.ButtonState = ButtonState.NormalWithoutScale;
					}
					
					b = (ButtonMobile)button;
					
					if (b.IsButtonEnabled == true)
						b.ButtonState = ButtonState.EnabledWithGlow; 	// Change button to glow mode (on click)
					else if (hintUses == 0)
						b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
					else if (checkPrevious(b) == true || b.name == "hint_1_button")	// If previous button has a value, make it active
						b.ButtonState = ButtonState.EnabledWithGlow; 	// Change button to glow mode (on click)
					else
						b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
					
					allowEnd = false;
				}
				
				// Dragging off after 0.5 s dims every hint button.
				if (inputPhase == InputPhase.InputFocusOff && timer >= 0.5f)
				{
					foreach(ButtonMobile _b in hintButtons)
					{
						_b.ButtonState = ButtonState.NormalWithoutScale;
					}
					allowEnd = true;
				}
				
				if (inputPhase == InputPhase.InputFocusOff && timer < 0.5f)
					allowEnd = true;
				
				// A release acts if the buttons were already open, whatever the held time, or
				// after a hold over 0.5 s on closed buttons. A shorter tap on closed buttons opens
				// them instead and starts the four-second auto-close.
				if(inputPhase == InputPhase.InputEnded) // Click
				{
					allowEnd = false;
					autoNormal = true;
					
					b = (ButtonMobile)button;
					if (readyForClick == true)
					{
						if (timer > 0)
						{
							if (b.IsButtonEnabled == true)
							{
								// Finds the button's index so ShowHint uses the popup at that
								// index.
								for (int i = 0; i < hints_count; i++)
								{
									if (hintButtons[i] == button)
									{
										if (hintButtons[i].IsButtonEnabled == true)
											ShowHint(i);
										
										b.Choose();
									}
								}
							}
							else if (b.IsButtonEnabled == false)
							{
								// A locked button requests a hint only if it is the first button
								// or its predecessor is unlocked. HintRequest unlocks the first
								// locked button, which is this one when hints were unlocked in
								// order.
								if (b.name == "hint_1_button")
								{
									HintRequest();
								}
								else if (checkPrevious(b) == true)
								{
									HintRequest();
								}
								
								b.Choose();
							}
							
							ColliderResize(false);			// Restore default collider
							// Closes the panel; Normal clears readyForClick, so the next touch has
							// to open it again.
							HintsLerpTo(ButtonState.Normal, false, false);		// Change hint buttons to normal in smooth way
							alternativeTimeCount = false;
							alternativeTimer = 0;
						}
					}
					else if (readyForClick == false)
					{
						if (timer > 0.5f)
						{
							if (b.IsButtonEnabled == true)
							{
								for (int i = 0; i < hints_count; i++)
								{
									if (hintButtons[i] == button)
									{
										if (hintButtons[i].IsButtonEnabled == true)
											ShowHint(i);
										
										b.Choose();
									}
								}
							}
							else if (b.IsButtonEnabled == false)
							{
								if (b.name == "hint_1_button")
								{
									HintRequest();
								}
								else if (checkPrevious(b) == true)
								{
									HintRequest();
								}
								
								b.Choose();
							}
							
							ColliderResize(false);			// Restore default collider
							HintsLerpTo(ButtonState.Normal);		// Change hint buttons to normal in smooth way
							alternativeTimeCount = false;
							alternativeTimer = 0;
						}
						else if (timeCount == true)
						{
							// On a short tap, HintsLerpTo(Enabled) sets readyForClick, so the next
							// release acts at once; Update closes the buttons after 4 s without
							// input.
							alternativeTimeCount = true;
							timeCount = true;
							HintsLerpTo(ButtonState.Enabled);		// Change hint buttons to enabled
						}
					}						
					// Reset on every release so the next press is timed from zero.
					timeCount = false;
					timer = 0;					
				}
			}
			// Behaviour in counter button
			else if (askButton == button)
			{
				if (inputPhase == InputPhase.InputStarted) // Click
				{
					autoNormal = true;
					
					// Open or closed, a press on the ask button shows the unlocked buttons. Only a
					// press while closed enlarges the colliders and leaves readyForClick
					// unchanged.
					if (readyForClick == true)	// buttons ready
					{
						timeCount = true;
						autoNormal = true;
						HintsLerpTo(ButtonState.Enabled);		// Change hint buttons to enabled
					}
					else		// buttons not ready
					{
						timeCount = true;
						autoNormal = true;
						HintsLerpTo(ButtonState.Enabled, false, true);	// Change all active buttons to enabled view
						ColliderResize(true);			// Make collider bigger
					}
				}
				
				// During a hold of at least 0.5 s, the ask button glows while the touch is on it
				// and loses its glow, keeping its scale, when dragged off.
				if (inputPhase == InputPhase.InputFocusOff && timer >= 0.5f)
				{
					askState = ButtonState.NormalWithoutScale;
					allowEnd = true;
				}
				
				if (inputPhase == InputPhase.InputFocusOff && timer < 0.5f)
				{
					allowEnd = true;
				}
				
				if (inputPhase == InputPhase.InputFocusOn && timer >= 0.5f)
				{
					askState = ButtonState.EnabledWithGlow;
					allowEnd = false;
				}
					
				// Uses the same timing rule as the hint buttons. Acting spends a use through
				// HintRequest, snaps the ask button to scale 11 so it eases back from there, and
				// closes the panel.
				if(inputPhase == InputPhase.InputEnded) // Click
				{
					if (readyForClick == true)		// Buttons already ready
					{				
						if (timer > 0)
						{
							askButton.transform.localScale = new Vector3(11.0f, 11.0f, 2.0f);
							HintRequest();
							HintsLerpTo(ButtonState.Normal);
							ColliderResize(false);			// Restore default collider
							alternativeTimeCount = false;
							alternativeTimer = 0;
						}
					}
					else if (readyForClick == false)	// Buttons not ready
					{
						if (timer > 0.5f)
						{
							askButton.transform.localScale = new Vector3(11.0f, 11.0f, 2.0f);
							HintRequest();
							HintsLerpTo(ButtonState.Normal);
							ColliderResize(false);			// Restore default collider
							alternativeTimeCount = false;
							alternativeTimer = 0;
						}
						else if (timeCount == true)
						{
							alternativeTimeCount = true;
							timeCount = true;
							HintsLerpTo(ButtonState.Enabled);
						}
					}
					timeCount = false;
					timer = 0;		
				}
			}
		}
		else
		{
			// Without NewHints, a press acts at once: a hint button shows its popup and the ask
			// button requests a hint.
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
	}

	protected override void OnVisibilityChange ()
	{
		base.OnVisibilityChange ();
	}

	protected override void Update ()
	{
		base.Update ();
		
		// Time behaviour for buttons under counter button
		if (timeCount == true)
		{
			timer += Time.deltaTime;
		}
		// After 0.5 s of holding, while autoNormal is still set, the held hint button shows its
		// preview and the others dim; a held ask button glows. This also cancels any pending
		// four-second auto-close.
		if (timer > 0.5f && timeCount == true)
		{
			if (autoNormal == true)		// Auto change to normal view of buttons
			{
				foreach(ButtonMobile _b in hintButtons)
				{
					if (tempButton == _b)
					{
						if (hintUses == 0)
							_b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
						else if (checkPrevious(_b) == true || _b.name == "hint_1_button")	// If previous button has a value, make it active
							_b.ButtonState = ButtonState.EnabledWithGlow; 	// Change button to glow mode (on click)
						else
							_b.ButtonState = ButtonState.Disabled; 	// Change button to disabled
						
						
					}
					else
					{
						_b.ButtonState = ButtonState.NormalWithoutScale;
					}
				}
				if (tempButton == askButton)
				{
					askState = ButtonState.EnabledWithGlow;
				}	
			}
			alternativeTimeCount = false;
			alternativeTimer = 0;
		}
		
		// Alternative behaviour for buttons under counter button
		if (alternativeTimeCount == true)
		{
			alternativeTimer += Time.deltaTime;
		}
		if (alternativeTimer > 4f && alternativeTimeCount == true)		// Change all active buttons to normal view in this time
		{
			HintsLerpTo(ButtonState.Normal);		// Change hint buttons to normal in smooth way
			ColliderResize(false);	
			alternativeTimeCount = false;
			alternativeTimer = 0;
		}
		
		// Behaviour in smoothly changing counter button view (right around logic)
		if (askState == ButtonState.Enabled)
		{
			LerpToEnabled();
		}
		
		// The Final location is excluded so the ask button keeps the 25x scale that Exceptions
		// set.
		if (askState == ButtonState.Normal && AdventureScene.Instance.location != Location.Final)
		{
			LerpToNormal();
		}
		if (askState == ButtonState.EnabledWithGlow)
		{
			LerpToEnabled(true);
		}
		if (askState == ButtonState.NormalWithoutScale)
		{
			LerpToNormal(false);
		}
			
		// hint exp count
		if (ctrl != null && (ctrl.state == NPCController.State.Deffered | ctrl.state == NPCController.State.NavmeshWalk | ctrl.state == NPCController.State.Ladder | ctrl.state == NPCController.State.Custom))
		{
			// Counts only in the four controller states above; resetting sec to 0 drops any
			// fraction past one second.
			sec += Time.deltaTime;
			if (sec > 1)
			{
				sec = 0;
				HintExpPlus(1);
			}
		}
		
		// Checked every frame; a disabled panel is moved 10000 units away.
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
	/// Does nothing while uses are full. With hintBar_count 480, experience 480 plus 1 is over 480,
	/// so HintAdd runs. The carry of 1 is kept if it returns true; otherwise experience resets to
	/// 0.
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
	/// Location name plus "_Hints", set in Start; it is the key for this location's mask.
	/// </summary>
	public string variableName;
	
	// Alternative behaviour for buttons under counter button
	bool alternativeTimeCount;
	/// <summary>
	/// Counts toward the four-second auto-close after a short tap opens the buttons.
	/// </summary>
	float alternativeTimer;
	
	/// <summary>
	/// timer grows while timeCount is set, and 0.5 s separates a tap from a hold; both are reset on
	/// every release.
	/// </summary>
	bool timeCount;
	float timer;
	
	ButtonBase tempButton;
	
	bool allowEnd;	// Ability to end 
	
	private bool readyForClick = false;		// Button ready to make action based on click
	
}
