/*
 * Tracks which object the Violett character is attached to (grasshopper boat, small boat,
 * elevator, jump bridges or walkmesh) and switches between them. Each AttachTo method first
 * detaches the current attachment, then sets the NPCController flags, records the new state,
 * forbids saving (only AttachToWalkmesh allows it) and hands the AdventureNPC to the new object.
 * While attached, the controller's animator and object update events are forwarded to that object.
 * Callbacks from the objects chain the ride: for example, elevator down leads to the small-boat
 * bridge jump, and finishing a boat or jump leads back to the walkmesh. Read restores a state and
 * an initialAttachment that OnBeforeEnter applies.
 */
using UnityEngine;

public class WyspaController : MonoBehaviour
{
	public Boat GetGrasshopperBoat()
	{
		return this.grasshopperBoat;
	}

	/// <summary>
	/// Starting state is aboard the grasshopper boat unless Read replaces initialAttachment.
	/// </summary>
	public void Start()
	{
		this.controllState = ControllerState.Boat;
		this.initialAttachment = this.grasshopperBoat;
	}

	/// <summary>
	/// Components and the animator hash are cached here, so every attach method depends on this
	/// running first.
	/// </summary>
	public void OnBeforeEnter()
	{
		this.controller = base.GetComponent<NPCController>();
		this.animator = base.GetComponent<Animator>();
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		// Unless the character starts on the walkmesh, the controller is put into Deffered state
		// so it does not drive movement itself.
		if (this.controllState != ControllerState.Walkmesh)
		{
			this.controller.state = NPCController.State.Deffered;
		}
		this.animator.SetInteger(this.customAnimationId, 87);
		this.grasshopperBoat.OnBeforeEnter();
		this.smallBoat.OnBeforeEnter();
		this.elevator.OnBeforeEnter();
		if (this.initialAttachment != null)
		{
			this.AttachViolett(this.initialAttachment);
		}
		this.AddEvents();
	}

	/// <summary>
	/// Anything that matches none of the known objects is ignored.
	/// </summary>
	protected void AttachViolett(AttachedToObject obj)
	{
		if (obj == this.grasshopperBoat)
		{
			this.AttachToGrasshopperBoat();
		}
		else if (obj == this.smallBoat)
		{
			this.AttachToSmallBoat();
		}
		else if (obj == this.elevator)
		{
			this.AttachToElevator();
		}
		else if (obj == this.smallboatJumpBridge)
		{
			this.AttachToSmallboatJumpBridge();
		}
		else if (obj == this.grasshopperBoatJumpBridge)
		{
			this.AttachToGrasshopperBoatJumpBridge(false);
		}
	}

	public void Test()
	{
		this.controllState = ControllerState.Boat;
		this.ViolettAttachedTo = this.grasshopperBoat;
	}

	/// <summary>
	/// With _updateNormals true the Normal channel is kept when leaving the walkmesh and the
	/// controller keeps updating normals and properties; GoIntoGrasshopperBoat2 uses this for the
	/// jump from land. Both jump-bridge attach methods record the SmallboatJumpBridge state.
	/// </summary>
	public void AttachToGrasshopperBoatJumpBridge(bool _updateNormals = false)
	{
		ChannelType channelType;
		if (_updateNormals)
		{
			channelType = ChannelType.Normal;
		}
		else
		{
			channelType = ChannelType.None;
		}
		this.DettachCurrentState(channelType);
		if (!_updateNormals)
		{
			this.controller.UpdateNormal = false;
			this.controller.ShouldUpdateProperties = false;
		}
		else
		{
			this.controller.UpdateNormal = true;
			this.controller.ShouldUpdateProperties = true;
		}
		this.controllState = ControllerState.SmallboatJumpBridge;
		this.ViolettAttachedTo = this.grasshopperBoatJumpBridge;
		this.Scene.AllowSaveGame = false;
		this.grasshopperBoatJumpBridge.AttachViolett(base.GetComponent<AdventureNPC>());
	}

