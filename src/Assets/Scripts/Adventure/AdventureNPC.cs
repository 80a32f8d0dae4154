/*
 * Sets up an adventure-scene NPC by finding its idle, look-at, movement and property components in
 * Awake, then pulls property values every frame and on scene entry. Property updates go through a
 * channel mask, and each returned channel drives a scale, light colour, normal or camera-zoom
 * update. Placement and movement state are written after the base item data and read back into a
 * pending record. OnBeforeEnter applies that record only while the scene is loading and then
 * discards it.
 */
using UnityEngine;

public class AdventureNPC : AdventureItem
{
    public Light npcLight;

    public float Scale = 0.01f;
    public Vector3 Normal = new Vector3(0,1,0);
    /// <summary>
    /// Last zoom value copied from the property record and pushed to the adventure camera.
    /// </summary>
    Vector3 Zoom = Vector3.zero;

    NPCController npcController;
    public NPCController NPCController
    {
        get
        {
            return npcController;
        }
    }

    PropertiesAgent propertiesAgent;
    AdventureScene advScene;

    public BaseNPCLookController LookAtCtrl;

    public NPCIdleController idleBehaviour;
	
	NPCProperty npcProperty;
	[HideInInspector]
	public ChannelType _mask=default(ChannelType);

	public NPCProperty Property { get { return npcProperty; } }
    public ChannelType Mask { get { return _mask; } set { _mask = value; } }
    public string layerVariableName;
	private AdventureVariable layerVar;

    public bool autoSavePlacement = true;
    /// <summary>
    /// When false, the scale is computed but not applied to the transform.
    /// </summary>
    public bool ShouldUpdateProperties = true;     // temp variable:  if false we are placing npcs differently

    /// <summary>
    /// Filled by Read and consumed, then cleared, by the next OnBeforeEnter.
    /// </summary>
    internal NPCSaveData _saveData;   // saved placement

	// Use this for initialization
    protected override void Awake ()
    {
        base.Awake();

        // Takes the first MonoBehaviour that is an NPCIdleController, subclasses included, when
        // none was assigned in the inspector.
        if (idleBehaviour == null)
        {
            MonoBehaviour[] components = GetComponents<MonoBehaviour>();
            foreach (Component comp in components)
            {
                if (comp is NPCIdleController)
                {
                    idleBehaviour = comp as NPCIdleController;
                    if (DebuggerLog.AdventureItem)
                        Debug.Log("------------ IDLE BEH FOUND", this);
                    break;
                }
            }
        }

        if (LookAtCtrl == null)
        {
            LookAtCtrl = GetComponent<NPCLookAtController>();
        }

        npcController = GetComponent<NPCController>();
        if (npcController != null)
            npcController.Initialize();
       
        propertiesAgent = GetComponent<PropertiesAgent>();
		// The property record is created only when an agent exists, so every later property step
		// is guarded by the same null check.
		if (propertiesAgent!=null){
            propertiesAgent.Initialize();
            npcProperty = new NPCProperty();
            propertiesAgent.SetDefaults(ref npcProperty);
        }

        if (npcLight != null)
        {
            // Limits the light to objects on the NPC's own layer; for example, layer 9 gives mask
            // 1 << 9 = 512.
            npcLight.cullingMask = 1 << gameObject.layer;
        }
        advScene = AdventureScene.Instance;
	}

    public int LayerVariableValue
    {
        get
        {
            // Returns -1 when no variable was resolved in OnInitialize, and writes are then
            // silently dropped.
            return (layerVar == null) ? -1 : layerVar.value;
       }
        set
        {
            if (layerVar != null) {
                layerVar.value=value;
            }
        }
    }

	public override int OnEnter(bool play)
	{
        base.OnEnter(play);

        if (propertiesAgent != null)
        {
            GetProperties();
        }

		return -1;
	}

    public override void OnInitialize()
    {
        // The variable is looked up before base initialization, so LayerVariableValue is usable
        // once this returns.
        if (!string.IsNullOrEmpty(layerVariableName))
        {
            layerVar = AdventureManager.Instance.GetAdventureVariable(layerVariableName);
            if (layerVar == null)
            {
                Debug.LogWarning(string.Format("NPCController::OnInitialize: Cannot find variable \"{0}\"", layerVariableName),this);
            }
        }

        base.OnInitialize();
    }
	void GetProperties()
	{
	    ChannelType update = ChannelType.None;
		
		// The agent is queried with the current Mask, and the returned flags choose which channels
		// are applied below; several can apply in one call.
		update=propertiesAgent.GetProperties(ref npcProperty,Mask);

        if ((update & ChannelType.Scale) == ChannelType.Scale)
        {
            UpdateScale();
        }
        if ((update & ChannelType.Shade) == ChannelType.Shade)
        {
            UpdateShade();
        }
        if ((update & ChannelType.Normal) == ChannelType.Normal)
        {
            UpdateNormal();
        }
        if ((update & ChannelType.Zoom) == ChannelType.Zoom)
        {
            UpdateZoom();
        }

	}

	public void EnablePropertiesChannel(ChannelType channelType,bool bEnable=true)
	{
		if (bEnable){
			// Sets or clears only the given bits; for example, Mask = Scale with Zoom enabled
			// becomes Scale | Zoom, and disabling Scale then leaves only Zoom.
			Mask |= channelType;
		}else {
			Mask &= ~channelType;
		}
	}

	// Update is called once per frame
	public override void Update ()
    {
        base.Update();

        if (propertiesAgent != null)
        {
            GetProperties();
        }
    }
	
