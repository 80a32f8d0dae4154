/*
 * Waits until a set of cutscenes has finished and a set of scene expressions evaluates to
 * non-zero. Initialize turns the stored ids into WaitableEvent entries through Root, Reset clears
 * readiness, and Update marks each condition once met and stops when all are met.
 */
using UnityEngine;

public class WaitableEvent
{
	public bool isReady;
	public Cutscene cut;
	
	
	public WaitableEvent( Cutscene cut )
	{
		this.cut = cut;
	}
	
	public void Init()
	{
		// A cutscene that could not be found counts as ready, so it never holds the wait open.
		isReady = cut != null ? false : true;
	}
}

public class WaitableExpression
{
	public bool isReady;
	public int expressionId;
	public WaitableExpression( GameBinaryReader reader )
	{
		this.expressionId = reader.ReadInt32();
	}
	
	public void Init()
	{
		isReady = false;
	}
}

public class WaitCutscene : Cutscene {
	
	public WaitableEvent[] events;
	public WaitableExpression[] expressions;
	
	protected int[] _eventIds;
	
	public WaitCutscene( GameBinaryReader reader ) : base( reader )
	{
		_eventIds = reader.ReadInt32Array( );
		
		int evalCount = reader.ReadInt32();
		expressions = new WaitableExpression[ evalCount ];
		for( int i = 0; i < evalCount; ++i )
		{
			expressions[i] = new WaitableExpression( reader );
		}
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		events = new WaitableEvent[ _eventIds.Length ];
		for (int i = 0; i < events.Length; i++) {
			events[i] = new WaitableEvent( Root.FindCutscene( this._eventIds[i] ) );
		}
		// The ids are not kept after resolving; Reset and Update rely on the events array built
		// here.
		this._eventIds = null;
	}
	
	public override void Reset ()
	{
		base.Reset ();
		for (int i = 0; i < events.Length; i++) {
			events[i].Init();
		}
		for( int i = 0; i < expressions.Length; ++i )
		{
			expressions[i].Init();
		}
			
	}
	
	public override void Start ()
	{
		base.Start();
		IsPlaying = true;
	}
	
	public override bool Update ()
	{
		if( !IsPlaying )
		{
			return base.Update();
		}
			
		int ready = 0;
		for (int i = 0; i < events.Length; i++)
		{
			if( !events[i].isReady )
			{
				// Readiness latches: once a cutscene has finished, it stays counted on later
				// frames.
				if( events[i].isReady = Root.HasCutsceneFinished( events[i].cut ) )
				{
					++ready;
				}
			}
			else
			{
				++ready;
			}
		}
		
		int readyEvals = 0;
		for( int i = 0; i < expressions.Length; ++i )
		{
			if( !expressions[i].isReady )
			{
				// An expression is ready once the evaluator returns any non-zero value.
				if( expressions[i].isReady = ( AdventureScene.Instance.sceneEvaluator.EvaluateExpression( this.expressions[i].expressionId ) != 0 ) )
				{
					++readyEvals;
				}
			}
			else
			{
				++readyEvals;
			}
		}
		
		// With 2 events and 1 expression, the wait ends on the first Update where ready is 2 and
		// readyEvals is 1; with both arrays empty, it ends on the first Update.
		if( ready == events.Length && readyEvals == expressions.Length )
		{
			IsPlaying = false;
		}

		return base.Update ();
	}
	
}
