/*
 * Moves, rotates and/or scales an adventure item to values stored in the cutscene data, and
 * finishes in the same frame. A flag byte decides which transform parts were stored and which get
 * applied.
 */
using UnityEngine;
using Violett.Core.Environment;

public class SetPlacementCutscene : Cutscene {
	
	public BaseAdventureItem item;
	private int itemId;
	public TransformFlags flags;
	
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	
	public SetPlacementCutscene( GameBinaryReader reader ) : base( reader )
	{
		int id = reader.ReadInt32();
		this.itemId = id;
		this.item = AdventureScene.Instance.GetAdventureItem( id );
		// The flags gate the reads below, so the values must come in position, rotation, scale
		// order; for example, HasPosition|HasScale reads two Vector3s and leaves rotation at its
		// default.
		this.flags = (TransformFlags)reader.ReadByte();
		
		if( this.HasPosition ) this.position = reader.ReadVector3();
		if( this.HasRotation ) this.rotation = reader.ReadQuaternion();
		if( this.HasScale )		this.scale 	 = reader.ReadVector3();
	}
	
	public bool HasPosition 	{ get { return (this.flags & TransformFlags.HasPosition) 	== TransformFlags.HasPosition; 		} }
	public bool HasRotation 	{ get { return (this.flags & TransformFlags.HasRotation) 	== TransformFlags.HasRotation; 		} }
	public bool HasScale 		{ get { return (this.flags & TransformFlags.HasScale) 		== TransformFlags.HasScale; 		} }
	public bool IsLocalSpace	{ get { return (this.flags & TransformFlags.IsLocalSpace) 	== TransformFlags.IsLocalSpace; 	} }
	
	public override void Start ()
	{
		IsPlaying = false;
		// Retries by the stored id in case the item was not registered when the data was read; if
		// it is still missing, no change is made.
		if( this.item == null ) this.item = AdventureScene.Instance.GetAdventureItem( this.itemId );
		if( this.item == null ) return;
		if( this.HasPosition ) this.item.SetPosition( ref position, this.IsLocalSpace );
		if( this.HasRotation ) this.item.SetRotation( ref rotation, this.IsLocalSpace );
		// Scale is passed true whatever IsLocalSpace says.
		if( this.HasScale ) this.item.SetScale( ref scale, true );
	}
}
