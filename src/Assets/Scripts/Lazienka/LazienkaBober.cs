/*
 * Runs a swimming creature as a per-frame state machine in Update. It wanders between random
 * nodes. While the scene's zapalki list has entries, it first swims to nodes[5], then chases the
 * oldest entry, grabs it in its jaw and carries it to nodeRest. There it drops the item and
 * resumes swimming. MoveTo steers it at a fixed speed and keeps it at or below water_tafla.
 * WaterSplash fires once per surfacing, and the MoveToJaw coroutine draws the held object onto its
 * jaw slot. LazienkaScene adds entries to zapalki and this class removes them. SetCylce switches
 * modes from outside.
 */
using System.Collections;
using UnityEngine;

public class LazienkaBober : AdventureNPC
{
	public enum LazienkaBobrState
	{
		swiming,
		atack1,
		atack2,
		atackRaft,
		eating,
		hide,
		none
	}

	public ParticleSystem[] particles;

	public GameObject particleparent;

	public LazienkaBober.LazienkaBobrState state;

	public Transform[] nodes;

	public Transform nodeRest;

	/// <summary>
	/// Current waypoint the creature steers toward.
	/// </summary>
	private Transform dest;

	/// <summary>
	/// Previous waypoint. It is excluded from the next random pick and restored as the destination
	/// after an attack or meal.
	/// </summary>
	private Transform ldest;

	public LazienkaScene scene;

	public Transform parent;

	public Transform parent2;

	public Transform target;

	public Transform jaw_zapalka_slot;

	public Transform jaw_tratwa_slot;

	public Transform tratwa;

	public Transform water_tafla;

	private Vector3 speed;

	/// <summary>
	/// Frame counter. Multiplied by the current frame's deltaTime it roughly approximates seconds:
	/// at 60 fps, about 3000 frames pass 50. The hide, eating and none states zero it every frame,
	/// so the timeout never interrupts them.
	/// </summary>
	private int onex;

	/// <summary>
	/// Gates WaterSplash. It is cleared after a splash and set again once MoveTo runs with the
	/// creature at or below the surface.
	/// </summary>
	private bool waterion = true;

	private void Start()
	{
		this.onex = 0;
		// Needs at least two distinct entries in nodes, because the re-pick loops below only exit
		// when they draw a node different from the last one.
		this.dest = this.nodes[1];
		this.ldest = this.nodes[0];
		this.state = LazienkaBober.LazienkaBobrState.swiming;
	}

	public override void Update()
	{
		base.Update();
		this.onex++;
		// On timeout it picks a new node and forces swimming, which can abandon an atack1, atack2
		// or atackRaft in progress.
		if ((float)this.onex * Time.deltaTime > 50f)
		{
			this.onex = 0;
			this.ldest = this.dest;
			while (this.ldest == this.dest)
			{
				this.dest = this.nodes[Random.Range(0, this.nodes.Length)];
			}
			this.state = LazienkaBober.LazienkaBobrState.swiming;
		}
		switch (this.state)
		{
		case LazienkaBober.LazienkaBobrState.swiming:
			if (!base.gameObject.animation.isPlaying)
			{
				base.animation.CrossFade("Plywanie", 0.3f);
			}
			if (Vector3.Distance(base.transform.position, this.dest.position) < 0.03f)
			{
				this.onex = 0;
				this.ldest = this.dest;
				while (this.ldest == this.dest)
				{
					this.dest = this.nodes[Random.Range(0, this.nodes.Length)];
				}
			}
			else
			{
				this.MoveTo(this.dest);
				// The Invoke is queued again on every frame this branch runs while the list is
				// non-empty. Each pending call sets atack1 with nodes[5] as the destination.
				if (this.scene.zapalki.Count > 0)
				{
					base.Invoke("AtackInvoke", 0.5f);
				}
			}
			break;
		case LazienkaBober.LazienkaBobrState.atack1:
			if (!base.gameObject.animation.isPlaying)
			{
				base.animation.CrossFade("Plywanie", 0.3f);
			}
			// atack1 is a staging leg to nodes[5]. It chases only if items still remain on
			// arrival; otherwise it returns to the previous waypoint.
			if (Vector3.Distance(base.transform.position, this.dest.position) < 0.05f)
			{
				this.onex = 0;
				if (this.scene.zapalki.Count > 0)
				{
					this.state = LazienkaBober.LazienkaBobrState.atack2;
				}
				else
				{
					this.state = LazienkaBober.LazienkaBobrState.swiming;
					this.dest = this.ldest;
				}
			}
			else
			{
				this.MoveTo(this.dest);
			}
			break;
		case LazienkaBober.LazienkaBobrState.atack2:
			if (this.scene.zapalki.Count == 0)
			{
				this.state = LazienkaBober.LazienkaBobrState.swiming;
				this.dest = this.ldest;
			}
			else if (Vector3.Distance(base.transform.position, this.scene.zapalki[0].transform.position) < 0.15f)
			{
				this.WaterSplash();
				this.onex = 0;
				this.target = this.scene.zapalki[0].transform;
				// Reparenting before starting MoveToJaw lets LerpToParent ease the item's local
				// pose to the jaw slot's origin.
				this.target.parent = this.jaw_zapalka_slot.transform;
				base.StartCoroutine("MoveToJaw");
				base.gameObject.animation.CrossFade("LapanieZapalek", 0.3f);
				this.scene.zapalki.RemoveAt(0);
				base.GetComponent<SoundPlayer>().Play();
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
				this.state = LazienkaBober.LazienkaBobrState.eating;
			}
			else
			{
				this.MoveTo(this.scene.zapalki[0].transform);
			}
			break;
		case LazienkaBober.LazienkaBobrState.atackRaft:
			if (!base.gameObject.animation.isPlaying)
			{
				base.animation.CrossFade("Plywanie", 0.3f);
			}
			// target is set to tratwa by SetCylce(5).
			if (Vector3.Distance(base.transform.position, this.target.transform.position) < 0.15f)
			{
				this.WaterSplash();
				this.onex = 0;
				this.target.transform.parent = this.jaw_tratwa_slot.transform;
				base.StartCoroutine("MoveToJaw");
				base.gameObject.animation.CrossFade("LapanieZapalek", 0.3f);
				base.GetComponent<SoundPlayer>().Play();
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
				this.state = LazienkaBober.LazienkaBobrState.eating;
			}
			else
			{
				this.MoveTo(this.target);
			}
			break;
		case LazienkaBober.LazienkaBobrState.hide:
			this.onex = 0;
			if (Vector3.Distance(base.transform.position, this.nodes[5].position) > 0.1f)
			{
				this.MoveTo(this.nodes[5]);
			}
			break;
		case LazienkaBober.LazienkaBobrState.eating:
			this.onex = 0;
			// The carried object stays parented until the creature is within 0.2 of nodeRest. It
			// is then moved to the world origin, unparented and released from MoveToJaw.
			if (Vector3.Distance(base.transform.position, this.nodeRest.position) > 0.2f)
			{
				this.MoveTo(this.nodeRest);
			}
			else
			{
				this.target.transform.position = Vector3.zero;
				this.target.transform.parent = null;
				base.StopCoroutine("MoveToJaw");
				this.dest = this.ldest;
				this.state = LazienkaBober.LazienkaBobrState.swiming;
			}
			break;
		case LazienkaBober.LazienkaBobrState.none:
			this.onex = 0;
			break;
		}
	}