	/// <summary>
	/// The rotation is cached, then the character is turned so its up axis matches world up while
	/// keeping its heading, because FromToRotation is applied on top of the current rotation.
	/// </summary>
	public void AttachToGrasshopperBoat()
	{
		this.DettachCurrentState(ChannelType.None);
		this.controller.UpdateNormal = false;
		this.controller.ShouldUpdateProperties = true;
		this.controllState = ControllerState.Boat;
		this.ViolettAttachedTo = this.grasshopperBoat;
		this.Scene.AllowSaveGame = false;
		this.grasshopperBoat.AttachViolett(base.GetComponent<AdventureNPC>());
		AdventureManager.Instance.SetVariable("ViolettStan", 5);
		NPCController component = base.GetComponent<NPCController>();
		component.RotationCache = base.transform.rotation;
		base.transform.rotation = Quaternion.FromToRotation(base.transform.up, Vector3.up) * base.transform.rotation;
	}

	public void AttachToElevator()
	{
		this.DettachCurrentState(ChannelType.None);
		this.controller.UpdateNormal = true;
		this.controller.ShouldUpdateProperties = false;
		this.controllState = ControllerState.Elevator;
		this.ViolettAttachedTo = this.elevator;
		this.Scene.AllowSaveGame = false;
		this.elevator.AttachViolett(base.GetComponent<AdventureNPC>());
		this.animator.SetInteger(this.customAnimationId, 1);
		NPCController component = base.GetComponent<NPCController>();
		component.RotationCache = base.transform.rotation;
		base.transform.rotation = Quaternion.FromToRotation(base.transform.up, Vector3.up) * base.transform.rotation;
	}

	public void AttachToSmallboatJumpBridge()
	{
		this.DettachCurrentState(ChannelType.None);
		this.controller.UpdateNormal = true;
		this.controllState = ControllerState.SmallboatJumpBridge;
		this.ViolettAttachedTo = this.smallboatJumpBridge;
		this.Scene.AllowSaveGame = false;
		this.smallboatJumpBridge.AttachViolett(base.GetComponent<AdventureNPC>());
	}

	/// <summary>
	/// Shrinks the character to 0.034 on every axis on both the transform and the NPC Scale;
	/// controller and transform belong to this same object.
	/// </summary>
	public void AttachToSmallBoat()
	{
		this.DettachCurrentState(ChannelType.None);
		this.controller.UpdateNormal = true;
		this.controllState = ControllerState.Boat;
		this.ViolettAttachedTo = this.smallBoat;
		this.Scene.AllowSaveGame = false;
		AdventureNPC component = base.GetComponent<AdventureNPC>();
		this.smallBoat.AttachViolett(component);
		float num = 0.034f;
		this.controller.transform.localScale = new Vector3(num, num, num);
		this.controller.GetComponent<AdventureNPC>().Scale = num;
		base.transform.localScale = new Vector3(num, num, num);
		AdventureManager.Instance.SetVariable("ViolettStan", 1);
	}

	/// <summary>
	/// Same as AttachToSmallBoat except that normal updating is turned off.
	/// </summary>
	public void AttachToSmallBoat2()
	{
		this.DettachCurrentState(ChannelType.None);
		this.controller.UpdateNormal = false;
		this.controllState = ControllerState.Boat;
		this.ViolettAttachedTo = this.smallBoat;
		this.Scene.AllowSaveGame = false;
		AdventureNPC component = base.GetComponent<AdventureNPC>();
		this.smallBoat.AttachViolett(component);
		float num = 0.034f;
		this.controller.transform.localScale = new Vector3(num, num, num);
		this.controller.GetComponent<AdventureNPC>().Scale = num;
		base.transform.localScale = new Vector3(num, num, num);
		AdventureManager.Instance.SetVariable("ViolettStan", 1);
	}

