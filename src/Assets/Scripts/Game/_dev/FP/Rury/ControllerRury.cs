/*
 * Moves the character along ladder paths and through a rope jump between positions 9 and 10, on
 * top of an NPCController. SetPath and ViolettJump disable the NPC controller and subscribe to its
 * AnimatorUpdated and ObjectUpdated events. While isMoving those events drive LadderMove and
 * UpdateLadder; while isFlying they drive FlyMove and UpdateRope. EnableController removes the
 * handlers again when a walk or landing ends. currAnimationId is pushed into the Animator's
 * "CustomAnimation" integer on every update and reset once the Animator reaches the state tagged
 * for it. currPosition is one index shared by colliderList, activeLayers and the walk-mesh
 * cutscene ids, and CanMove uses it to filter the player's clicks.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControllerRury : MonoBehaviour
{
	public NPCController npcController;

	[System.Serializable]
	public class LadderPoint
	{
		public string name;

		/// <summary>
		/// Index into point of the path that runs the same ladder the other way; OnRotationFinished
		/// switches to it when the character turns around.
		/// </summary>
		public int reversed;
		/// <summary>
		/// Position index the character stands on once this path is walked; SetPath and
		/// OnRotationFinished copy it into currPosition.
		/// </summary>
		public int target;
		/// <summary>
		/// Only the x of start and end measures progress and only their y sets height, in
		/// LadderMove; end is also the point UpdateRotation faces.
		/// </summary>
		public Transform start;
		public Transform end;
	}

	[System.Serializable]
	public class ActiveLayers
	{
		/// <summary>
		/// Each entry is added to 9 to form a cutscene id that SetActiveWalkMesh queues for this
		/// position.
		/// </summary>
		public int[] moves;
	}

	/// <summary>
	/// FlyMove applies root motion only in Skok and Zeskok, and root rotation only in Skok;
	/// ViolettJump sets Skok and ViolettOnLand sets None.
	/// </summary>
	public enum ControllerState
	{
		None = 1,
		Skok,
		Lot,
		Zeskok,
	}

	private Animator animator;
	private bool isFlying;
	private bool isMoving;
	private bool isRotating;

	private ControllerState controllState = ControllerState.None;

	private int customAnimationId;
	/// <summary>
	/// Value sent to the Animator: 73 is set by SetPath, 74 by ChangeDirection, 71 or 72 by
	/// ViolettJump, 10000 while a jump waits for idle, 1 after a path, and 0 when none is pending.
	/// </summary>
	private int currAnimationId;
	private int rotateToId;

	public List<Collider> colliderList;
	public LadderPoint[] point;

	/// <summary>
	/// During a ladder walk or jump this already holds the destination, not the position being
	/// left.
	/// </summary>
	int currPosition;
	int targetPoint = 1;

	/// <summary>
	/// Socket index of the ladder; CanMove pairs it with the two positions to choose a cutscene.
	/// </summary>
	public int ladderPosition;

	public LinaHak rope;

	public SoundPlayer bamSfx;

	private Quaternion lookRotation;
	private Quaternion modelRotation;

	void Awake()
	{
		npcController = GetComponent<NPCController>();
		animator = GetComponent<Animator>();

		customAnimationId = Animator.StringToHash("CustomAnimation");
	}

	private int prevPoint;

	public ActiveLayers[] activeLayers;

	/// <summary>
	/// Must run before any path, because the PointReached subscription and the first walk mesh are
	/// set up here.
	/// </summary>
	public void Initialize(int currPosition, int ladderPosition)
	{
		this.currPosition = currPosition;
		this.ladderPosition = ladderPosition;

		npcController.PointReached += OnPointReached;

		SetActiveWalkMesh(currPosition);
	}

	public bool IsFlying
	{
		get
		{
			return isFlying;
		}
	}

	public bool IsMoving
	{
		get
		{
			return isMoving;
		}
	}

	/// <summary>
	/// A turn counts as finished only after UpdateAnimation has cleared id 74 on the "180" state
	/// and the Animator is back in a "ladderHorizontal" state. Running UpdateAnimation first lets
	/// both happen in the same frame.
	/// </summary>
	public void UpdateLadder()
	{
		if (isMoving)
			UpdateAnimation();

		if (isRotating)
		{
			if (animator.GetCurrentAnimatorStateInfo(0).IsTag("ladderHorizontal") && currAnimationId != 74)
				OnRotationFinished();
		}
	}

	public void UpdateRope()
	{
		UpdateAnimation();
	}

	/// <summary>
	/// Direction 10 picks id 71 and 9 picks id 72; any other value leaves the id unchanged.
	/// currPosition is set to the destination now, so ViolettOnLand stores the landing spot.
	/// </summary>
	public void ViolettJump(int direction)
	{
		isFlying = true;
		DisableController();

		if(direction == 10)
			currAnimationId = 71;

		if(direction == 9)
			currAnimationId = 72;

		UpdateAnimation();
		currPosition = direction;
		controllState = ControllerState.Skok;
	}

	/// <summary>
	/// Called from UpdateAnimation once the jump reaches idle. It re-syncs the NPC controller to
	/// the landed transform, stores position and flags in scene variables, releases the rope and
	/// rebuilds the walk mesh; only the landing on 10 saves the game, after cutscene 41 finishes.
	/// </summary>
	void ViolettOnLand()
	{
		controllState = ControllerState.None;
		isFlying = false;
		EnableController();

		npcController.SetPosition(transform.position);

		AdventureManager.Instance.SetVariable((int)Variable.SCENA_3_RURY_VIOLETT_VISIBLE, 0);
		AdventureManager.Instance.SetVariable((int)Variable.SCENA_3_RURY_VIOLETT_RURA_9_10, 0);
		AdventureManager.Instance.SetVariable((int)Variable.SCENA_3_RURY_VIOLETT_POSITION, currPosition);
		rope.ViolettDetached();
		SetActiveWalkMesh(currPosition);

		if(Violett_Position == 9)
			CutsceneManager.Instance.PlayCutscene(42);

		if(Violett_Position == 10)
			CutsceneManager.Instance.PlayCutscene(41).Finished += JumpFinished;		
	}

	void JumpFinished(Cutscene cutscene)
	{
		AdventureScene.Instance.SaveGameNow(true);
	}

	/// <summary>
	/// Each call adds the two handlers once; EnableController removes the same pair, so the calls
	/// need to alternate.
	/// </summary>
	public void DisableController()
	{
		npcController.Reset();
		npcController.DisableController();
		npcController.AnimatorUpdated += OnAnimatorMoveEvent;
		npcController.ObjectUpdated += OnObjectUpdateEvent;
	}

	public void EnableController()
	{
		isMoving = false;
		npcController.Reset();
		npcController.EnableController();
		npcController.AnimatorUpdated -= OnAnimatorMoveEvent;
		npcController.ObjectUpdated -= OnObjectUpdateEvent;
	}

	public void BamSfx()
	{
		bamSfx.Play();

	}

	/// <summary>
	/// Each id is cleared only when the Animator's layer-0 state carries the matching tag. A jump
	/// runs 71 or 72, then 10000 on a "Skok" state, then 0 on "idle", which lands the character. Id
	/// 1 waits for "idle" and then re-enables the controller.
	/// </summary>
	void UpdateAnimation()
	{
		if(animator.GetCurrentAnimatorStateInfo(0).IsTag("ladderHorizontal") && currAnimationId == 73)
			currAnimationId = 0;

		if(animator.GetCurrentAnimatorStateInfo(0).IsTag("180") && currAnimationId == 74)
			currAnimationId = 0;

		if(animator.GetCurrentAnimatorStateInfo(0).IsTag("Skok"))
		{
			if(currAnimationId == 71 ||currAnimationId == 72)
				currAnimationId = 10000;
		}

		if(animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && currAnimationId == 10000)
		{
			currAnimationId = 0;
			ViolettOnLand();
		}

		if(animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && currAnimationId == 1)
		{
			currAnimationId = 0;
			EnableController();
		}

		// Sent every call so the Animator keeps seeing the request until one of the checks above
		// clears it.
		animator.SetInteger(customAnimationId, currAnimationId);		
	}

	/// <summary>
	/// currPosition is switched to the path's destination before walking, so CanMove during the
	/// walk compares clicks against where the character is heading.
	/// </summary>
	public void SetPath(int id)
	{
		targetPoint = id;

		DisableController();
		currAnimationId = 73;
		UpdateAnimation();
		
		currPosition = point[targetPoint].target;
		isMoving = true;
	}

	public void ChangeDirection()
	{
		isRotating = true;
		currAnimationId = 74;
		UpdateAnimation();
	}

	/// <summary>
	/// Example: if point[2].reversed is 3, targetPoint becomes 3 and currPosition becomes
	/// point[3].target.
	/// </summary>
	void OnRotationFinished()
	{
		targetPoint = point[targetPoint].reversed;
		currPosition = point[targetPoint].target;

		isRotating = false;
	}

	/// <summary>
	/// isMoving is cleared first so later animator events stop calling LadderMove; id 1 is sent so
	/// UpdateAnimation re-enables the controller when idle is reached.
	/// </summary>
	void OnPathFinished()
	{
		isMoving = false;

		currAnimationId = 1;
		UpdateAnimation();

		SetActiveWalkMesh(currPosition);
		EnableController();
	}

	/// <summary>
	/// Only point index 1 refreshes the walk mesh.
	/// </summary>
	void OnPointReached(int i)
	{
		if(i == 1)
			SetActiveWalkMesh(currPosition);
	}

	/// <summary>
	/// Example: position 3 with moves {2, 4} plays cutscene 24, then queues 8, 11 and 13.
	/// </summary>
	void SetActiveWalkMesh(int newPosition)
	{
		CutsceneManager.Instance.PlayCutscene(21 + newPosition);
		CutsceneManager.Instance.QueueCutscene(8);

		for(int i = 0; i < activeLayers[newPosition].moves.Length; i++)
			CutsceneManager.Instance.QueueCutscene(9 + activeLayers[newPosition].moves[i]);
	}

	public int Violett_Position
	{
		get
		{
			return currPosition;
		}
		set
		{
			currPosition = value;
		}
	}

	/// <summary>
	/// per is the x progress from start to end, and y is set on the straight line between their
	/// heights. Example: start.x 0, end.x 2 and x 1.5 give per 0.75, so y is three quarters of the
	/// way up. per uses the position before this frame's deltaPosition is added.
	/// </summary>
	public void LadderMove()
	{		
		UpdateRotation();

		Vector3 pos = transform.position + animator.deltaPosition;
		float per = (transform.position.x - point[targetPoint].start.position.x) / (point[targetPoint].end.position.x - point[targetPoint].start.position.x);

		pos.y = Mathf.Lerp(point[targetPoint].start.position.y,point[targetPoint].end.position.y, per); 

		transform.position = pos;

		// At per 1 or beyond the walk ends and this frame's rotation is not applied.
		if(per >= 1)
		{
			OnPathFinished();
			return;
		}

		// While turning, the Animator's root rotation drives facing; otherwise the character faces
		// the path end.
		if(isRotating)
			transform.rotation = animator.rootRotation;
		else
			transform.rotation = modelRotation;
	}

	public void FlyMove()
	{
		if(controllState == ControllerState.Skok || controllState == ControllerState.Zeskok)
		{
			Vector3 pos = transform.position + animator.deltaPosition;
			transform.position = pos;
		}

		if(controllState == ControllerState.Skok)
			transform.rotation = animator.rootRotation;
	}

	/// <summary>
	/// Takes the y and w components from a rotation that looks at the path end and keeps the x and
	/// z components of the current quaternion.
	/// </summary>
	void UpdateRotation()
	{
		lookRotation = Quaternion.LookRotation(point[targetPoint].end.position - transform.position, Vector3.up);
		modelRotation = lookRotation;
		modelRotation.x = transform.rotation.x;
		modelRotation.z = transform.rotation.z;
	}

	/// <summary>
	/// Colliders not in colliderList are always walkable. A collider of another position is
	/// refused. If idle, a cutscene is played for the matching pair of positions and ladder socket,
	/// or cutscene 1 when nothing is playing. If walking and not already turning, the walk is
	/// reversed. The current position's collider is refused only while walking. Example:
	/// currPosition 1, click on collider 2, ladderPosition 1 plays cutscene 45.
	/// </summary>
	public bool CanMove(Collider hitCollider)
	{
		int i = colliderList.IndexOf(hitCollider);

		if(i == -1)
			return true;

		if(i != currPosition)
		{
			if(!isMoving)
			{
				if(currPosition == 0 && i == 1 && ladderPosition == 0)
					CutsceneManager.Instance.PlayCutsceneChecked(43, true);

				if(currPosition == 1 && i == 0 && ladderPosition == 0)
					CutsceneManager.Instance.PlayCutsceneChecked(44, true);
				
				if(currPosition == 1 && i == 2 && ladderPosition == 1)
					CutsceneManager.Instance.PlayCutsceneChecked(45, true);
				
				if(currPosition == 2 && i == 1 && ladderPosition == 1)
					CutsceneManager.Instance.PlayCutsceneChecked(46, true);
				
				if(currPosition == 2 && i == 3 && ladderPosition == 2)
					CutsceneManager.Instance.PlayCutsceneChecked(47, true);
				
				if(currPosition == 3 && i == 2 && ladderPosition == 2)
					CutsceneManager.Instance.PlayCutsceneChecked(48, true);
				
				if(currPosition == 4 && i == 5 && ladderPosition == 5)
					CutsceneManager.Instance.PlayCutsceneChecked(49, true);
				
				if(currPosition == 5 && i == 4 && ladderPosition == 5)
					CutsceneManager.Instance.PlayCutsceneChecked(50, true);				

				if(currPosition == 7 && i == 8 && ladderPosition == 9)
					CutsceneManager.Instance.PlayCutsceneChecked(51, true);

				if(currPosition == 8 && i == 7 && ladderPosition == 9)
					CutsceneManager.Instance.PlayCutsceneChecked(52, true);
				
				if(currPosition == 8 && i == 9 && ladderPosition == 10)
					CutsceneManager.Instance.PlayCutsceneChecked(53, true);
				
				if(currPosition == 9 && i == 8 && ladderPosition == 10)
					CutsceneManager.Instance.PlayCutsceneChecked(54, true);			

				if(currPosition == 3 && i == 11 && ladderPosition == 12)
					CutsceneManager.Instance.PlayCutsceneChecked(55, true);
				
				if(currPosition == 11 && i == 3 && ladderPosition == 12)
					CutsceneManager.Instance.PlayCutsceneChecked(56, true);

				if(currPosition == 2 && i == 4 && ladderPosition == 3)
					CutsceneManager.Instance.PlayCutsceneChecked(59, true);

				if(currPosition == 4 && i == 2 && ladderPosition == 3)
					CutsceneManager.Instance.PlayCutsceneChecked(60, true);

				if(currPosition == 1 && i == 4 && ladderPosition == 4)
					CutsceneManager.Instance.PlayCutsceneChecked(57, true);
				
				if(currPosition == 4 && i == 1 && ladderPosition == 4)
					CutsceneManager.Instance.PlayCutsceneChecked(58, true);

				if(currPosition == 4 && i == 6 && ladderPosition == 6)
					CutsceneManager.Instance.PlayCutsceneChecked(61, true);

				if(currPosition == 6 && i == 4 && ladderPosition == 6)
					CutsceneManager.Instance.PlayCutsceneChecked(62, true);

				if(currPosition == 5 && i == 6 && ladderPosition == 11)
					CutsceneManager.Instance.PlayCutsceneChecked(63, true);

				if(currPosition == 6 && i == 5 && ladderPosition == 11)
					CutsceneManager.Instance.PlayCutsceneChecked(64, true);

				if(currPosition == 6 && i == 7 && ladderPosition == 8)
					CutsceneManager.Instance.PlayCutsceneChecked(65, true);

				if(currPosition == 7 && i == 6 && ladderPosition == 8)
					CutsceneManager.Instance.PlayCutsceneChecked(66, true);	



				if(!CutsceneManager.Instance.IsPlaying)
					CutsceneManager.Instance.PlayCutscene(1);
			}
			else if (!isRotating)
			{
				ChangeDirection();
			}

			return false;
		}

		if(isMoving)
			return false;

		return true;

	}

	public void CheckLadders()
	{
	}

	/// <summary>
	/// Registered only between DisableController and EnableController; walking takes priority over
	/// flying.
	/// </summary>
	private void OnAnimatorMoveEvent()
	{
		if(IsMoving)
			LadderMove();
		else if (IsFlying)
			FlyMove();
	}

	private void OnObjectUpdateEvent()
	{
		if(IsMoving)
			UpdateLadder();
		else if (IsFlying)
			UpdateRope();
	}
}
