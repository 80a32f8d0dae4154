/*
 * Moves a locking ant between its positions by playing named clips on the Animation component,
 * then forwards each clip's end to Parent. BuildEvents derives the clip names from AntIndex, so
 * SetIndex must run before OnInitialize. Ant 2 gets three clips (two lock steps and a pass), the
 * others get two. LockCounter counts finished lock walks for ant 2's touch logic and is
 * overwritten when a resting pose is sampled. The Sample methods restore a resting pose without
 * playing a walk.
 */
using UnityEngine;


public class LockingAntPositionAnimations : AnimationDirection
{
	public LockingAntNPC  Parent = null;
    
    //specyficzne dla animacji, jest 2 kliki na kladkę 1, walk to pass and lock1, i pass to lock2 i lock 3 
    private string PassClipName;
    private string LockClipName;  
	private string LockClipName2; 

    /// <summary>
    /// Increased by each lock-clip end callback and set to 0, 1 or 2 by the SampleToLock methods.
    /// </summary>
    private int LockCounter = 0; // specific for two locks on AntIndex=2;
    private int AntIndex = -1;
	
	public int GetLockCounter()
	{
        return LockCounter;
	}
	
	public void OnInitialize()
	{
		BuildEvents();
	}
	
	public void SetIndex(int index)
	{
		AntIndex = index;
	}
    
    public void PlayWalkToPassClip()
    {
        PlayClip(PassClipName);
    }
	
    public void PlayWalkToLockClip()
    {
        PlayClip(LockClipName);
    }

	public void PlayWalkToLock2Clip()
	{
		PlayClip(LockClipName2);
	}
    
    public void BuildEvents()
	{ 
        // For AntIndex 2 the clips are "Ant3_do_1" (lock), "Ant3_do_2" (lock2) and "Ant3_do_3"
        // (pass). For AntIndex 0 they are "Ant1_do_1" (pass) and "Ant1_do_2" (lock), so the same
        // suffix means different targets for different ants.
        if (AntIndex == 2)
        {
            LockClipName = "Ant" + (AntIndex + 1).ToString() + "_do_1";
			LockClipName2 = "Ant" + (AntIndex + 1).ToString() + "_do_2";
			PassClipName = "Ant" + (AntIndex + 1).ToString() + "_do_3";
            BuildEventsForClip(AntIndex, PassClipName, "OnWalkToPassPositionClipFinished");
            BuildEventsForClip(AntIndex, LockClipName, "OnWalkToLockPositionClipFinished");
			BuildEventsForClip(AntIndex, LockClipName2, "OnWalkToLockPositionClipFinished2");
        }
        else
        {
            PassClipName = "Ant" + (AntIndex + 1).ToString() + "_do_1";
            LockClipName = "Ant" + (AntIndex + 1).ToString() + "_do_2";
            BuildEventsForClip(AntIndex, PassClipName, "OnWalkToPassPositionClipFinished");
            BuildEventsForClip(AntIndex, LockClipName, "OnWalkToLockPositionClipFinished");
        }
	}
	

	public void BuildEventsForClip(int whichAnt, string clipName, string methodName)
	{
		Animation myAnimation		= GetComponent<Animation>();
		// clipName must exist on the Animation component; otherwise myAnimationClip is null and
		// the next access throws.
		AnimationClip myAnimationClip	= myAnimation.GetClip(clipName);

		AnimationEvent animationEvent	= new AnimationEvent();				
		animationEvent.functionName		= methodName;
		// The event sits at the clip's full length, and ClampForever holds the last frame, so the
		// ant stays at its target when the callback fires.
		animationEvent.time				= myAnimationClip.length;
		myAnimationClip.wrapMode        = WrapMode.ClampForever;
				
		myAnimationClip.AddEvent(animationEvent);		
	}
	
	public void OnWalkToPassPositionClipFinished()
	{
		Parent.OnWalkToPassPositionClipFinished();
	}
	
	public void OnWalkToLockPositionClipFinished()
	{
        LockCounter++;
        Parent.OnWalkToLockPositionClipFinished();
	}
	
    public void OnWalkToLockPositionClipFinished2()
    {
        LockCounter++;
		Parent.OnWalkToLockPositionClipFinished2();
    }
	/// <summary>
	/// Paused while a working ant rotates, and resumed by the matching finished call.
	/// </summary>
	public void OnWorkingAntRotationStarted()
	{
		Pause();
	}
	
	public void OnWorkingAntRotationFinished()
	{
		Resume();
	}
	
	public void Read(GameBinaryReader reader)
	{
		// Consumes one string and three floats, the same layout Write emits, and discards them.
		reader.ReadString();
		reader.ReadSingle();
		reader.ReadSingle();
		reader.ReadSingle();
	}
	
	public void Write(GameBinaryWriter writer)
	{
		string strValue = string.Empty;
		// Placeholder values written so the record keeps its fixed layout.
		float fValue	= 1.0f;
        
        writer.Write(strValue);
        writer.Write(fValue);
        writer.Write(fValue);
        writer.Write(fValue);
	}
    
    
    public void SampleToPass()
    {
        // Ant 0's pass pose comes from its lock clip at 0.0f, while ants 1 and 2 use their pass
        // clip at 1.0f.
        if( AntIndex == 0)
        {
            Sample(LockClipName, 0.0f);
        }
        else if( AntIndex == 1)
        {
            Sample(PassClipName, 1.0f);
        }
		else if( AntIndex == 2 )
		{
			Sample(PassClipName, 1.0f); // _do_3 to pass dla 2
		}
    }
    
    public void SampleToLock()
    {
        if( AntIndex == 0)
        {
            Sample(PassClipName, 0.0f);
        }
        else if( AntIndex == 1)
        {
            Sample(PassClipName, 0.0f);
        }
        else if( AntIndex == 2)
        {
            Sample(LockClipName, 0.0f);
        }
        
        // Resetting to 0 means ant 2's next touch walks to its first lock.
        LockCounter = 0;
    }
	
	
	public void SampleToLock2()
	{
        Sample(LockClipName2, 0.0f); 
        // Counters 1 and 2 match what one or two finished lock walks would have counted. For
        // example, after SampleToLock3 a touch on ant 2 walks to pass.
        LockCounter = 1;
	}
	
    public void SampleToLock3()
    {
        Sample(LockClipName2, 1.0f); 
        LockCounter = 2;
    }
}
