/*
 * Walks the working ant along a graph of eleven path clips between numbered layout points,
 * chaining each clip to the next from clip events. OnInitialize binds a backward handler at time 0
 * and a forward handler at time 1 to each clip, and each handler acts only when the playback
 * direction matches. Branches read the parent's state. Carrying a stalk leads from point 3 through
 * 7 and 4 to 1 and home; otherwise 3-6 leads to 6-5 or, with all stalks in, 6-8, where the parent
 * turns the ant. Every clip start stores its id in the parent's state variable.
 */
using UnityEngine;

public class WorkingAntPositionAnimations : AnimationDirection {
	
	public const string CLIP_PATH01 = "scierzka_0_1";
	public const string CLIP_PATH12 = "scierzka_1_2";
	public const string CLIP_PATH23 = "scierzka_2_3";
	public const string CLIP_PATH36 = "scierzka_3_6";
	public const string CLIP_PATH37 = "scierzka_3_7";
	public const string CLIP_PATH41 = "scierzka_4_1";
	public const string CLIP_PATH42 = "scierzka_4_2";
	public const string CLIP_PATH65 = "scierzka_6_5";
	public const string CLIP_PATH68 = "scierzka_6_8";
	public const string CLIP_PATH74 = "scierzka_7_4";
	public const string CLIP_PATH76 = "scierzka_7_6";
	
	public WorkingAntNPC Parent;
	
	/// <summary>
	/// The three arrays are parallel: index i in each belongs to the same clip. That index is also
	/// the clip id used by PlayClipWithId, GetCurrentClipId and GetClipName.
	/// </summary>
	string[] WalkClips = { CLIP_PATH01, CLIP_PATH12, CLIP_PATH23, CLIP_PATH36, CLIP_PATH37, CLIP_PATH41, CLIP_PATH42, CLIP_PATH65, CLIP_PATH68, CLIP_PATH74, CLIP_PATH76 };
	string[] BackwardFunctions = { "OnPath01ClipFinished_B", "OnPath12ClipFinished_B", "OnPath23ClipFinished_B", "OnPath36ClipFinished_B", "OnPath37ClipFinished_B", "OnPath41ClipFinished_B", "OnPath42ClipFinished_B", "OnPath65ClipFinished_B", "OnPath68ClipFinished_B", "OnPath74ClipFinished_B", "OnPath76ClipFinished_B" };
	string[] ForwardFunctions = { "OnPath01ClipFinished_F", "OnPath12ClipFinished_F", "OnPath23ClipFinished_F", "OnPath36ClipFinished_F", "OnPath37ClipFinished_F", "OnPath41ClipFinished_F", "OnPath42ClipFinished_F", "OnPath65ClipFinished_F", "OnPath68ClipFinished_F", "OnPath74ClipFinished_F", "OnPath76ClipFinished_F" };

	public void OnInitialize()
	{
		for (int i = 0; i < WalkClips.Length; ++i)
		{
			BuildOnStartedEvent( WalkClips[i], BackwardFunctions[i], 0.0f );
			BuildOnFinishedEvent( WalkClips[i], ForwardFunctions[i], 1.0f );
		}
	}

	/// <summary>
	/// Reached at the end of path 01 walking backward; the direction is flipped so the next trip
	/// starts forward.
	/// </summary>
	private void OnAntBackToHole()
	{
		InvertDirection();
		
		Parent.OnAntBackToHole();
	}
	
