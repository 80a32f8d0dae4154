/*
 * Turns drags on attached BroadcastColliders into swipe results. A press arms the detector, the
 * first drag records the start point, and each later drag measures distance and direction, as an
 * angle in the object's local XY plane, against each SwipeData. The first entry whose length is
 * exceeded and whose angle window matches sets its game variable and raises the success event.
 * Releasing without a success can set a fail variable and raise the failed event. When
 * ViolettPlayerPrefs.NoSwipe is on and any entry exists, drags are ignored and a press alone picks
 * an entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	public List<SwipeData> swipeData;

	/// <summary>
	/// Game variable and value set when a press ends without a successful swipe and canFailSwipe is
	/// true; an empty name skips the variable but still raises the failed event.
	/// </summary>
	[HideInInspector]
	public string failVarName;

	[HideInInspector]
	public int failVarValue;

	[HideInInspector]
	public bool canFailSwipe;

	/// <summary>
	/// Set on press and consumed by the first drag event, which records the start point; dragging
	/// then stays true until a swipe succeeds or the input ends.
	/// </summary>
	protected bool startDragging;

	protected bool dragging;

	/// <summary>
	/// Reset to false at the start of each drag and checked on release to decide whether the swipe
	/// failed.
	/// </summary>
	protected bool swipeSuccess;

	protected Vector3 startDragPosition;

	public bool overrideNoSwipe;

	/// <summary>
	/// Remembers that this detector locked the cursor, so that only this detector unlocks it.
	/// </summary>
	private bool cursorLocked;

	/// <summary>
	/// Alternates Up and Down presses for generic objects in no-swipe mode, starting with Up.
	/// </summary>
	private bool toggled;

	private Vector3 vStart;

	private Vector3 vEnd;

	private Vector3 vLocalStart;

	private Vector3 vLocalEnd;

	public bool showGizmos;

	/// <summary>
	/// Last position chosen for Drabina_5 in no-swipe mode; it starts at 2.
	/// </summary>
	private int tempPosition = 2;

	
	public delegate void OnSwipeCallback(SwipeData detectedSwipe, BroadcastCollider bcoll);
	
	/// <summary>
	/// One accepted swipe: a minimum length and an angle window measured as in AngleBetween; a
	/// match sets successVarName to successVarValue. With startAngle and endAngle both 0, the
	/// window accepts every direction.
	/// </summary>
	[Serializable]
	public class SwipeData
	{

		[HideInInspector]
		public string name;
		
		[HideInInspector]
		public Vector3 start; // [!] not used
		
		[HideInInspector]
		public float angle; // [!] not used
		
		public float length;
		
		public Color color;
		
		[HideInInspector]
		public string successVarName;
		
		[HideInInspector]
		public int successVarValue;

		public float startAngle;
		public float endAngle;

		public SwipeData()
		{
			this.start = new Vector3(1f, 0f, 0f);
			this.angle = 45f;
			this.length = 1f;
			this.color = Color.white;
		}
		
		public void OnSuccess()
		{
			AdventureManager.Instance.SetVariable(successVarName, successVarValue);
		}
	}
	
	/// <summary>
	/// The values match the swipeData indices MoveObjectTo uses: Down is entry 0 and Up is entry 1.
	/// </summary>
	private enum Direction
	{
		Up = 1,
		Down = 0
	}
	
	public event OnSwipeCallback SwipeSuccessCallbackEventHandler;
	
	public event OnSwipeCallback SwipeFailedCallbackEventHandler;
	
	protected void OnSwipeSuccess(SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		if(SwipeSuccessCallbackEventHandler != null)
			SwipeSuccessCallbackEventHandler(detectedSwipe, bcoll);
	}
	
	protected void OnSwipeFailed(SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		if(SwipeFailedCallbackEventHandler != null)
			SwipeFailedCallbackEventHandler(detectedSwipe, bcoll);
	}
	
	/// <summary>
	/// Each call adds the handlers again, so calling Attach twice delivers every event twice unless
	/// Detach is called as often.
	/// </summary>
	public void Attach(BroadcastCollider[] colliders)
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].Input += this.OnInput;
			colliders[i].DragInput += this.OnDrag;
		}
	}
	
	public void Detach(BroadcastCollider[] colliders)
	{
		for(int i = 0; i < colliders.Length; i++)
		{
			colliders[i].Input -= this.OnInput;
			colliders[i].DragInput -= this.OnDrag;
		}
	}
	
	private void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		// In no-swipe mode with any swipe configured, drags are ignored, and OnInput picks the
		// result on press.
		if(ViolettPlayerPrefs.NoSwipe && swipeData.Count > 0)
			return;

		// The first drag after a press fixes the start point, projected into the object's local XY
		// plane.
		if(startDragging)
		{
			startDragging = false;
			startDragPosition = position;
			vStart = position;
			vLocalStart = transform.InverseTransformPoint(vStart);
			vLocalStart.z = 0;
			dragging = true;
			swipeSuccess = false;
		}
		
		if(dragging)
		{
			vEnd = position;
			vLocalEnd = transform.InverseTransformPoint(vEnd);
			vLocalEnd.z = 0;
			
			// Builds a world point one unit from the object along the local drag direction,
			// because AngleBetweenEx expects points rather than directions.
			Vector3 currentVector = transform.position + transform.TransformDirection((vLocalEnd - vLocalStart).normalized);
			Vector3 destinationVector = transform.position + transform.up; // Y-forward                                            
			
			float angle = AngleBetweenEx(currentVector, destinationVector);
			
			// Entries are tried in list order and the first match wins; the length is compared
			// with the straight distance from the start, in the units of the drag positions.
			for(int i = 0; i < swipeData.Count; i++)
			{				
				if(Vector3.Distance(startDragPosition, position) > swipeData[i].length)
				{
					// A normal window applies when start is less than end; otherwise the window
					// wraps through 0/360. For example, start 315 and end 45 accept 360 (straight
					// up) and 20 but not 180. Equal bounds fall into the wrap branch and accept
					// every angle.
					if(swipeData [i].startAngle < swipeData [i].endAngle) {
						if(angle >= swipeData [i].startAngle && angle <= swipeData [i].endAngle) {
							swipeData[i].OnSuccess();
							dragging = false;
							swipeSuccess = true;
							OnSwipeSuccess(swipeData[i], broadcastCollider);
							return;
						}
					} else {
						if(angle >= swipeData [i].startAngle || angle <= swipeData [i].endAngle) {
							swipeData[i].OnSuccess();
							dragging = false;
							swipeSuccess = true;
							OnSwipeSuccess(swipeData[i], broadcastCollider);
							return;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Converts both points to local directions, drops z and renormalizes, so only the direction
	/// within the local XY plane counts.
	/// </summary>
	public float AngleBetweenEx(Vector3 v1, Vector3 v2)
	{
		Vector3 v1T = transform.InverseTransformDirection((v1 - transform.position).normalized);
		v1T.z = 0;
		v1T.Normalize();
		
		Vector3 v2T = transform.InverseTransformDirection((v2 - transform.position).normalized);
		v2T.z = 0;
		v2T.Normalize();
		
		return AngleBetween(v1T, v2T);
	}
	
	/// <summary>
	/// Vector3.Angle gives 0 to 180; when v1.x*v2.y is at least v1.y*v2.x, the result becomes 360
	/// minus that. Against up (0,1), left (-1,0) gives 90, down gives 180, right (1,0) gives 270,
	/// and straight up gives 360, not 0.
	/// </summary>
	public static float AngleBetween(Vector3 v1, Vector3 v2)
	{
		float angle = Vector3.Angle(v1, v2);
		
		if( v1.x * v2.y >= v1.y * v2.x )
			angle = 360f - angle;
		
		return angle;
	}
	
	/// <summary>
	/// Up uses swipeData[1] and Down uses swipeData[0], so Up needs at least two entries; either
	/// path sets that entry's variable and raises the success event.
	/// </summary>
	private void MoveObjectTo(Direction dir, BroadcastCollider bc)
	{
		if(dir == Direction.Up)
		{
			swipeData[1].OnSuccess();
			OnSwipeSuccess(swipeData[1], bc);
		}
		else
		{
			swipeData[0].OnSuccess();
			OnSwipeSuccess(swipeData[0], bc);
		}
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// No-swipe mode: a press alone completes a swipe, chosen by object name; the return below
		// skips the normal press and release handling, so no cursor lock, unlock or fail event
		// happens here.
		if(ViolettPlayerPrefs.NoSwipe && swipeData.Count > 0)
		{
			switch(inputPhase)
			{
				case InputPhase.InputBegan:
				{
					if(swipeData.Count > 1)
					{
						// The direction comes from three game variables and the remembered
						// tempPosition. When the first variable is 1, the second is not 1 and the
						// third is 2, a tempPosition of 1 leaves the object unmoved, but the
						// success flags below are still set.
						if(name == "Drabina_5")
						{
							#region Drabina_5
							int var01Value = AdventureManager.Instance.GetVariable(3022);
							int varDrabina5Value = AdventureManager.Instance.GetVariable(3037);
							int varDrabina10 = AdventureManager.Instance.GetVariable(30025) >> 6;
							if(var01Value == 0) // jest na 0
							{
								MoveObjectTo(Direction.Up, broadcastCollider);
								tempPosition = 0;
							}
							else if(var01Value == 1) // jest na 1
							{
								if(varDrabina5Value == 1) // przesun na 0
								{
									MoveObjectTo(Direction.Down, broadcastCollider);
									tempPosition = 1;
								}
								else
								{
									if(varDrabina10 == 2)
									{
										if(tempPosition == 2)
											MoveObjectTo(Direction.Down, broadcastCollider);
										else if(tempPosition == 0)
											MoveObjectTo(Direction.Up, broadcastCollider);
									}
									else if(varDrabina10 == 4)
									{
										MoveObjectTo(Direction.Up, broadcastCollider);
									}
									else if(varDrabina10 == 1)
									{
										MoveObjectTo(Direction.Down, broadcastCollider);
									}
									tempPosition = 1;
								}
							}
							else if(var01Value == 2) // jest na 2
							{
								MoveObjectTo(Direction.Down, broadcastCollider);
								tempPosition = 2;
							}
							#endregion
						}
						else if(name == "CylinderSwipe")
						{
							MoveObjectTo(Direction.Up, broadcastCollider);
						}
						else
						{
							if(!toggled)
							{
								MoveObjectTo(Direction.Up, broadcastCollider);
								toggled = true;
							}
							else
							{
								MoveObjectTo(Direction.Down, broadcastCollider);
								toggled = false;
							}
						}
					}
					else
					{
						// With a single entry, every press moves Down and fires entry 0.
						MoveObjectTo(Direction.Down, broadcastCollider);
					}
					
					dragging = false;
					swipeSuccess = true;
					break;
				}
			}

			return;
		}
		
		switch(inputPhase)
		{
			case InputPhase.InputBegan:
			{
				startDragging = true;
				// The grab cursor is locked only when the scene reports CanPlayCutscene.
				if(AdventureScene.Instance.CanPlayCutscene)
				{
					CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
					cursorLocked = true;
				}
				break;
			}
			
			case InputPhase.InputEnded:
			{
				if(cursorLocked)
				{
					CursorScript.Instance.UnlockCursor();
					cursorLocked = false;
				}
				
				dragging = false;
				startDragging = false;
				
				// A release without success sets the fail variable if one is named and raises the
				// failed event with null swipe data.
				if(canFailSwipe && !swipeSuccess) 
				{
					if(!string.IsNullOrEmpty(failVarName))
						AdventureManager.Instance.SetVariable(failVarName, failVarValue);
					
					OnSwipeFailed(null, broadcastCollider);
				}
				
				break;
			}
		}
	}
}
