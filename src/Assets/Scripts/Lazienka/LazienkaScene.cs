/*
 * Controls the bathroom scene. Start makes the zapalki list and queues cutscene 40 if inventory
 * item 1012 is absent. Update spawns an item from zapalkaPrefab into each klamerka's ItemTransform
 * whenever that klamerka sits at its addint clip, idle and empty. It drops the item into the water
 * when a timing condition holds: for kot, the dog idle clip's time; for mysz, kot's clip state.
 * Dropped items get a LazienkaWaterScript and are appended to zapalki, which LazienkaBober chases.
 * cameraLock is set by a klamerka pull, and the next tap or item event returns the camera to the
 * hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LazienkaScene : AdventureScene
{
	public GameObject zapalkaPrefab;

	public List<GameObject> zapalki;

	public GameObject piesSystem;

	public LazienkaKlamerka kot;

	public LazienkaKlamerka mysz;

	public Transform scene;

	public GameObject water;

	public bool cameraLock;

	public override void Start()
	{
		base.Start();
		this.zapalki = new List<GameObject>();
		this.IfPrzendzaVanished();
		base.ItemClicked += new AdventureScene.ItemClikedEventHandler(this.ItemInput);
		base.ItemUsed += new AdventureScene.ItemUsedEventHandler(this.ItemDrop);
		// Delays InstantProceed by 0.1 s rather than calling it during Start.
		base.Invoke("itemsy", 0.1f);
	}

	private void itemsy()
	{
		this.gameUI.InstantProceed();
	}

	private void IfPrzendzaVanished()
	{
		AdventureManager.InventoryItemData inventoryItemData;
		if (!AdventureManager.Instance.inventoryItems.TryGetValue(1012, out inventoryItemData))
		{
			CutsceneManager.Instance.QueueCutscene(40);
		}
	}

	public override void Update()
	{
		base.Update();
		// Requiring Item to be null keeps each klamerka to one spawned item at a time.
		if (this.kot.intClip == this.kot.addint && !this.kot.klamerkaSystem.animation.isPlaying && this.kot.Item == null)
		{
			this.kot.animation.Play("Klamerka_kot_idle");
			GameObject gameObject = UnityEngine.Object.Instantiate(this.zapalkaPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			gameObject.transform.parent = this.kot.ItemTransform;
			this.kot.Item = gameObject;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
		}
		// Resets the dog idle time once it passes the clip length, so the windows checked below
		// keep recurring.
		if (this.piesSystem.animation["Sznurek_pies_idle"].time > this.piesSystem.animation["Sznurek_pies_idle"].length)
		{
			this.piesSystem.animation["Sznurek_pies_idle"].time = 0f;
		}
		// Kot drops at clip index 5 or 7 while the dog idle time is in 10–12, 15–16 or 28–29 s.
		// The tail animation restarts on every frame inside the window, but the sound plays only
		// when that animation is not already running.
		if ((this.kot.intClip == 5 || this.kot.intClip == 7) && !this.kot.klamerkaSystem.animation.isPlaying && ((this.piesSystem.animation["Sznurek_pies_idle"].time > 10f && this.piesSystem.animation["Sznurek_pies_idle"].time < 12f) || (this.piesSystem.animation["Sznurek_pies_idle"].time > 15f && this.piesSystem.animation["Sznurek_pies_idle"].time < 16f) || (this.piesSystem.animation["Sznurek_pies_idle"].time > 28f && this.piesSystem.animation["Sznurek_pies_idle"].time < 29f)))
		{
			if (!this.kot.klamerka.animation.isPlaying)
			{
				this.kot.GetComponent<SoundPlayer>().Play();
			}
			this.kot.klamerka.animation.Play("Klamerka_kot_prostuje_ogon");
			if (this.kot.Item != null)
			{
				// Moves the item into the scene root, enables its collider and hands it to the
				// water script before it becomes a target.
				this.kot.Item.transform.parent = this.scene;
				LazienkaWaterScript lazienkaWaterScript = this.kot.Item.AddComponent<LazienkaWaterScript>();
				this.kot.Item.collider.enabled = true;
				lazienkaWaterScript.cialo = this.kot.Item;
				lazienkaWaterScript.woda = this.water;
				this.zapalki.Add(this.kot.Item);
				this.kot.Item = null;
			}
		}
		if (this.mysz.intClip == this.mysz.addint && !this.mysz.klamerkaSystem.animation.isPlaying && this.mysz.Item == null)
		{
			this.mysz.klamerka.animation.Play("Klamerka_mysz_idle");
			GameObject gameObject2 = UnityEngine.Object.Instantiate(this.zapalkaPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			gameObject2.transform.parent = this.mysz.ItemTransform;
			this.mysz.Item = gameObject2;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localRotation = Quaternion.identity;
		}
		// Mysz drops at clip 1 or 5 while kot is at 4 or 8 and both systems are idle. scared stops
		// a repeat until the next Pull clears it.
		if (!this.mysz.scared && (this.mysz.intClip == 1 || this.mysz.intClip == 5) && (this.kot.intClip == 4 || this.kot.intClip == 8) && !this.kot.klamerkaSystem.animation.isPlaying && !this.mysz.klamerkaSystem.animation.isPlaying)
		{
			this.mysz.klamerka.animation.Play("Klamerka_mysz_prostuje_ogon");
			this.mysz.GetComponent<SoundPlayer>().Play();
			if (this.mysz.Item != null)
			{
				this.mysz.Item.transform.parent = this.scene;
				LazienkaWaterScript lazienkaWaterScript2 = this.mysz.Item.AddComponent<LazienkaWaterScript>();
				this.mysz.Item.collider.enabled = true;
				lazienkaWaterScript2.cialo = this.mysz.Item;
				lazienkaWaterScript2.woda = this.water;
				this.zapalki.Add(this.mysz.Item);
				this.mysz.Item = null;
			}
			this.mysz.scared = true;
		}
	}

	public void ItemInput(BaseAdventureItem item)
	{
		AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
		this.cameraLock = false;
	}

	public void ItemDrop(BroadcastCollider item)
	{
		AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
		this.cameraLock = false;
	}

	/// <summary>
	/// Only Down input is handled. With cameraLock set, a tap recentres the camera instead of being
	/// passed on. Other phases are not forwarded.
	/// </summary>
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Down)
		{
			if (this.cameraLock)
			{
				AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
				this.cameraLock = false;
			}
			else
			{
				base.OnSurfaceInput(inputPhase, broadcastCollider);
			}
		}
	}

	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.Down)
		{
			if (this.cameraLock)
			{
				AdventureScene.Instance.adventureCamera.followTarget = AdventureScene.Instance.CurrentHero.transform;
				this.cameraLock = false;
			}
			else
			{
				base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
			}
		}
	}
}
