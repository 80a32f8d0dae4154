/*
 * Runs a puzzle of rotating rings, each with a State from 0 to 6. A swipe on one of the cylinder
 * colliders picks a ring and a direction and plays cutscenes; StartRotating then turns that ring
 * one step and every other ring by the swiped ring's moveCount entry, so rings move in linked
 * groups. When all rings stop, a swipe that arrived during the motion is replayed, or, if each
 * State equals goodPattern, the finish cutscene plays. Power comes from game variable 3410, and
 * ring states are saved and loaded in order through Write and Read.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StalagnatCylinder : AdventureItem
{
	public Ring[] ring;
	public StalagnatScene scene;
	public List<BroadcastCollider> cylinder;

	private bool isOn = false;

	private int targetId = 0;
	private int nextId = -1;

	private int direction = 0;
	private int nextDir = -1;

	public int[] goodPattern;
	private bool swiped = false;

	public bool IsActive 
	{ 
		get 
		{ 
			return  isOn; 
		} 
	}

	[System.Serializable]
	public class Ring
	{
		public int _id;
		public int State;
		public int startState;
		public GameObject gameObj;
		private GameObject renderer;
		private OnAnimationEvent animationEvent;
		public int[] moveCount;
		public StalagnatCylinder main;
		private AnimationState animState;
		public Material[] matArray_0;
		public Material[] matArray_1;
		public string[] soundSfx;

		public void Initialize()
		{
			animationEvent = gameObj.GetComponent<OnAnimationEvent>();
			renderer = gameObj.transform.GetChild(0).gameObject;
			animState = renderer.animation["power_change"];

			// Each State step is 51.43 degrees about z, so the seven states 0 to 6 span a full
			// turn (7 × 51.43 ≈ 360).
			float rotation = State * 51.43f;
			gameObj.transform.localRotation = Quaternion.Euler(0, 0, rotation);
		}

		private bool isRotating = false;
		public bool IsRotating { get { return isRotating; } }
		Quaternion targetRotation;
		Quaternion startRotation;

		public void SetActive(bool active)
		{
			if (!active) 
			{
				renderer.renderer.materials = matArray_0;
				// The render queue offset depends on _id: ring 0 gets -4, ring 2 gets -6.
				renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4  - _id);
				renderer.SampleAnimation(animState.clip, 0);
			} 
			else 
			{
				renderer.renderer.materials = matArray_0;
				// Sampling power_change at its last frame shows the powered look at once, without
				// playing the clip.
				renderer.SampleAnimation(animState.clip, animState.length);
				renderer.renderer.materials = matArray_1;
				renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4  - _id);
				
				// The glow shows whether this ring already sits at its goodPattern state.
				if (State == main.goodPattern[_id]) 
				{
					PlayGlow(true);
				} 
				else 
				{
					PlayGlow(false);
				}
			}
		}

		public void ChangePower(bool on)
		{
			// Plays the power_change clip; the powered materials and glow follow later through
			// InvokeGlow.
			renderer.animation.Play(animState.name);
		}

		public void InvokeGlow()
		{
			renderer.renderer.materials = matArray_1;
			renderer.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(-4  - _id);
			if (State == main.goodPattern[_id]) 
			{
				PlayGlow(true);
			} 
			else 
			{
				PlayGlow(false);
			}
		}
		
		/// <summary>
		/// Subscribed to the animation event only for one rotation, it snaps the ring to
		/// targetRotation, clears the child's animated rotation and asks the cylinder to continue;
		/// glow is raised only when no swipe is queued.
		/// </summary>
		public void RotatingFinished (int id)
		{
			gameObj.transform.localRotation = targetRotation;
			renderer.transform.localRotation = Quaternion.identity;
			isRotating = false;
			gameObj.animation.Stop();
			animationEvent.onAnimationEvent -= RotatingFinished;
			main.CheckQueury();

			if (!main.IsQuery && State == main.goodPattern[_id])
			{
				PlayGlow(true);
			}
		}
		
		/// <summary>
		/// dir 2 adds count and plays lewo_&lt;count&gt;, dir 1 subtracts and plays
		/// prawo_&lt;count&gt;. count must be 1 or more, within soundSfx, and at most 7 so one wrap
		/// lands in 0 to 6. E.g. State 5, dir 2, count 3 gives 8, wrapped to 1 (51.43 degrees);
		/// State 1, dir 1, count 2 gives -1, wrapped to 6 (308.58 degrees).
		/// </summary>
		public void StartRotating(int dir, int count)
		{
			PlayGlow(false);
			animationEvent.onAnimationEvent += RotatingFinished;
			isRotating = true;

			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, soundSfx[count - 1]);
			if (dir == 2)
			{
				State += count;

				if (State > 6)
				{
					State = State - 7;
				}
				gameObj.animation.Play("lewo_" + count);
			}

			if (dir == 1)
			{
				State -= count;
				
				if (State < 0)
				{
					State = 7 + State;
				}
				
				gameObj.animation.Play("prawo_" + count);
			}

			float rotation = (State) * 51.43f;
			targetRotation = Quaternion.Euler(0, 0, rotation);
		}
		
		public void PlayGlow(bool up)
		{
			if (up)
			{
				// Crossfades the two glow clips over 0.5 s by moving their weights toward 1 and 0.
				renderer.animation.Blend("glow_up", 1f, 0.5f);
				renderer.animation.Blend("glow_down", 0f, 0.5f);
			}
			else
			{
				renderer.animation.Blend("glow_up", 0f, 0.5f);
				renderer.animation.Blend("glow_down", 1f, 0.5f);
			}
		}

		/// <summary>
		/// time is the reset progress in seconds; Quaternion.Lerp clamps it, so values past 1 hold
		/// targetRotation.
		/// </summary>
		public void UpdateRotation(float time)
		{
			gameObj.transform.localRotation = Quaternion.Lerp(startRotation, targetRotation, time);
		}

		/// <summary>
		/// Folds the child's animated z rotation into the parent so the visible angle is kept, then
		/// sets up a lerp from there back to the startState angle, which the cylinder's Update
		/// drives.
		/// </summary>
		public void Reset()
		{
			float current = gameObj.transform.localRotation.eulerAngles.z;
			float local = renderer.transform.localRotation.eulerAngles.z;
			float rotation = current + local;
			gameObj.transform.localRotation = Quaternion.Euler(0, 0, rotation);
			renderer.transform.localRotation = Quaternion.identity;
			gameObj.animation.Stop();
			State = startState;
			startRotation = gameObj.transform.localRotation;
			rotation = startState * 51.43f;
			targetRotation = Quaternion.Euler(0, 0, rotation);
		}

		/// <summary>
		/// Ends a reset; the rotation is already at targetRotation once UpdateRotation passed 1.
		/// </summary>
		public void ResetEnded()
		{
			isRotating = false;
			if (State == main.goodPattern[_id])
			{
				PlayGlow(true);
			}
			else
			{
				PlayGlow(false);
			}
		}
	}

	public override int OnBeforeEnter(bool play)
	{
		Initialize();
		
		return -1;
	}

	private void Initialize()
	{
		// With variable 3410 at 10 or 6 the rings start powered; only at 10 is the input hint
		// allowed.
		int cylinderState = AdventureManager.Instance.GetVariable(3410);
		if (cylinderState == 10 || cylinderState == 6)
		{
			isOn = true;
			if (cylinderState == 6)
			{
				scene.CylinderAllowHint("", 0);
			}
			else
			{
				scene.CylinderAllowHint("", 1);
			}
		}
		else
		{
			isOn = false;
			scene.CylinderAllowHint("", 0);
		}
		
		
		// Each ring is initialized before SetActive, which uses the renderer and animation state
		// found there.
		for (int i = 0; i < ring.Length; i++)
		{
			ring[i].Initialize();
			ring[i].SetActive(isOn);
		}
	}

	private bool isReseting = false;
	private float lerpTime;

	public override void Update()
	{
		if (isReseting)
		{
			// lerpTime counts seconds, so a reset takes just over one second; ResetEnded runs
			// once, on the first frame past 1.
			lerpTime += Time.deltaTime;

			for (int i = 0; i < ring.Length; i++)
			{
				ring[i].UpdateRotation(lerpTime);
			}

			if (lerpTime > 1)
			{
				for (int i = 0; i < ring.Length; i++)
				{
					ring[i].ResetEnded();
				}
				isReseting = false;
			}
		}

		base.Update();
	}

	public void SetPower(string s, int state)
	{
		// Only state 1 acts; this method never turns power off.
		if (state == 1)
		{
			isOn = true;
			// Invoke finds InvokeGlow by name, so renaming it breaks the delayed glow; materials
			// switch one second after power_change starts.
			Invoke("InvokeGlow", 1f);
			for (int i = 0; i < ring.Length; i++)
			{
				ring[i].ChangePower(true);
			}
		}
	}

	public void InvokeGlow()
	{
		for (int i = 0; i < ring.Length; i++)
		{
			ring[i].InvokeGlow();
		}
	}

	public bool IsQuery 
	{ 
		get 
		{
			// A pending swipe is held in nextId and nextDir; -1 means none.
			return (nextId != -1);
		} 
	}

	public override void OnTouchUp(BroadcastCollider broadcastCollider)
	{
		// A touch never rotates; it only plays cutscenes, and is ignored while variable 30388 is 0
		// or while swiped is set.
		if (!AdventureScene.Instance.CanPlayCutscene)
		{
			return;
		}

		if (AdventureManager.Instance.GetVariable(30388) == 0)
		{
			return;
		}

		if (swiped)
		{
			return;
		}
		
		if (AdventureManager.Instance.GetVariable(3410) == 6)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(25, true);
		}
		else if (AdventureManager.Instance.GetVariable(3410) == 10)
		{
			if (AdventureManager.Instance.GetVariable(30389) == 0)
			{
				CutsceneManager.Instance.PlayCutscene(23);
			}
		}
		else
		{
			CutsceneManager.Instance.PlayCutsceneChecked(25, true);
		}
	}

	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		if (!AdventureScene.Instance.CanPlayCutscene)
		{
			return;
		}

		if (AdventureManager.Instance.GetVariable(3410) == 6)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(25, true);
		}
		else if (AdventureManager.Instance.GetVariable(30388) == 1)
		{
			// The direction is the game variable named by successVariable; the collider must be in
			// cylinder, at the same index as its ring in ring.
			int dir = AdventureManager.Instance.GetVariable(successVariable);
			int id = cylinder.IndexOf(broadcastCollider);
			SetRotation(id, dir);
		}


	}

	private void SetRotation(int id, int dir)
	{
		// Only one swipe is held while rings turn; a later swipe overwrites the earlier one.
		if (!IsRotating)
		{
			direction = dir;
			PlayRotationCutscene(id);
		}
		else
		{
			nextDir = dir;
			nextId = id;
		}
	}

	public void CheckQueury()
	{
		// Each ring calls this as it finishes, but it acts only after the last one stops, so
		// linked rings finish before the queue or the finish check runs.
		if (!IsRotating)
		{
			if (IsQuery)
			{
				direction = nextDir;
				PlayRotationCutscene(nextId);
			}
			else if (CheckFinish())
			{
				PlayFinishCutscene();
			}
		}
	}

	private bool CheckFinish()
	{
		for (int i = 0; i < ring.Length; i++)
		{
			// goodPattern needs at least as many entries as ring.
			if (ring[i].State != goodPattern[i])
			{
				return false;
			}
		}
		return true;
	}

	private bool IsRotating
	{
		get
		{
			for (int i = 0; i < ring.Length; i++)
			{
				if (ring[i].IsRotating)
				{
					return true;
				}
			}
			return false;
		}
	}

	private void PlayRotationCutscene(int cylinderId)
	{
		if (AdventureManager.Instance.GetVariable(3410) == 10)
		{
			// The swiped ring becomes the target and the queue is emptied, so IsQuery is false
			// again.
			targetId = cylinderId;
			nextId = -1;
			nextDir = -1;

			if (AdventureManager.Instance.GetVariable(30389) == 1)
			{
				CutsceneManager.Instance.PlayCutscene(22);
			}
			else
			{
				// With variable 30389 at 0, cutscene 23 plays first and 22 is queued; swiped
				// blocks OnTouchUp until StartRotation clears it.
				swiped = true;
				CutsceneManager.Instance.PlayCutscene(23);
				CutsceneManager.Instance.QueueCutscene(22);
			}
		}
		else
		{
			CutsceneManager.Instance.PlayCutsceneChecked(25, true);
		}
	}

	public void StartRotating(string s, int p)
	{
		StartCoroutine("StartRotation");
	}

	private IEnumerator StartRotation()
	{
		swiped = false;
		
		// The swiped ring always turns one step; the others follow after 0.8 s, by the counts in
		// its moveCount, which needs an entry per ring. E.g. ring 1 with moveCount {3,0,0,1} turns
		// ring 0 by three steps and ring 3 by one.
		ring[targetId].StartRotating(direction, 1);

		yield return new WaitForSeconds(0.8f);

		for(int i = 0; i < ring.Length; i++)
		{
			if (i == targetId) continue;

			int moveCount = ring[targetId].moveCount[i];
			if (moveCount > 0)
			{
				ring[i].StartRotating(direction, moveCount);
			}

			// The 0.15 s wait happens for every other ring, even those with a count of 0.
			yield return new WaitForSeconds(0.15f);
		}
	}

	private void PlayFinishCutscene()
	{
		CutsceneManager.Instance.PlayCutscene(26);
	}

	public void Reset(string s, int p)
	{
		for (int i = 0; i < ring.Length; i++)
		{
			ring[i].Reset();
		}
		lerpTime = 0;
		isReseting = true;
	}

	public override void Read(GameBinaryReader reader)
	{
		// One Int32 per ring is read after the base data, in ring order, matching what Write
		// stored.
		base.Read(reader);

		for (var i = 0; i < ring.Length; i++)
		{
			ring[i].State = reader.ReadInt32();
		}
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);

		for (var i = 0; i < ring.Length; i++)
		{
			writer.Write(ring[i].State);
		}
	}
}