	public void OnPath01ClipFinished_F()
	{
		if (IsForward())
		{
			PlayPath12Clip();
		}
	}
	public void OnPath01ClipFinished_B()
	{
		if (IsBackward())
		{
			OnAntBackToHole();
		}
	}
	public void OnPath12ClipFinished_F()
	{
		if (IsForward())
		{
			PlayPath23Clip();
		}
	}
	public void OnPath12ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath01Clip();
		}
	}

	/// <summary>
	/// At point 3, a stalk carrier heads for 3-7 and anyone else for 3-6.
	/// </summary>
	public void OnPath23ClipFinished_F()
	{
		if (IsForward())
		{
			if (Parent.CarryingStuff == WorkingAntNPC.AntStuff.STALK)
			{
				PlayPath37Clip(); 
			}
			else 
			{
				PlayPath36Clip();
			}
		}
	}
	public void OnPath23ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath12Clip();
		}
	}

	/// <summary>
	/// With all four stalks in, go on to 6-8, else 6-5.
	/// </summary>
	public void OnPath36ClipFinished_F()
	{
		if (IsForward())
		{
			if (Parent.AreAllStalksTransportedToHole())
			{
				PlayPath68Clip();
			}
			else 
			{
				PlayPath65Clip();
			}
		}
	}
	
	public void OnPath36ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath23Clip();
		}
	}

	public void OnPath37ClipFinished_F()
	{
		if (IsForward())
		{
			PlayPath74Clip();
		}
	}
	
	public void OnPath37ClipFinished_B()
	{
		if (IsBackward())
		{ PlayPath23Clip(); 
		}
	}
	
	/// <summary>
	/// End of path 4-1: flip the direction and walk path 01 backward into the hole.
	/// </summary>
	public void OnPath41ClipFinished_F()
	{
		if (IsForward())
		{
			InvertDirection();
			PlayPath01Clip();
		}
	}
	
	public void OnPath41ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath74Clip();
		}
	}

	public void OnPath42ClipFinished_F()
	{
		if (IsForward())
		{	
			PlayPath23Clip();
		}
	}
	
	public void OnPath42ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath74Clip();
		}
	}

	/// <summary>
	/// The ends of 6-5 and 6-8 turn the ant. After the turn the direction is inverted, so the same
	/// clip plays back from its end.
	/// </summary>
	public void OnPath65ClipFinished_F()
	{
		if (IsForward())
		{
			Parent.StartAntRotation();
		}
	}

	/// <summary>
	/// Back at the start of 6-5: carrying something leads home via 3-6, and empty hands lead via
	/// 7-6.
	/// </summary>
	public void OnPath65ClipFinished_B()
	{
		if (IsBackward())
		{
			if (Parent.IsSomethingCarried())
			{
				PlayPath36Clip();
			}
			else
			{
				PlayPath76Clip();
			}
		}
	}

	public void OnPath68ClipFinished_F()
	{
		if (IsForward())
		{
			Parent.StartAntRotation();
		}
	}
	
	public void OnPath68ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath36Clip();
		}
	}

	/// <summary>
	/// At point 4, a stalk carrier takes 4-1 toward the hole, else 4-2 back to point 2.
	/// </summary>
	public void OnPath74ClipFinished_F()
	{
		if (IsForward())
		{
			if (Parent.CarryingStuff == WorkingAntNPC.AntStuff.STALK)
			{
				PlayPath41Clip(); 
			}
			else 
			{
				PlayPath42Clip();
			}
		}
	}
	
	public void OnPath74ClipFinished_B()
	{
		if (IsBackward())
		{
			PlayPath37Clip();
		}
	}

	/// <summary>
	/// Start of 7-6 reached backward: flip to forward, face 0 degrees and continue on 7-4.
	/// </summary>
	public void OnPath76ClipFinished_B()
	{
		if (IsBackward())
		{
			InvertDirection();
			Parent.Rotation0();
			PlayPath74Clip();
		}
	}

	public void OnPath76ClipFinished_F()
	{
		if (IsForward())
		{
			if (Parent.AreAllStalksTransportedToHole())
			{
				PlayPath68Clip();
			}
			else 
			{
				PlayPath65Clip();
			}
		}
	}

	/// <summary>
	/// Sets V_CHOW_PODPOWIEDZI_REFLEKTOR to 1 at every path start.
	/// </summary>
	private void DoHintShowingProtection()
	{
		AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_CHOW_PODPOWIEDZI_REFLEKTOR, 1 );
	}
	
	/// <summary>
	/// Ids 0–10 follow the WalkClips order; any other id falls back to path 01.
	/// </summary>
	public void PlayClipWithId (int id)
	{
		if (id == 0)
		{
			PlayPath01Clip();
		}
		else if (id == 1)
		{
			PlayPath12Clip();
		}
		else if (id == 2)
		{
			PlayPath23Clip();
		}
		else if (id == 3)
		{
			PlayPath36Clip();
		}
		else if (id == 4)
		{
			PlayPath37Clip();
		}
		else if (id == 5)
		{
			PlayPath41Clip();
		}
		else if (id == 6)
		{
			PlayPath42Clip();
		}
		else if (id == 7)
		{
			PlayPath65Clip();
		}
		else if (id == 8)
		{
			PlayPath68Clip();
		}
		else if (id == 9)
		{
			PlayPath74Clip();
		}
		else if (id == 10)
		{
			PlayPath76Clip();
		}		
		else
		{
			PlayPath01Clip();
		}
	}
	
	/// <summary>
	/// Only path 01 sets the facing directly: 0 degrees forward, 180 backward.
	/// </summary>
	public void PlayPath01Clip()
	{
		if (IsForward())
		{
			Parent.Rotation0();
		}
		else if (IsBackward())
		{
			Parent.Rotation180();
		}
		
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH01 );
		
		// Stored in bits 16–23 of the parent's state so OnEnter can resume on this path.
		int tempId = GetCurrentClipId(CLIP_PATH01);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath12Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH12 );
		
		int tempId = GetCurrentClipId(CLIP_PATH12);
		Parent.UpdatePositionAnimationVariable( tempId );
	}

	public void PlayPath23Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH23 );
		
		int tempId = GetCurrentClipId(CLIP_PATH23);
		Parent.UpdatePositionAnimationVariable( tempId );
	}

	public void PlayPath36Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH36 );
		
		int tempId = GetCurrentClipId(CLIP_PATH36);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath37Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH37 );
		
		int tempId = GetCurrentClipId(CLIP_PATH37);
		Parent.UpdatePositionAnimationVariable( tempId );
	}

	public void PlayPath41Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH41 );
		
		int tempId = GetCurrentClipId(CLIP_PATH41);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath42Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH42 );
		
		int tempId = GetCurrentClipId(CLIP_PATH42);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath65Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH65 );
		
		int tempId = GetCurrentClipId(CLIP_PATH65);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath68Clip()
	{
		DoHintShowingProtection();	
		PlayClip( CLIP_PATH68 );
		
		int tempId = GetCurrentClipId(CLIP_PATH68);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath74Clip()
	{
		DoHintShowingProtection();
		PlayClip( CLIP_PATH74 );
		
		int tempId = GetCurrentClipId(CLIP_PATH74);
		Parent.UpdatePositionAnimationVariable( tempId );
	}
	
	public void PlayPath76Clip()
	{
		DoHintShowingProtection();
		PlayClip( CLIP_PATH76 );
		
		int tempId = GetCurrentClipId(CLIP_PATH76);
		Parent.UpdatePositionAnimationVariable( tempId );
	}

	/// <summary>
	/// Flips the direction, then inverts every clip. The current clip keeps its time so the ant
	/// walks back from where it stopped, and the others have their time reset.
	/// </summary>
	public void InvertDirectionAfterCollisionWithAnt()
	{
		InvertDirection();
		
		for (int i = 0; i < WalkClips.Length; ++i)
		{
			if (m_CurrentClipName == WalkClips[i])
			{
				InvertClipExcludingTimeReset( WalkClips[i] );
			}
			else
			{
				InvertClipIncludingTimeReset( WalkClips[i] );
			}
		}
	}
	
	/// <summary>
	/// Maps the playing clip's name to its id; an unknown name gives 0, the same as path 01.
	/// </summary>
	public int GetCurrentClipId()
	{
		string clipName = GetCurrentClipName();
		int id = 0;
		
		if (clipName == CLIP_PATH01)
		{
			id = 0;
		}
		else if (clipName == CLIP_PATH12)
		{
			id = 1;
		}
		else if (clipName == CLIP_PATH23)
		{
			id = 2;
		}
		else if (clipName == CLIP_PATH36)
		{
			id = 3;
		}
		else if (clipName == CLIP_PATH37)
		{
			id = 4;
		}
		else if (clipName == CLIP_PATH41)
		{
			id = 5;
		}
		else if (clipName == CLIP_PATH42)
		{
			id = 6;
		}
		else if (clipName == CLIP_PATH65)
		{
			id = 7;
		}
		else if (clipName == CLIP_PATH68)
		{
			id = 8;
		}
		else if (clipName == CLIP_PATH74)
		{
			id = 9;
		}
		else if (clipName == CLIP_PATH76)
		{
			id = 10;
		}

		return id;
	}

	public int GetCurrentClipId(string name)
	{
		int id = 0;
		
		if (name == CLIP_PATH01)
		{
			id = 0;
		}
		else if (name == CLIP_PATH12)
		{
			id = 1;
		}
		else if (name == CLIP_PATH23)
		{
			id = 2;
		}
		else if (name == CLIP_PATH36)
		{
			id = 3;
		}
		else if (name == CLIP_PATH37)
		{
			id = 4;
		}
		else if (name == CLIP_PATH41)
		{
			id = 5;
		}
		else if (name == CLIP_PATH42)
		{
			id = 6;
		}
		else if (name == CLIP_PATH65)
		{
			id = 7;
		}
		else if (name == CLIP_PATH68)
		{
			id = 8;
		}
		else if (name == CLIP_PATH74)
		{
			id = 9;
		}
		else if (name == CLIP_PATH76)
		{
			id = 10;
		}
		
		return id;
	}

	/// <summary>
	/// Inverse of the id mapping; ids outside 0–10 give an empty string.
	/// </summary>
	public string GetClipName(int id)
	{
		string name = "";
		
		if (id == 0)
		{
			name = CLIP_PATH01;
		}
		else if (id == 1)
		{
			name = CLIP_PATH12;
		}
		else if (id == 2)
		{
			name = CLIP_PATH23;
		}
		else if (id == 3)
		{
			name = CLIP_PATH36;
		}
		else if (id == 4)
		{
			name = CLIP_PATH37;
		}
		else if (id == 5)
		{
			name = CLIP_PATH41;
		}
		else if (id == 6)
		{
			name = CLIP_PATH42;
		}
		else if (id == 7)
		{
			name = CLIP_PATH65;
		}
		else if (id == 8)
		{
			name = CLIP_PATH68;
		}
		else if (id == 9)
		{
			name = CLIP_PATH74;
		}
		else if (id == 10)
		{
			name = CLIP_PATH76;
		}			
		
		return name;
	}
}
