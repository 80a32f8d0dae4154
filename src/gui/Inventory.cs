/*
 * Runs a scrolling inventory bar of GuiItem objects that can be dragged out onto scene colliders,
 * and animates count changes. Titems changes at once when an item is set or dropped, while items,
 * the list laid out on mover.nodes, changes later inside queued steps. Each visual change is a
 * chain of Func<bool> steps added to gui.tasks in the order it must play. The slots list is a
 * pool: NewItem takes from it and ClearItem or a consumed item returns to it. OnTimer hides the
 * bar and shows the backpack once the timer runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuiInventory : GuiStateTimer
{
	public int startNumber;
	public GuiDummy dummy;
	public List<GuiItem> items;
	public List<GuiItem> slots;
	public GuiMover mover;
	public ButtonBase button;
	public GuiTaskQueue tasks;
	public Material[] arrowMats;
	public Transform SlotsNode;
	
	private Vector2 lastPos;
	private Vector2 dragPos;
	public GuiItem itemHeld;
	
	public SpriteAsset superGUIAsset;
	
	public List<GuiItem> Titems;
	
	#region Unity Callbacks
	private void Awake()
	{
		if (superGUIAsset != null)
		{
			// A negative index is read as the sprite being missing; with no asset, startNumber
			// keeps its inspector value.
			startNumber = superGUIAsset.FindSpriteIndexByName("c0");
		}
		if (startNumber < 0)
		{
			Debug.LogWarning("Sprite '0' not found in superGUI Asset");
		}
	}
	
	protected override void Start ()
	{
		base.Start();
		if (Titems == null)
		{
			Titems = new List<GuiItem>();
		}
		// Each GuiItem subscribes these same handlers, so presses on the bar and on its items
		// share one drag state.
		button.OnClick  += new OnButtonClick(Click);
		button.OnDrag   += new OnButtonDrag(Drag);
		if (items == null)
		{
			items = new List<GuiItem>();
		}
	}
	
	protected override void Update()
	{
		base.Update();
		// Each arrow's alpha moves 8·dt of the way to 0 or 1 per frame, about 13% of the gap at 60
		// fps; arrowMats needs at least two entries.
		float la = mover.DrawLeftArrow ? 1 : 0;
		float ra = mover.DrawRightArrow ? 1 : 0;
		
		Color clr = arrowMats[0].color;
		clr.a = Mathf.Lerp(clr.a, la, Time.deltaTime * 8);
		arrowMats[0].color = clr;
		clr = arrowMats[1].color;
		clr.a = Mathf.Lerp(clr.a, ra, Time.deltaTime * 8);
		arrowMats[1].color = clr;
	}
	#endregion Unity Callbacks
	
	protected override void OnVisibilityChange()
	{
		base.OnVisibilityChange();
		if (visible)
		{
			// Showing the bar restarts the countdown to OnTimer.
			RestartTimer();
		}
	}
	protected override void OnTimer()
	{
		visible = false;
		gui.backPack.visible = true;
		if(gui.hints != null)
			gui.hints.visible = true;
	}
	
	#region Clicking and Dragging
	/// <summary>
	/// On press it records the pointer in world space at the mover's depth and pins the mover's
	/// Target. On release it either flings the strip or tries to use the held item.
	/// </summary>
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		
		if (inputPhase == InputPhase.InputStarted)
		{
			dragPos = gui.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, mover.transform.position.z));
			lastPos = dragPos;
			mover.holding = true;
			mover.Target.transform.position = mover.transform.position;
			if (AdventureScene.Instance.CanPlayCutscene)
			{
				// Only this selection can later become itemHeld in Drag.
				SelectedItem = button.GetComponent<GuiItem>();
			}
		}
		
		if ( inputPhase == InputPhase.InputEnded )
		{
			if (itemHeld == null)
			{
				// on mouse click we apply speed till mouse up
				if (mover.IsScrollingNeeded())
				{
					// The fling power is the last frame's drag delta: dragPos.x 10 and lastPos.x 7
					// give 3.
					mover.power = dragPos.x - lastPos.x;
				}
			}
			else
			{
				itemHeld.SetVisible(false);
				OnItemDrop( itemHeld.id );
			}
			
			mover.holding = false;
		}
	}
	
	#region Hack for inventory tap.
	/// <summary>
	/// True while Drag holds the Grab cursor lock; each path that ends a drag releases it once.
	/// </summary>
	bool _cursorLocked = false;
	#endregion
	private void OnItemDrop(int id)
	{
		#region Hack for inventory tap.
		if (_cursorLocked)
		{
			_cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}
		#endregion
		
		if (!AdventureScene.Instance.CanPlayCutscene) return;
		
		// The held item's own collider is excluded so the ray can hit the scene behind it.
		BroadcastCollider bc = TraceCollider.Instance.Raycast(TraceCollider.Instance.lastTouchPos, new Collider[] { itemHeld.collider });
		// If the item is used, itemHeld stays set for UseItem(int) or DropItem to clear.
		if (!AdventureScene.Instance.UseItem(bc, id))
		{
			if (itemHeld != null)
			{
				itemHeld.SetVisible(true);
			}
			
			DropItem();
		}
	}
	
	GuiItem SelectedItem = null;
	
	public void Drag(Vector3 position, ButtonBase button)
	{
		if (!AdventureScene.Instance.CanPlayCutscene)
		{
			#region Hack for inventory tap.
			if (_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			#endregion
			// When cutscenes cannot play, a held item goes back to the bar.
			DropItem();
			return;
		}
		
		// lastPos and dragPos hold the previous and current pointer, so their difference is this
		// frame's movement.
		lastPos = dragPos;
		dragPos = gui.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, mover.transform.position.z));
		
		if (itemHeld != null)
		{
			// z is pushed 20 units in front of the bar, then x and y ease toward the pointer at
			// 10·dt.
			itemHeld.transform.position = new Vector3(itemHeld.transform.position.x, itemHeld.transform.position.y, mover.transform.position.z - 20);
			itemHeld.transform.position = Vector3.Lerp(itemHeld.transform.position, new Vector3(dragPos.x, dragPos.y, itemHeld.transform.position.z), 10 * Time.deltaTime);
		}
		else
		{
			if (mover.IsScrollingNeeded())
			{
				mover.Scroll(dragPos.x - lastPos.x);
			}
			// don't jump back to normal view while player plays with sliders
			RestartTimer();
			gui.amulet.RestartTimer();
			
			if (SelectedItem != null)
			{
				float dist = Mathf.Abs(SelectedItem.transform.position.x - dragPos.x);
				
				// Moving more than 5 units sideways on a scrollable bar counts as a scroll and
				// drops the selection.
				if (dist > 5 & mover.IsScrollingNeeded())
				{
					SelectedItem = null;
					return;
				}
				
				// Past 9 units the item is picked up: with the item at (0,0), a pointer at (3,9)
				// is about 9.49 away.
				if ( Vector2.Distance( SelectedItem.transform.position, dragPos ) > 9 )
				{
					#region Hack for inventory tap
					if (!_cursorLocked)
					{
						_cursorLocked = true;
						CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
					}
					#endregion
					
					mover.holding = false;
					
					itemHeld = SelectedItem;
					GuiItem item = itemHeld;
					
					item.transform.parent = gui.gameObject.transform;
					// The item leaves both lists but keeps its index, which DropItem uses to put
					// it back in the same place.
					items.Remove(item);
					Titems.Remove(item);
					
					mover.ScrollCenter();
					mover.ScrollSpringSides();
					
					// Renumbering closes the gap, so the regroup step moves the remaining items
					// onto consecutive nodes.
					RecalcItemsIndexes();
					
					Func<bool> foo = delegate() { return RegroupItems(); };
					tasks.Add(foo);
					
					foo = delegate() { return item.SetAlpha(1.0f); };
					tasks.Add(foo);
					
					SelectedItem = null;
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Search Inventory bar taking into account ids
	/// If it's an item it returns the item to mess with inside the Inventory bar
	/// else returns null
	/// </summary>
	public GuiItem GetInventoryItem(int id)
	{
		// Looks up Titems, which is updated at once, so it finds items whose addition to items is
		// still queued.
		foreach (GuiItem item in Titems)
		{
			if (item.id == id)
			{
				return item;
			}
		}
		return null;
	}
	
	public void UseItem(int count)
	{
		#region Hack for inventory tap.
		if (_cursorLocked)
		{
			_cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}
		#endregion
		
		if (itemHeld != null)
		{
			GuiItem item = itemHeld;
			// A negative count means the item was used up: it is reset to -1 and returned to the
			// slots pool. It was already removed from both lists when it was picked up.
			if (count < 0)
			{
				item.index = -1;
				item.count = -1;
				item.id = -1;
				slots.Add(item);
				
				Func<bool> foo = delegate()
				{
					return item.ChangeParent(gui.inventory.SlotsNode.parent.transform);
				};
				gui.tasks.Add(foo);
				
				foo = delegate()
				{
					return item.JumpTo(SlotsNode);
				};
				gui.tasks.Add(foo);
				itemHeld = null;
			}
			else
			{
				// Otherwise the new count is shown and the item goes back into the bar.
				item.count = count;
				item.ChangeCounterFrame(count);
				DropItem();
			}
		}
	}
	
	#region Drop Item
	public void DropItem()
	{
		if (itemHeld != null)
		{
			GuiItem item = itemHeld;
			
			#region Inventory change drag direction hack
			
			// Titems gets the item back at once at its old index; List.Insert throws if that index
			// is past Titems.Count.
			Titems.Insert(item.index, item);
			
			Func<bool> foo = delegate()
			{
				return InsertItemTask(item);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return item.ChangeParent(gui.inventory.mover.transform);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return item.SetVisible(true);
			};
			gui.tasks.Add(foo);
			
			// When the bar is hidden, the item first flies to the backpack.
			if (!visible)
			{
				foo = delegate()
				{
					return item.MoveToBackPack();
				};
				gui.tasks.Add(foo);
				
				foo = delegate()
				{
					return item.JumpToDestinationNode();
				};
				gui.tasks.Add(foo);
			}
			
			foo = delegate()
			{
				return RecalcItemsIndexes();
			};
			gui.tasks.Add(foo);
			
			// Renumbering runs before the regroup so each item moves to the node for its new
			// position.
			foo = delegate()
			{
				return RegroupItemsAndScroll(item);
			};
			gui.tasks.Add(foo);
			#endregion
			
			itemHeld = null;
		}
	}
	#endregion
	
	/// <summary>
	/// Set item to the inventory
	/// if item already in the inventory add to his counter
	/// if not create new item with his counter
	/// if the count is -1 delete item counter from inventory and remove it from the inventory
	/// </summary>
	public void SetItem(int id, int count)
	{
		// A held item is not in Titems, so it is dropped first; otherwise the lookup would miss it
		// and NewItem would add it twice.
		DropItem();
		GuiItem item = GetInventoryItem(id);
		if (item != null)
		{
			OldItem(item, count);
		}
		else if (count >= 0)
		{
			NewItem(id, count);
		}
	}
	
	#region Old Item
	/// <summary>
	/// change values on old inventory item and launch animations if needed
	/// </summary>
	/// <param name="item">Change item from the inventory</param>
	/// <param name="count">How much to count on item.</param>
	private void OldItem(GuiItem item, int count)
	{
		
		// 3→5 calls AddItem, 3→1 RemoveItem, 3→-1 ClearItem; an equal count does nothing.
		if (count > item.count)
		{
			AddItem(item, count);
		}
		
		if (count < item.count)
		{
			if (count == -1)
			{
				ClearItem(item);
			}
			else
			{
				RemoveItem(item, count);
			}
		}
	}
	
	#region Clear Item
	/// <summary>
	/// Clears the given item.
	/// </summary>
	/// <param name="item">Remove item from the inventory</param>
	private void ClearItem(GuiItem item)
	{
		// The item goes back to the pool and leaves Titems at once; its removal from items waits
		// for ClearItemTask further down the queue.
		slots.Add(item);
		
		Titems.Remove(item);
		RecalcItemsTIndexes();
		
		// The timer stays disabled until the animation reaches the step that enables it again.
		Func<bool> foo = delegate()
		{
			return SetTimerEnabled(false);
		};
		gui.tasks.Add(foo);
		
		if (visible)
		{
			foo = delegate()
			{
				return mover.ScrollToItemIndex(item);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return mover.MoveTo(mover.Target);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return item.JumpToDestinationNode();
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return item.JumpToBackPack();
			};
			gui.tasks.Add(foo);
		}
		
		foo = delegate()
		{
			return item.MoveTo(gui.transform);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.JumpTo(SlotsNode);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return SetTimerEnabled(true);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return ClearItemTask(item);
		};
		gui.tasks.Add(foo);
		
		// items are renumbered only after ClearItemTask has removed the item from that list.
		foo = delegate()
		{
			return RecalcItemsIndexes();
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return RegroupItems();
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeParent(gui.inventory.SlotsNode.parent.transform);
		};
		gui.tasks.Add(foo);
		
		// id, index and count are reset last, so the earlier steps still see the item's old
		// values.
		foo = delegate()
		{
			return item.ChangeId(-1);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeIndex(-1);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeCount(-1);
		};
		gui.tasks.Add(foo);
	}
	#endregion
	
	#region Remove Item
	/// <summary>
	/// Removes the item.
	/// </summary>
	/// <param name="item">remove amount from item</param>
	/// <param name="count">amount to remove</param>
	private void RemoveItem(GuiItem item, int count)
	{
		// calc_count is the amount removed: 5→2 gives 3. item.count changes now, so a later
		// SetItem compares against the new value before the animation plays.
		int calc_count = Mathf.Abs(item.count - count);
		item.count = count;
		Func<bool> foo = delegate()
		{
			return SetTimerEnabled(false);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			// The dummy takes the item's appearance and carries the removed amount away.
			return dummy.SetApperance(item.counters[0].frameIdx);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.SetVisible(true);
		};
		gui.tasks.Add(foo);
		
		// A single unit uses counter frame 0, the same frame NewItem uses for counts of one or
		// less.
		if (calc_count > 1)
		{
			foo = delegate()
			{
				return dummy.ChangeCounterFrame(calc_count);
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return dummy.ChangeCounterFrame(0);
			};
			gui.tasks.Add(foo);
		}
		
		// The dummy starts at the item when the bar is shown, or at the backpack when it is
		// hidden, and then moves to the gui root.
		if (visible)
		{
			foo = delegate()
			{
				return mover.ScrollToItemIndex(item);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return mover.MoveTo(mover.Target);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return item.ChangeCounterFrame(count);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return dummy.ChangeIndex(item);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return dummy.JumpToDestinationNode();
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return item.ChangeCounterFrame(count);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return dummy.JumpToBackPack();
			};
			gui.tasks.Add(foo);
		}
		
		foo = delegate()
		{
			return dummy.MoveTo(gui.transform);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.SetVisible(false);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return SetTimerEnabled(true);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeCount(count);
		};
		gui.tasks.Add(foo);
	}
	#endregion
	
	#region Add Item
	/// <summary>
	/// animate adding an item to the inventory
	/// </summary>
	/// <param name="item">Add to Item</param>
	/// <param name="count">Count to add</param>
	private void AddItem(GuiItem item, int count)
	{
		// Works in the opposite direction to RemoveItem: the dummy starts at the gui root carrying
		// the added amount (2→5 gives 3) and moves at speed 5 to the item's node or to the
		// backpack.
		int calc_count = Mathf.Abs(item.count - count);
		item.count = count;
		Func<bool> foo = delegate()
		{
			return SetTimerEnabled(false);
		};
		gui.tasks.Add(foo);
		
		if (calc_count > 1)
		{
			foo = delegate()
			{
				return dummy.ChangeCounterFrame(calc_count);
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return dummy.ChangeCounterFrame(0);
			};
			gui.tasks.Add(foo);
		}
		
		foo = delegate()
		{
			return dummy.SetApperance(item.counters[0].frameIdx);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.ChangeIndex(item);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.JumpTo(gui.transform);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.SetVisible(true);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeCount(count);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.JumpTo(gui.transform);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.SetSpeed(5);
		};
		gui.tasks.Add(foo);
		
		if (visible)
		{
			foo = delegate()
			{
				return mover.ScrollToItemIndex(item);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return mover.MoveTo(mover.Target);
			};
			gui.tasks.Add(foo);
			
			foo = delegate()
			{
				return dummy.MoveToDestinationNode();
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return dummy.MoveToBackPack();
			};
			gui.tasks.Add(foo);
		}
		
		foo = delegate()
		{
			return dummy.RestoreSpeed();
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.JumpToDestinationNode();
		};
		gui.tasks.Add(foo);
		
		// The item's counter shows the new count only after the dummy arrives.
		foo = delegate()
		{
			return item.ChangeCounterFrame(count);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return dummy.SetVisible(false);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return SetTimerEnabled(true);
		};
		gui.tasks.Add(foo);
	}
	#endregion
	#endregion
	
	#region New Item
	/// <summary>
	/// animate adding new item from the inventory
	/// </summary>
	/// <param name="id">Id to add.</param>
	/// <param name="count">Count to add.</param>
	private void NewItem(int id, int count)
	{
		// Takes the first pooled slot; List indexing throws if slots is empty.
		GuiItem item = slots[0];
		
		slots.RemoveAt(0);
		
		item.id = id;
		item.count = count;
		// The new item is appended at the end of Titems; items gets it only when NewItemTask runs.
		item.index = Titems.Count;
		Titems.Add(item);
		
		Func<bool> foo;
		if (count > 1)
		{
			foo = delegate()
			{
				return item.ChangeCounterFrame(count);
			};
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate()
			{
				return item.ChangeCounterFrame(0);
			};
			gui.tasks.Add(foo);
		}
		
		foo = delegate()
		{
			return item.SetApperance(AdventureManager.Instance.GetUIItemFrameIdx(id));
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeId(id);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeIndexLast();
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.ChangeCount(count);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return NewItemTask(item);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return SetTimerEnabled(false);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.JumpTo(gui.transform);
		};
		gui.tasks.Add(foo);
		
		foo = delegate()
		{
			return item.SetSpeed(5);
		};
		gui.tasks.Add(foo);
		
		if (visible)
		{
			// When the bar is shown it scrolls to the end, where the new item lands.
			foo = delegate() { return mover.ScrollToLastIndex(); };
			gui.tasks.Add(foo);
			foo = delegate() { return mover.MoveTo(mover.Target); };
			gui.tasks.Add(foo);
			foo = delegate() { return item.MoveToDestinationNode(); };
			gui.tasks.Add(foo);
		}
		else
		{
			foo = delegate() { return item.MoveToBackPack(); };
			gui.tasks.Add(foo);
		}
		
		foo = delegate() { return item.RestoreSpeed(); };
		gui.tasks.Add(foo);
		
		foo = delegate() { return item.ChangeCounterFrame(count); };
		gui.tasks.Add(foo);
		foo = delegate() { return item.JumpToDestinationNode(); };
		gui.tasks.Add(foo);
		foo = delegate() { return item.ChangeParent(gui.inventory.mover.transform); };
		gui.tasks.Add(foo);
		foo = delegate() { return SetTimerEnabled(true); };
		gui.tasks.Add(foo);
	
	}
	#endregion
	
	#region recalc item index
	/// <summary>
	/// Recalcs the items t indexes.
	/// </summary>
	/// <param name="from_index">run from item index</param>
	private void RecalcItemsTIndexes(int from_index = 0)
	{
		// Renumbers Titems from from_index; items and Titems share the same GuiItem objects, so
		// whichever list is renumbered last sets index.
		for (int i = from_index; i < Titems.Count; i++)
		{
			Titems[i].index = i;
		}
	}
	
	/// <summary>
	/// Recalcs the item index.
	/// </summary>
	/// <param name="from_index">run from item index</param>
	private bool RecalcItemsIndexes(int from_index = 0) 
	{
	    // Returns true so it can run as a single queued step.
	    for (int i = from_index; i < items.Count; i++)
	    {
	        items[i].index = i;
	   	}
		return true;
	}
	#endregion
	#region item move to and scroll
	/// <summary>
	/// Regroups the items.
	/// </summary>
	/// <returns><c>true</c>,when done.</returns>
	/// <param name="from_index">run from item index</param>
	public bool RegroupItems(int from_index = 0)
	{
		bool ret = true;
		for (int i = from_index; i < items.Count; i++)
		{
			// Each item moves toward the node at its index, so mover.nodes needs more entries than
			// the highest index.
			items[i].MoveTo(mover.nodes[items[i].index].transform);
			if (Vector3.Distance(items[i].transform.position, mover.nodes[items[i].index].transform.position) > 0)
			{
				// Returns false while any item is not exactly on its node.
				ret = false;
			}
		}
		return ret;
	}
			
	/// <summary>
	/// Regroups the items and scroll to item.
	/// </summary>
	/// <returns><c>true</c>, when done.</returns>
	/// <param name="item">Item to scroll to.</param>
	/// <param name="from_index">run from item index</param>
	public bool RegroupItemsAndScroll(GuiItem item, int from_index = 0)
	{
		mover.ScrollToItemIndex(item);
		mover.MoveTo(mover.Target);
		return RegroupItems(from_index);
	}
	
	/// <summary>
	/// Add new item to inventory task (To run in timer).
	/// </summary>
	/// <returns><c>true</c>.</returns>
	/// <param name="item">Item to add.</param>
	public bool NewItemTask(GuiItem item)
	{
		items.Add(item);
		if (mover.IsScrollingNeeded())
		{
		    // The bar's collider is turned on once the strip is long enough to scroll, and
		    // ClearItemTask turns it off when it no longer is.
		    collider.enabled = true;
		}
		return true;
	}
	
	/// <summary>
	/// Insert item to inventory task (To run in timer).
	/// </summary>
	/// <returns><c>true</c>.</returns>
	/// <param name="item">Item to insert.</param>
	public bool InsertItemTask(GuiItem item)
	{
	    items.Insert(item.index, item);
		return true;
	}
	
	/// <summary>
	/// Clear item from bag task (To run in timer).
	/// </summary>
	/// <returns><c>true</c>.</returns>
	/// <param name="item">Item to remove.</param>
	public bool ClearItemTask(GuiItem item)
	{
	    items.Remove(item);
		if (!mover.IsScrollingNeeded())
		{
			collider.enabled = false;
		}
		return true;
	}
	#endregion
}