	/// <summary>
	/// The controller flags are set before detaching here, unlike the other attach methods.
	/// </summary>
	public void AttachToForceJumpBridge()
	{
		this.controller.UpdateNormal = true;
		this.controller.ShouldUpdateProperties = true;
		this.DettachCurrentState(ChannelType.None);
		this.controllState = ControllerState.ForceJump;
		this.ViolettAttachedTo = this.forceJumpBridge;
		this.Scene.AllowSaveGame = false;
		this.forceJumpBridge.AttachViolett(base.GetComponent<AdventureNPC>());
	}

	/// <summary>
	/// The cast holds because AttachToSmallBoat has just set the attachment to smallBoat, a Boat.
	/// </summary>
	public void SitDownSmallBoat()
	{
		this.AttachToSmallBoat();
		((Boat)this.ViolettAttachedTo).SitDown();
	}

	public void SitDownSmallBoat2()
	{
		this.AttachToSmallBoat2();
		((Boat)this.ViolettAttachedTo).SitDown();
	}

	public void GoIntoSmallBoat()
	{
		this.AttachToSmallBoat();
		this.ViolettAttachedTo.StartInSequence();
	}

	public void GoOutSmallBoat()
	{
		this.ViolettAttachedTo.StartOutSequence();
	}

	public void GoIntoGrasshopperBoat()
	{
		this.grasshopperBoat.GetComponent<GrasshopperBoatAnimations>().StopIdleTimer();
		this.AttachToGrasshopperBoat();
		this.ViolettAttachedTo.StartInSequence();
	}

	public void GoOutGrasshopperBoat()
	{
		this.ViolettAttachedTo.StartOutSequence();
	}

	public void GoIntoGrasshopperBoat2()
	{
		this.AttachToGrasshopperBoatJumpBridge(true);
		this.grasshopperBoatJumpBridge.JumpToBoat();
	}

	public void GoOutGrasshopperBoat2()
	{
		this.AttachToGrasshopperBoatJumpBridge(false);
		this.grasshopperBoatJumpBridge.JumpFromBoat();
	}

	/// <summary>
	/// 0 jumps in direction AB along JumpLeft and any other value jumps BA along JumpRight; the
	/// path must be set before the sequence starts.
	/// </summary>
	public void ForceJump(int intParam)
	{
		if (intParam == 0)
		{
			this.forceJumpBridge.SetJumpDirection(ForceJumpDirection.DIRECTION_AB);
			base.GetComponent<CurvePathMover>().curvePath = this.JumpLeft;
		}
		else
		{
			this.forceJumpBridge.SetJumpDirection(ForceJumpDirection.DIRECTION_BA);
			base.GetComponent<CurvePathMover>().curvePath = this.JumpRight;
		}
		this.AttachToForceJumpBridge();
		this.ViolettAttachedTo.StartInSequence();
	}

	public void OnGoingInFinished(AttachedToObject obj)
	{
		if (obj.GetAttachedToType() == AttachedToType.GrasshopperBoat)
		{
			((Boat)obj).GetComponent<GrasshopperBoatAnimations>().PlayOdplywaClip();
		}
	}

	/// <summary>
	/// A grasshopper-boat exit or a forced jump returns to the walkmesh, a small-boat exit moves
	/// onto the elevator, and an elevator exit does so only when the elevator is up; other objects
	/// trigger nothing.
	/// </summary>
	public void OnGoingOutFinished(AttachedToObject obj)
	{
		if (obj.GetAttachedToType() == AttachedToType.GrasshopperBoat)
		{
			this.AttachToWalkmesh();
		}
		else if (obj.GetAttachedToType() == AttachedToType.SmallBoat)
		{
			this.AttachToElevator();
		}
		else if (obj.GetAttachedToType() == AttachedToType.Elevator && this.elevator.IsUp())
		{
			this.AttachToWalkmesh();
		}
		else if (obj.GetAttachedToType() == AttachedToType.ForceJumpBridge)
		{
			this.AttachToWalkmesh();
		}
	}

	/// <summary>
	/// With no attachment (walkmesh) forwarded events are dropped.
	/// </summary>
	public void OnAnimatorMoveEvent()
	{
		if (this.ViolettAttachedTo != null)
		{
			this.ViolettAttachedTo.OnAnimatorMoveEvent();
		}
	}