	void UpdateScale()
	{
		// The absolute value keeps the scale positive; a default of 0.5 and a property of -2 give
		// a uniform scale of 1.
		Scale = Mathf.Abs(propertiesAgent.defaultProperty.scale * npcProperty.scale);
        if (ShouldUpdateProperties)
        {
		    transform.localScale = new Vector3(Scale, Scale, Scale);
        }
	}

    void UpdateShade()
    {
        if (this.npcLight != null)
        {
            npcLight.color = npcProperty.shade;
        }
    }
    void UpdateNormal()
	{
        Normal = npcProperty.normal; 
        if (ShouldUpdateProperties)
        {
        }
    }

	void UpdateZoom()
    {
        Zoom = npcProperty.zoom;
        // Requires advScene, taken from AdventureScene.Instance in Awake, to have a camera.
        advScene.adventureCamera.cameraDisplacement = Zoom;
    }

    public virtual void LookAt(Transform target,bool now)
    {
        if (LookAtCtrl != null)
        {
            LookAtCtrl.SetTarget(target, now);
        }
    }

    public override void SetPosition(ref Vector3 pos, bool local)
    {
        if (!npcController)
        {
            base.SetPosition(ref pos,local);
        }else {
            // The controller takes a world position, so a local position is converted through the
            // parent; without a parent, local and world are the same.
            Vector3 newPos = local ? ((transform.parent == null) ? pos : transform.parent.TransformPoint(pos)) : pos;

            npcController.SetPosition(newPos);
        }
    }

    public override void SetRotation(ref Quaternion rot, bool local = true)
    {
        if (!npcController)
        {
            base.SetRotation(ref rot,local);
        }
        else
        {
            // The rotation is handed to the controller unchanged, whatever the local flag says.
            npcController.SetRotation(rot);
        }
    }

    //methods for NPC invokable functions from CombinedScripts
    public void InvokeMe(string stringParam, int intParam)
    {
        if (DebuggerLog.AdventureItem)
            Debug.Log(string.Format("Invoked, {0}, {1}", stringParam, intParam));
    }

    public void SetNPCControllerEnabled(string stringParam, int intParam)
    {
        if (DebuggerLog.AdventureItem)
            Debug.Log("SetNPCControllerEnabled " + intParam);
        // A value of 0 disables the controller and blanks its state; any other value enables it.
        if (intParam == 0)
        {
            this.NPCController.DisableController();
            this.NPCController.SetBlankState();
        }
        else
        {
            this.NPCController.EnableController();
        }
    }

    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        // The fields are read in the order Write emits them after the base data.
        _saveData = new NPCSaveData(reader);
    }
    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);

        GameObject masterGo = GetMasterGameObject();
        // Position is saved in world space but rotation and scale in local space, which matches
        // the flags used when restoring in OnBeforeEnter.
        writer.Write(masterGo.transform.position);
        writer.Write(masterGo.transform.localRotation);
        writer.Write(masterGo.transform.localScale);
        // Without a controller and agent, -1 and an identity rotation are written, so the record
        // keeps a fixed layout for NPCSaveData to read.
        if (NPCController != null && NPCController.Agent != null)
        {
            writer.Write(NPCController.Agent.walkableMask);
            writer.Write(NPCController.RotationCache);
        }
        else {
            writer.Write((int)-1);
            writer.Write(Quaternion.identity);
        }
    }

    public override int OnBeforeEnter(bool play = true)
    {
        // Saved state is applied only while loading; in any other enter state it is dropped
        // unused.
        if (AdventureManager.Instance.EnterState == AdventureManager.SceneEnterState.Loading &&
            _saveData != null)
        {
            if (NPCController != null && NPCController.Agent != null)
            {
                NPCController.Agent.walkableMask = _saveData._saveLayerMask;
                NPCController.RotationCache = _saveData._saveRotCache;
            }
            if (autoSavePlacement)
            {
                // These calls go through the overridden setters, so with a controller the position
                // and rotation are routed to it.
                SetPosition(ref _saveData._savePos, false);
                SetRotation(ref _saveData._saveRot, true);
                SetScale(ref _saveData._saveScale, true);
            }
        }
        _saveData = null;
        return base.OnBeforeEnter(play);
    }

    public NPCIdleState IdleState
    {
        get
        {
            // Reports Disabled when the NPC has no idle controller.
            return (idleBehaviour != null) ? idleBehaviour.idleState : NPCIdleState.Disabled;
        }
    }

    public void StartIdle(string schemeName=null)
    {
        if (idleBehaviour!=null)
        {
            idleBehaviour.StartIdle(schemeName);
        }
    }

    public void StopIdle()
    {
        if (idleBehaviour != null)
        {
            idleBehaviour.StopIdle();
        }
    }

    internal class NPCSaveData
    {
        internal Vector3 _savePos;
        internal Quaternion _saveRot;
        internal Quaternion _saveRotCache;
        internal Vector3 _saveScale;
        internal int _saveLayerMask;

        /// <summary>
        /// The read order must match Write exactly: position, rotation, scale, layer mask, then the
        /// rotation cache.
        /// </summary>
        internal NPCSaveData(GameBinaryReader reader)
        {
            _savePos = reader.ReadVector3();
            _saveRot = reader.ReadQuaternion();
            _saveScale = reader.ReadVector3();
            _saveLayerMask = reader.ReadInt32();
            _saveRotCache = reader.ReadQuaternion();
        }
    }

}