	/// <summary>
	/// Loops until stopped by name in the eating branch; nothing else ends it.
	/// </summary>
	private IEnumerator MoveToJaw()
	{
		while (true)
		{
			this.LerpToParent(this.target);
			yield return 0;
		}
	}

	/// <summary>
	/// Exponential approach: at deltaTime 0.02 each call closes 20% of the remaining local offset
	/// and rotation.
	/// </summary>
	private void LerpToParent(Transform z)
	{
		z.transform.localRotation = Quaternion.Lerp(z.transform.localRotation, Quaternion.identity, Time.deltaTime * 10f);
		z.transform.localPosition = Vector3.Lerp(z.transform.localPosition, Vector3.zero, Time.deltaTime * 10f);
	}

	private void WaterSplash()
	{
		if (!this.waterion)
		{
			return;
		}
		this.particleparent.transform.position = base.transform.position;
		// Emits 30 particles from each system in particles except the last entry, at the
		// creature's position.
		for (int i = 0; i < this.particles.Length - 1; i++)
		{
			this.particles[i].Emit(30);
		}
		this.waterion = false;
	}

	private void MoveTo(Transform d)
	{
		float num;
		// Above the surface the height is clamped to water_tafla and turning is five times faster.
		// The forward Translate is in local space, so the pitch from LookRotation can carry it
		// back down.
		if (base.transform.position.y > this.water_tafla.position.y)
		{
			base.transform.position = new Vector3(base.transform.position.x, this.water_tafla.position.y, base.transform.position.z);
			num = 5f;
		}
		else
		{
			num = 1f;
			this.waterion = true;
		}
		Quaternion to = Quaternion.LookRotation(d.transform.position - base.transform.position, Vector3.up);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, to, Time.deltaTime * num);
		base.transform.Translate(Vector3.forward * Time.deltaTime * 0.1f);
	}

	private void AtackInvoke()
	{
		this.state = LazienkaBober.LazienkaBobrState.atack1;
		this.dest = this.nodes[5];
	}

	/// <summary>
	/// The string is unused. Codes 0 and 3 park the creature under parent or parent2 with a zeroed
	/// local pose and state none. Code 1 frees it to swim, 2 sends it to hide and 5 attacks the
	/// raft. Other values change nothing.
	/// </summary>
	public void SetCylce(string Dumb, int cycle)
	{
		if (cycle == 1)
		{
			this.state = LazienkaBober.LazienkaBobrState.swiming;
			base.transform.parent = null;
		}
		if (cycle == 2)
		{
			this.state = LazienkaBober.LazienkaBobrState.hide;
			base.transform.parent = null;
		}
		if (cycle == 0)
		{
			this.state = LazienkaBober.LazienkaBobrState.none;
			base.transform.parent = this.parent;
			base.transform.localPosition = Vector3.zero;
			base.transform.localRotation = Quaternion.identity;
		}
		if (cycle == 3)
		{
			this.state = LazienkaBober.LazienkaBobrState.none;
			base.transform.parent = this.parent2;
			base.transform.localPosition = Vector3.zero;
			base.transform.localRotation = Quaternion.identity;
		}
		if (cycle == 5)
		{
			this.state = LazienkaBober.LazienkaBobrState.atackRaft;
			this.target = this.tratwa;
			base.transform.parent = null;
		}
	}
}
