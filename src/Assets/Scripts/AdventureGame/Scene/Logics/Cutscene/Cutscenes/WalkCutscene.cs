/*
 * Walks an NPC along a path object found by name, optionally changing its nav mesh walk layers.
 * Start subscribes to the controller's point, finish and path-not-found events and calls SetPath.
 * The walk ends when it finishes, when the path fails, when a sync arrives or when Stop is called,
 * and each of these unhooks the handlers. Reached path points are passed to OnCustom.
 */
using UnityEngine;
using Violett.Core.Environment;

public class WalkCutscene : SynchronizedCutscene {
	
	public WalkRotationMode rotationMode;
	public Quaternion rotation;
	public BaseAdventureItem rotateToItem;
	public GameObject rotateToGameObject;
	public GameObject pathObject;
	public AdventureNPC npc;
	public float inPlaceRadius;
	public float targetRadius;
	
    public bool enableLayer;
	public int layerNum;
	
	public int saveLayerNum;
	public bool shouldEnableLayer;
	public bool shouldRestoreLayer;
	
	public WalkCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( reader.ReadInt32() );
		// The rotation mode byte decides what extra value follows in the data: a quaternion, an
		// item id or a GameObject name; other modes read nothing more.
		this.rotationMode = (WalkRotationMode)reader.ReadByte();
		switch( rotationMode )
		{
		case WalkRotationMode.Quaternion:
			rotation = reader.ReadQuaternion();
			break;
		case WalkRotationMode.ToObject:
			this.rotateToItem = AdventureScene.Instance.GetAdventureItem( reader.ReadInt32() );
			break;
		case WalkRotationMode.ToGameObject:
			string rotateToObjectName = reader.ReadString();
			this.rotateToGameObject = GameObject.Find( rotateToObjectName );
			if( this.rotateToGameObject == null )
			{
				Debug.LogWarning( string.Format("[WalkCutscene::WalkCutscene] cannot find rotate to target gameobject: \"{0}\"", rotateToObjectName) );
			}
			break;
		}
		this.inPlaceRadius = reader.ReadSingle();
		this.targetRadius = reader.ReadSingle();
		string path = reader.ReadString();
		pathObject = GameObject.Find( path );
		if( pathObject == null && DebuggerLog.WalkCutscene )
		{
			Debug.LogWarning( "[WalkCutscene::WalkCutscene] cannot find gameobject: " + path );
		}
		string layerName = reader.ReadString();
        this.enableLayer = reader.ReadBoolean();
        // An empty layer name leaves walk layers alone; otherwise enableLayer chooses whether
        // Start enables or disables that layer.
        this.shouldEnableLayer = !string.IsNullOrEmpty( layerName );
        if (this.shouldEnableLayer)
        {
            this.layerNum = NavMesh.GetNavMeshLayerFromName(layerName);
        }
    }
	
	public override void Initialize ()
	{
		base.Initialize ();
		if( npc == null )
		{
			Debug.LogWarning("[WalkCutscene::Initialize] NPC item not found");
		}
	}
	
	public override void Start ()
	{
		base.Start ();
		
		this.shouldRestoreLayer = false;
		
		// base.Start can already have ended the cutscene, for example when its sync cutscene had
		// finished, and then no walk is started.
		if( !this.IsPlaying )
		{
			return;
		}
		
		if( npc != null && this.npc.NPCController != null && pathObject != null )
		{
			this.IsPlaying = true;
			this.npc.NPCController.PointReached += this.OnPointReached;
			this.npc.NPCController.WalkFinished += this.OnWalkFinished;
			this.npc.NPCController.PathNotFound += this.NPCController_PathNotFound;
			
			if( this.shouldEnableLayer )
			{
				this.shouldRestoreLayer = true;
				// The current walk mask is saved so Stop can restore it after the layer change.
				this.saveLayerNum = this.npc.NPCController.GetWalkMask();
                if (this.enableLayer)
                {
                    this.npc.NPCController.EnableLayer(this.layerNum);
                }
                else
                {
                    this.npc.NPCController.DisableLayer(this.layerNum);
                }
			}
			
			// A false return is handled the same way as the controller's PathNotFound event.
			if( !this.npc.NPCController.SetPath( pathObject, rotateToGameObject, inPlaceRadius, targetRadius ) )
			{
				this.NPCController_PathNotFound();
			}
		}
		else
		{
			this.IsPlaying = false;
		}
	}

	void NPCController_PathNotFound ()
	{
		npc.NPCController.PointReached -= this.OnPointReached;
		npc.NPCController.WalkFinished -= this.OnWalkFinished;
		npc.NPCController.PathNotFound -= this.NPCController_PathNotFound;
		
		if( AdventureScene.Instance.CanPlayCutscene )
		{
			// The fallback cutscene for a failed path plays only when CanPlayCutscene allows it.
			AdventureScene.Instance.PlayViolettNoNoCutscene();
		}
		
		IsPlaying = false;
	}
	
	public override void Stop ()
	{
		// IsPlaying is read before base.Stop, so the controller is halted only if the walk had not
		// already ended.
		bool f = IsPlaying;
		base.Stop ();
		
		if( npc != null && this.npc.NPCController != null )
		{
			this.npc.NPCController.PointReached -= this.OnPointReached;
			this.npc.NPCController.WalkFinished -= this.OnWalkFinished;
			this.npc.NPCController.PathNotFound -= this.NPCController_PathNotFound;
			
			if( shouldEnableLayer && shouldRestoreLayer )
			{
				// The mask is restored only if this run changed the layer; Start resets
				// shouldRestoreLayer on each run.
				npc.NPCController.SetWalkMask( saveLayerNum );
			}
		}
		
		if( f && this.npc != null && this.npc.NPCController != null )
		{
			this.npc.NPCController.Stop( false );
		}
	}
	
	public override void OnSync( bool preSync )
	{
		base.OnSync( preSync );
		if( npc != null && this.npc.NPCController != null )
		{
			this.npc.NPCController.PointReached -= this.OnPointReached;
			this.npc.NPCController.WalkFinished -= this.OnWalkFinished;
			this.npc.NPCController.PathNotFound -= this.NPCController_PathNotFound;
			// The NPC is stopped mid-path after its handlers are removed, so no finish event from
			// it reaches this cutscene.
			this.npc.NPCController.Stop( false );
		}
	}
	
	public override void OnRelease( bool preRls )
	{
		base.OnRelease( preRls );
	}
	
	void OnWalkFinished ()
	{
		if( DebuggerLog.WalkCutscene )
		{
			Debug.Log("[WalkCutscene::Initialize] OnWalkFinished");
		}
		IsPlaying = false;		
		if( npc != null && this.npc.NPCController != null )
		{
			this.npc.NPCController.PointReached -= this.OnPointReached;
			this.npc.NPCController.WalkFinished -= this.OnWalkFinished;
			this.npc.NPCController.PathNotFound -= this.NPCController_PathNotFound;
		}
	}
	
	void OnPointReached( int i )
	{
		// Reports the index of each reached path point through OnCustom.
		this.OnCustom( i );
	}
}
