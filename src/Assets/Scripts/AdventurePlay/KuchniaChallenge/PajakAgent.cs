/*
 * Moves one spider along a PajakPath using the animator's root motion. On East and West paths it
 * walks and turns toward each node; on North paths it slides straight down with identity rotation.
 * Reaching a node whose attack mask contains the spider's attackType raises onAttackStart, and
 * reaching the last node calls EndOfPath, which raises onDestinationReached. PlayDeath plays the
 * death animation; a spider that is not walking is also sent down deathPath by a CurvePathMover.
 * The animation id is pushed to the Animator every frame until the tagged state is reached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PajakAgent : MonoBehaviour
{
	public delegate void OnDestinationReached();
	public event OnDestinationReached onDestinationReached;

	public delegate void OnAttackStart(int spiderId);
	public event OnAttackStart onAttackStart;

	public GameObject shadow;
	private Animator animator;
	public PajakPath path;
	private int nodeId;
	private bool canMove;
	private int spiderId;

	public GasienicaNPC.AttackType attackType;

	public GameObject rendererAnimation;
	private int animationId;
	private int currAnimationId;
	public bool walkState;
	public PajakManager.EnterDir Dir;
	private float distance;
	private bool dead;

	private bool onDeathPath;
	public SoundPlayer upadekSfx;
	public SoundPlayer deadSfx;


	private float deathTime;
	public CurvePathMover pathMover;
	public CurvePaths deathPath;

	/// <summary>
	/// Resets per-run state, so the same agent can be redeployed after each death; shadowOff
	/// selects the non-walking slide mode.
	/// </summary>
	public void Deploy(PajakPath path, int id, PajakManager.EnterDir dir, bool shadowOff = false)
	{
		onDeathPath = false;
		animator = GetComponent<Animator>();
		Dir = dir;
		if (shadowOff)
		{
			shadow.SetActive(false);
			shadow.renderer.material.color = new Color(0, 0, 0, 1);
			walkState = false;
		}
		else
		{
			walkState = true;
		}

		animator = GetComponent<Animator>();
		spiderId = id;
		this.path = path;
		SetOnStartPosition();

		// Node 0 is the start position, so the first target is node 1.
		nodeId = 1;
		canMove = true;
		dead = false;
		animationId = Animator.StringToHash("AnimationId");
		// Ids 100 and 101 request the walk and slide entries; UpdateAnimation clears them once the
		// animator reaches the matching tagged state.
		if (dir == PajakManager.EnterDir.East) currAnimationId = 100;
		if (dir == PajakManager.EnterDir.West) currAnimationId = 100;
		if (dir == PajakManager.EnterDir.North) currAnimationId = 101;
	}

	private void SetOnStartPosition()
	{
		transform.position = path.nodes[0].transform.position;
		// Faces the spider from node 0 toward node 1 before moving.
		transform.rotation = Quaternion.LookRotation(path.nodes[1].transform.position - transform.position, Vector3.up);
	}

	private void Update()
	{
		if (dead && onDeathPath)
		{
			// deathTime grows at 2 per second, so the speed ramps from 0.02 to 0.025 over half a
			// second and then holds, because Lerp clamps t.
			deathTime += Time.deltaTime * 2;
			pathMover.MakeMove();
			pathMover.speedMult = Mathf.Lerp(0.02f, 0.025f, deathTime);
		}
		// Id 0 means there is no pending request; the parameter is written only while a request is
		// pending.
		if (currAnimationId != 0)
			UpdateAnimation();
	}

	public bool IsMoving
	{
		get { return canMove; }
	}

	private void OnAnimatorMove()
	{
		if (canMove)
		{
			Vector3 delta;
			if (walkState)
			{
				// Only the magnitude of the root motion is used, applied along the current facing,
				// while the rotation eases toward the node at a rate of 3.5 per second.
				transform.position += transform.forward * animator.deltaPosition.magnitude;
				delta = path.nodes[nodeId].transform.position - transform.position;
				Quaternion quat = Quaternion.LookRotation(delta, Vector3.up);
				transform.rotation = Quaternion.Lerp(transform.rotation, quat, Time.deltaTime * 3.5f);
			}
			else
			{
				// In slide mode, root motion is applied straight down the spider's local up axis
				// with rotation fixed to identity.
				transform.position += -transform.up * animator.deltaPosition.magnitude;
				delta = path.nodes[nodeId].transform.position - transform.position;
				transform.rotation = Quaternion.identity;
			}

			distance = (transform.position - path.nodes[nodeId].transform.position).magnitude;
			if (distance < 0.2f)
			{
				// Attack starts when the node's mask contains the chosen attack bit; later
				// matching nodes raise the event again, which PajakManager ignores after
				// unsubscribing.
				if ((path.nodes[nodeId].attackType & attackType) == attackType)
					if (onAttackStart != null)
						onAttackStart(spiderId);
				// A node counts as reached within 0.2 units; after the last node, movement stops
				// and EndOfPath fires.
				nodeId++;
				if (nodeId == path.nodes.Count)
				{
					EndOfPath();
					return;
				}
			}
		}
		if (dead && !walkState && !onDeathPath)
		{
			transform.position += -transform.up * animator.deltaPosition.magnitude;
			transform.rotation = Quaternion.identity;
		}
	}

	public float RemainingDistance()
	{
		// Length still ahead from the current target node to the last node, plus the distance to
		// that target as measured at the last root-motion step.
		return path.GetPathLength(nodeId, path.nodes.Count - 1) + distance;
	}

	public void EndOfPath()
	{
		canMove = false;
		if (onDestinationReached != null)
			onDestinationReached();
	}

	public void UpdateAnimation()
	{
		// Each check clears its request only once the animator is in the state with the
		// corresponding tag, so the transition is requested until it actually happens.
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("walk") && currAnimationId == 100)
		{
			currAnimationId = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("walkDeath") && currAnimationId == 102)
		{
			currAnimationId = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("zjazd") && currAnimationId == 101)
		{
			currAnimationId = 0;
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsTag("zjazdDeath") && currAnimationId == 103)
		{
			currAnimationId = 0;
		}
		animator.SetInteger(animationId, currAnimationId);
	}

	public void PlayDeath()
	{
		// A walking spider plays its death in place: dead becomes true after 1.33 seconds, and the
		// fall and death sounds are timed at 0.85 and 0.1 seconds.
		if (walkState)
		{
			currAnimationId = 102;
			StartCoroutine("Dead", 1.33f);
			shadow.animation.Play();
			Invoke("UpadekSound", 0.85f);
			Invoke("DeadSound", 0.1f);
		}
		else
		{
			// A sliding spider is marked dead at once and sent down deathPath.
			currAnimationId = 103;
			dead = true;
			SetOnPath();
			Invoke("DeadSound", 0.1f);
		}
	}

	void DeadSound()
	{
		deadSfx.Play();
	}

	void UpadekSound()
	{
		upadekSfx.Play();
	}

	private IEnumerator Dead(float time)
	{
		yield return new WaitForSeconds(time);
		dead = true;
	}

	private void SetOnPath()
	{
		deathTime = 0f;
		onDeathPath = true;
		// The death curve starts at the current position; speedMult starts at 0 and is raised in
		// Update.
		deathPath.waypoints[0].transform.position = transform.position;
		pathMover.curvePaths.Add(deathPath);
		pathMover.speedMult = 0f;
	}
}
