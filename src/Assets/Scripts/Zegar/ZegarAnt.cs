/*
 * Base for the clock scene's ants. It holds the ant type, the carried cork and stalk props, the
 * mesh animations, the scene link, and a state with its previous value. Setting AntState calls
 * OnAntStateChanged; derived classes override the empty hooks.
 */
using UnityEngine;

public class ZegarAnt : AdventureNPC
{
	protected LockingAntState AntState2;
	protected LockingAntState PreviousState;

	protected AntType m_Type;
	public GameObject CorkAtAnt;
	public GameObject StalkAtAnt;
	public AntMeshAnimations MeshAnimations;
	public ZegarScene Scene;

	protected ZegarAnt(AntType _type)
	{
		m_Type = _type;
	}

	public AntType Type
	{
		get { return m_Type; }
	}

	public LockingAntState AntState
	{
		get { return AntState2; }
		set {
			AntState2 = value;
			OnAntStateChanged();
		}
	}

	public LockingAntState PreviousAntState
	{
		get { return PreviousState; }
		set { PreviousState = value; }
	}
	
	public override int OnEnter( bool play )
	{	
		int variable = base.OnEnter(play);	
		CorkAtAnt.SetActive (false);
		StalkAtAnt.SetActive (false);

		return variable;		
	}
	
	public virtual void OnAnnoyedClipFinished()
	{	
	}

	public virtual void OnRotationClipFinished()
	{
	}

	public virtual void OnPlayAnnoyedClip()
	{
		// Only the first call saves the state, so repeated calls keep the state held before
		// ANNOYED.
		if (AntState != LockingAntState.ANNOYED)
		{
			PreviousAntState = AntState;
			AntState = LockingAntState.ANNOYED;
		}
	}

	/// <summary>
	/// Two fixed ints follow the base data and are read back and discarded by Read, then the mesh
	/// animation state follows.
	/// </summary>
	override public void Write( GameBinaryWriter writer )
	{
		base.Write( writer );
		
		writer.Write (1);
		writer.Write (1);
		
		MeshAnimations.Write( writer );
	}
	
	override public void Read( GameBinaryReader reader )
	{	
		base.Read( reader );
		
		reader.ReadInt32 ();
		reader.ReadInt32 ();

		MeshAnimations.Read( reader );
	}
	
	public virtual void OnAntStateChanged()
	{
	}
}