	public void OnObjectUpdateEvent()
	{
		if (this.ViolettAttachedTo != null)
		{
			this.ViolettAttachedTo.OnObjectUpdateEvent();
		}
	}

	public bool IsViolettOnGrasshopperBoat()
	{
		return this.ViolettAttachedTo == this.grasshopperBoat;
	}

	public void OnSmallBoatPathFinished()
	{
		this.animator.SetInteger(this.customAnimationId, 86);
	}

	public void OnSmallBoatPathStarted()
	{
		this.animator.SetInteger(this.customAnimationId, 85);
	}

	public void OnSmallBoatPathToNutkiFinished()
	{
		this.animator.SetInteger(this.customAnimationId, 50);
	}

	/// <summary>
	/// Walkmesh is the only state in which the NPC's own placement is auto-saved; elsewhere the
	/// attached object defines the position. Elevator data follows the state int.
	/// </summary>
	public void Write(GameBinaryWriter writer)
	{
		writer.Write((int)this.controllState);
		if (this.controllState == ControllerState.Walkmesh)
		{
			base.GetComponent<AdventureNPC>().autoSavePlacement = true;
		}
		else
		{
			base.GetComponent<AdventureNPC>().autoSavePlacement = false;
		}
		this.elevator.Write(writer);
	}

	public void Read(GameBinaryReader reader)
	{
		this.controllState = (ControllerState)reader.ReadInt32();
		if (this.controllState == ControllerState.Walkmesh)
		{
			base.GetComponent<AdventureNPC>().autoSavePlacement = true;
		}
		else
		{
			base.GetComponent<AdventureNPC>().autoSavePlacement = false;
		}
		this.elevator.Read(reader);
		// In Boat state one more int selects the boat; any other state except Elevator clears
		// initialAttachment.
		if (this.controllState == ControllerState.Boat)
		{
			BoatType boatType = (BoatType)reader.ReadInt32();
			if (boatType == BoatType.Grasshopper)
			{
				this.initialAttachment = this.grasshopperBoat;
			}
			else if (boatType == BoatType.Small)
			{
				this.initialAttachment = this.smallBoat;
			}
		}
		else if (this.controllState == ControllerState.Elevator)
		{
			this.initialAttachment = this.elevator;
		}
		else
		{
			this.initialAttachment = null;
		}
	}

	/// <summary>
	/// AB sets ViolettStan to 4 and enables SkalkaPrawa; BA sets 3 and enables SkalkaLewa.
	/// </summary>
	public void OnForceJumpFinished(ForceJumpDirection direction)
	{
		if (direction == ForceJumpDirection.DIRECTION_AB)
		{
			AdventureManager.Instance.SetVariable("ViolettStan", 4);
			this.SkalkaPrawa.SetObjectEnabled(true);
		}
		else if (direction == ForceJumpDirection.DIRECTION_BA)
		{
			AdventureManager.Instance.SetVariable("ViolettStan", 3);
			this.SkalkaLewa.SetObjectEnabled(true);
		}
	}

	public void OnElevatorDownFinished()
	{
		this.AttachToSmallboatJumpBridge();
		this.smallboatJumpBridge.JumpToBoat();
	}

	public void OnSmallBoatRideToElevatorFinished()
	{
		this.AttachToSmallboatJumpBridge();
		this.smallboatJumpBridge.JumpFromBoat();
	}

	public void OnGrasshopperBoatRideToHavenFinished()
	{
		this.AttachToGrasshopperBoatJumpBridge(false);
		this.grasshopperBoatJumpBridge.JumpFromBoat();
	}

	public void OnGrasshopperBoatClicked()
	{
		this.AttachToGrasshopperBoatJumpBridge(false);
		this.grasshopperBoatJumpBridge.JumpToBoat();
	}

