/*
 * Shows a slot's count as up to two digit sprites framed from inventory.numbers and fades them
 * while the slot travels to its destination. Start collects the child Sprite components and draws
 * the initial count, and Update redraws only when count differs from the cached _count. OnMoving
 * sets digit alpha from the remaining distance, and OnStaing switches to instant movement and the
 * show state.
 */
using UnityEngine;

/// <summary>
/// GUI VIOLETT SLOT
/// </summary>
public class GuiViolettSlot : GuiViolettBase 
{
	
	//----------------------- Variables -----------------------
	
	//----------------------- Public Variables -----------------------
	
	protected const int MAX_ITEMS = 99;
	public Sprite[] counters;
	
	public int count = 0;
	public int index = 0;
	
	protected int _count;
	
	public int ID;
	
	public GuiViolettInventory inventory;
	
	//----------------------- Protected Variables -----------------------
	
	protected bool _visible = true;
	
	//----------------------- Start Method -----------------------

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		counters = gameObject.GetComponentsInChildren<Sprite>();
		
		// At least three child Sprite components are needed; counters[0] keeps this zero frame,
		// because ChangeCounterFrame only sets counters[1] and counters[2].
		counters[0].ChangeFrame(inventory.numbers[0],true,false);
		counters[1].ChangeFrame(inventory.numbers[0],true,false);
		counters[2].ChangeFrame(inventory.numbers[0],true,false);
		
		ChangeCounterFrame();
		
		// Caching count after drawing it keeps the first Update from redrawing the same value.
		_count = count;
		index = -1;
	}
	
	protected virtual void SetAlpha()
	{
	}
	
	private void SetAlpha(float val){
		foreach(Sprite s in counters){
			Color color = s.renderer.material.color;
			color.a = val;
			s.renderer.material.color =color;
		}
		// Visibility follows alpha: any positive value enables the renderers, and zero or less
		// disables them.
		if(val > 0) {
			visible = true;
		} else {
			visible = false;
		}
	}
	
	//----------------------- Properties -----------------------
	
	public virtual bool visible
	{
		get{
			return _visible;
		}
		set{
			_visible = value;
			foreach(Sprite sprite in counters){
				sprite.renderer.enabled = value;
			}
		}
	}
	
	//----------------------- Change State Method -----------------------
	
	protected override void ChangeState (GuiViolettBase.State state){
		base.ChangeState (state);
	}
	
	
	//----------------------- On Moving Method -----------------------
	
	protected override void OnMoving()
	{
		base.OnMoving();
		float x = Mathf.Abs(transform.position.x - destination.transform.position.x);
		float y = Mathf.Abs(transform.position.y - destination.transform.position.y);
		// Alpha is the x plus y distance times 0.1, so a gap of 3 in x and 1 in y gives 0.4 and
		// the digits fade out as the slot arrives.
		SetAlpha((x+y)*0.1f);
	}
	
	//----------------------- On Move End Method -----------------------
	
	protected override void OnMoveEnd()
	{
		base.OnMoveEnd();
	}
	
	//----------------------- On Staing Method -----------------------
	
	protected override void OnStaing()
	{
		base.OnStaing();
		movement = GuiViolettBase.Movement.instant;
		state = GuiViolettBase.State.show;
	}
	
	//----------------------- Update Method -----------------------

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update ()
	{
		base.Update ();
		if(_count != count){
			
			// Only the upper bound is enforced; a negative count passes through, and
			// ChangeCounterFrame hides both digits for it.
			if(count > MAX_ITEMS){
				count = MAX_ITEMS;
			}
			ChangeCounterFrame();
			_count = count;
		}
	}
	
	//----------------------- Protected Methods -----------------------
	
	protected void ChangeCounterFrame()
	{
		// Splits count into decimal digits: 42 gives [4,2], so counters[1] shows numbers[4] and
		// counters[2] shows numbers[2]; 7 shows numbers[7] in counters[1] alone; 0 hides both.
		if(count > -1){
			string c = count.ToString();
			char[] chars = c.ToCharArray();
			int[] integers = new int[chars.Length];
			for(int i = 0; i < chars.Length; i++){
				integers[i] = int.Parse(chars[i].ToString());
			}
			if(integers.Length != 1){
				counters[1].gameObject.SetActive(true);
				counters[1].ChangeFrame(inventory.numbers[integers[0]], true, false);
			}
			else{
				if(integers[0] == 0) {
					counters[1].gameObject.SetActive(false);
				} else {
					counters[1].gameObject.SetActive(true);
					counters[1].ChangeFrame(inventory.numbers[integers[0]], true, false);
				}
			}
			
			if(integers.Length > 1){
				counters[2].gameObject.SetActive(true);
				counters[2].ChangeFrame(inventory.numbers[integers[1]], true, false);
			}
			else{
				counters[2].gameObject.SetActive(false);
			}

		}
		else{
			counters[1].gameObject.SetActive(false);
			counters[2].gameObject.SetActive(false);
		}
	}
}
