/*
 * Holds the in-game GUI panels and opens the backpack when a swipe down starts at the top of the
 * screen. The swipe check only runs when there are no queued tasks, no held item, no pause and no
 * final-round lock. SetInput switches the blocking collider and the backpack button's collider in
 * opposite directions.
 */
using UnityEngine;

public class SuperGui : MonoBehaviour
{
	public static readonly string DragHint = "Drag";

	public static readonly string SwipeHint = "Swipe";

	public bool first = true;

	public GuiTaskQueue tasks;

	public GuiAmulet amulet;

	public GuiInventory inventory;

	public GuiBackpack backPack;

	[HideInInspector]
	public GuiHints hints;

	public Collider InputBlocker;

	public Camera cam;

	public PauseUI pause;

	public GuiState pauseShow;

	public TalkCloud talkCloud;

	public FlyingPage pageScript;

	public GuiHintManager hintManager;

	public bool instant;

	private bool finalBlocker;

	public Transform amulet_Final;

	private float distance;

	private float lasty;

	private void Awake()
	{
		cam.enabled = true;
	}

	public void InstantProceed()
	{
		// After a 0.01 second delay, instant is set only if tasks are still queued.
		Invoke("InstantInvoke", 0.01f);
	}

	public void InstantInvoke()
	{
		if (tasks.IsThereAnyTask)
		{
			instant = true;
		}
	}

	private void Start()
	{
		instant = false;
		SetInput(true);
		hints = Object.FindObjectOfType(typeof(GuiHints)) as GuiHints;
	}

	public bool isInputEnabled
	{
		get
		{
			return !InputBlocker.enabled;
		}
	}

	public void SetInput(bool enabled)
	{
		InputBlocker.enabled = !enabled;
		backPack.button.collider.enabled = enabled;
	}

	public void FinalRoundGui()
	{
		Invoke("FinalRoundGuiInvoke", 0.01f);
	}

	private void FinalRoundGuiInvoke()
	{
		pauseShow.Show = amulet_Final;
		instant = true;
		amulet.SetTimerEnabled(false);
		inventory.SetTimerEnabled(false);
		inventory.visible = false;
		amulet.visible = true;
		backPack.gameObject.SetActive(false);
		pauseShow.visible = true;
		// Nothing shown here clears this flag, so once it is set the swipe-to-open check stays
		// off.
		finalBlocker = true;
	}

	private void Update()
	{
		if (!tasks.IsThereAnyTask && inventory.itemHeld == (UnityEngine.Object)null && !pause.IsPaused && !finalBlocker)
		{
			if (Input.GetMouseButton(0) || Input.touchCount == 1)
			{
				float num = Input.mousePosition.y;
				if (first)
				{
					// With a screen height of 1000, a press only arms the swipe if it starts above
					// y = 900. Downward movement is added up, and passing -100 opens the inventory
					// and resets the distance.
					if (num <= (float)Screen.height * 0.9f)
					{
						return;
					}
					lasty = num;
					first = false;
				}
				distance += num - lasty;
				if (distance < (float)(-Screen.height) * 0.1f)
				{
					backPack.OpenInventory();
					distance = 0f;
				}
				lasty = num;
			}
			else
			{
				// Releasing the press clears the armed state, so each swipe has to start again
				// from the top band.
				first = true;
				distance = 0f;
			}
		}
	}
}