	/// <summary>
	/// prevState is recorded so AttachToWalkmesh can tell a jump-bridge arrival; the mask reaches
	/// the controller only when leaving the walkmesh.
	/// </summary>
	protected virtual void DettachCurrentState(ChannelType _mask = ChannelType.None)
	{
		this.prevState = this.controllState;
		if (this.ViolettAttachedTo != null)
		{
			this.ViolettAttachedTo.DettachViolett();
		}
		if (this.controllState == ControllerState.Walkmesh)
		{
			this.DettachFromWalkmesh(_mask);
		}
	}

	private void AddEvents()
	{
		this.controller.AnimatorUpdated += this.OnAnimatorMoveEvent;
		this.controller.ObjectUpdated += this.OnObjectUpdateEvent;
	}

	/// <summary>
	/// C# -= removes one instance, so unsubscribing and then re-adding leaves exactly one
	/// subscription of each handler instead of stacking duplicates.
	/// </summary>
	public virtual void DettachFromWalkmesh(ChannelType _mask = ChannelType.None)
	{
		if (this.controller.state != NPCController.State.Deffered)
		{
			base.GetComponent<AdventureNPC>().Mask = _mask;
			this.controller.DisableController();
			this.controller.AnimatorUpdated -= this.OnAnimatorMoveEvent;
			this.controller.ObjectUpdated -= this.OnObjectUpdateEvent;
			this.AddEvents();
		}
	}

	/// <summary>
	/// Clearing ViolettAttachedTo stops event forwarding; saving is allowed again.
	/// </summary>
	public virtual void AttachToWalkmesh()
	{
		this.DettachCurrentState(ChannelType.None);
		AdventureItem component = base.GetComponent<AdventureItem>();
		component.Detach();
		this.controllState = ControllerState.Walkmesh;
		this.ViolettAttachedTo = null;
		this.controller.ShouldUpdateProperties = true;
		this.Scene.AllowSaveGame = true;
		// When the controller is deferred it gets the full channel mask, stops forwarding events
		// and is enabled to walk on its own; arriving from a jump bridge it is first levelled to
		// world up.
		if (this.controller.state == NPCController.State.Deffered)
		{
			base.GetComponent<AdventureNPC>().Mask = (ChannelType.Scale | ChannelType.Shade | ChannelType.Normal | ChannelType.Zoom);
			if (!this.controller.UpdateNormal)
			{
				this.controller.UpdateNormal = true;
			}
			this.controller.AnimatorUpdated -= this.OnAnimatorMoveEvent;
			this.controller.ObjectUpdated -= this.OnObjectUpdateEvent;
			if (this.prevState == ControllerState.SmallboatJumpBridge)
			{
				NPCController component2 = base.GetComponent<NPCController>();
				component2.RotationCache = base.transform.rotation;
				component2.transform.rotation = Quaternion.FromToRotation(base.transform.up, Vector3.up) * base.transform.rotation;
			}
			this.controller.EnableController();
		}
		AdventureManager.Instance.SetVariable("ViolettStan", 0);
		this.animator.SetInteger(this.customAnimationId, 1);
	}

	public ControllerState State
	{
		get
		{
			return this.controllState;
		}
	}

	public Boat grasshopperBoat;

	private ControllerState prevState = ControllerState.Walkmesh;

	protected ControllerState controllState = ControllerState.Boat;

	protected AttachedToObject ViolettAttachedTo;

	protected AttachedToObject initialAttachment;

	protected NPCController controller;

	protected Animator animator;

	private bool updateNormal;

	public Elevator Winda;

	public AdventureScene Scene;

	protected int customAnimationId;

	public CurvePaths JumpLeft;

	public CurvePaths JumpRight;

	public Boat smallBoat;

	public Elevator elevator;

	public ForceJumpBridge forceJumpBridge;

	public SmallboatJumpBridge smallboatJumpBridge;

	public GrasshopperBoatJumpBridge grasshopperBoatJumpBridge;

	public AdventureItem SkalkaLewa;

	public AdventureItem SkalkaPrawa;
}
