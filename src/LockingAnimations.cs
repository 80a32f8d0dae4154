/*
 * Drives an ant mesh's Unity Animation component. It picks a walk clip from what the parent ant
 * carries, plays the idle, annoyed and rotation clips, and records the last clip it started in
 * m_CurrentClip. OnInitialize runs BuildEvents, which hooks end-of-clip callbacks: walk and idle
 * restart themselves, while annoyed and rotation report to Parent. Those callbacks only exist once
 * OnInitialize has run. Read and Write keep a single string slot in the save stream.
 */
using UnityEngine;

public class AntMeshAnimations : AnimationHandler 
{
	public const string CLIP_ANNOYED = "Annoyed";
	public const string CLIP_HIT_Z_KORKA = "HitZKorka";
	public const string CLIP_IDLE = "Idle";
	public const string CLIP_ODKLADANIE = "Odkladanie";
	public const string CLIP_PODNOSZENIE_FLY = "PodnoszenieIfly";
	public const string CLIP_WALK = "Walk";
	public const string CLIP_WALK_Z_IGLA = "WalkZIgla";
	public const string CLIP_WALK_Z_KORKIEM = "WalkZKorkiem";
	public const string CLIP_WALK_ZWIECHA = "Zwiecha";
	public const string CLIP_ROTATION = "Obrot";

	public ZegarAnt Parent = null;

	/// <summary>
	/// Name of the last clip started by the Play methods. It is empty until the first one, so the
	/// first walk clip is started with a direct Play instead of a cross-fade.
	/// </summary>
	private string m_CurrentClip = string.Empty;

	// ustawiamy eventy dla obsługi konca animacji z clipu animation
	private void BuildEvents()
	{
		BuildOnFinishedEvent(CLIP_WALK,          "OnWalkClipFinished",     0.99f);
		BuildOnFinishedEvent(CLIP_WALK_Z_IGLA,   "OnWalkClipFinished",     0.99f);
		BuildOnFinishedEvent(CLIP_WALK_Z_KORKIEM,"OnWalkClipFinished",     0.99f);
		BuildOnFinishedEvent(CLIP_IDLE,          "OnIdleClipFinished",     0.99f);
		BuildOnFinishedEvent(CLIP_ANNOYED,       "OnAnnoyedClipFinished",  0.99f);
		BuildOnFinishedEvent(CLIP_ROTATION,      "OnRotationClipFinished", 0.99f);
	}
	
	/// <summary>
	/// Every walk variant ends here and goes back through PlayWalkClip, which checks the carried
	/// item again, so a change of load switches the clip at the next loop.
	/// </summary>
	public void OnWalkClipFinished()
	{
		PlayWalkClip();
	}
	
	public void OnAnnoyedClipFinished()
	{
		Parent.OnAnnoyedClipFinished();
	}
	
	public void OnRotationClipFinished()
	{
		// Parent is told first, then the walk resumes.
		Parent.OnRotationClipFinished();
		PlayWalkClip();
	}
	
	public void OnIdleClipFinished()
	{
		PlayIdleClip();
	}
	
	/// <summary>
	/// Picks WalkZKorkiem for a working ant carrying CORK, WalkZIgla for STALK, and plain Walk
	/// otherwise or for any other ant type. The cast below relies on a WORKING_ANT parent being a
	/// WorkingAntNPC.
	/// </summary>
	public void PlayWalkClip()
	{
		if ( Parent.Type == AntType.WORKING_ANT )
		{
			WorkingAntNPC workingAnt = (WorkingAntNPC)Parent; 	
			if ( workingAnt.CarryingStuff == WorkingAntNPC.AntStuff.CORK )
			{
				Animation myAnimation = GetComponent<Animation>();

				// Cross-fades only when switching away from a different, already known clip. For
				// example, Idle to WalkZKorkiem cross-fades, while WalkZKorkiem to WalkZKorkiem
				// just rewinds and plays.
				if(m_CurrentClip != string.Empty && m_CurrentClip != CLIP_WALK_Z_KORKIEM)
				{
					myAnimation.Rewind();
					CrossFadeToClip2(CLIP_WALK_Z_KORKIEM);
				}
				else
				{
					myAnimation.Rewind();
					myAnimation.Play(CLIP_WALK_Z_KORKIEM);				
				}
				
				m_CurrentClip = CLIP_WALK_Z_KORKIEM;
			}
			else if ( workingAnt.CarryingStuff == WorkingAntNPC.AntStuff.STALK )
			{
				Animation myAnimation = GetComponent<Animation>();

				if(m_CurrentClip != string.Empty && m_CurrentClip != CLIP_WALK_Z_IGLA)
				{
					myAnimation.Rewind();
					CrossFadeToClip2(CLIP_WALK_Z_IGLA);
				}
				else
				{
					myAnimation.Rewind();
					myAnimation.Play(CLIP_WALK_Z_IGLA);					
				}

				m_CurrentClip = CLIP_WALK_Z_IGLA;
			}
			else
			{
				Animation myAnimation = GetComponent<Animation>();

				if(m_CurrentClip != string.Empty && m_CurrentClip != CLIP_WALK)
				{
					myAnimation.Rewind();
					CrossFadeToClip2(CLIP_WALK);
				}
				else
				{
					myAnimation.Rewind();
					myAnimation.Play(CLIP_WALK);
				}

				m_CurrentClip = CLIP_WALK;
			}
		}
		else
		{
			Animation myAnimation = GetComponent<Animation>();

			if(m_CurrentClip != string.Empty && m_CurrentClip != CLIP_WALK)
			{
				myAnimation.Rewind();
				CrossFadeToClip2(CLIP_WALK);
			}
			else
			{
				myAnimation.Rewind();
				myAnimation.Play(CLIP_WALK);
			}

			m_CurrentClip = CLIP_WALK;
		}
	}
	
	public void PlayIdleClip()
	{
		Animation myAnimation = GetComponent<Animation>();
		
		myAnimation.Rewind();
		myAnimation.Play(CLIP_IDLE);

		m_CurrentClip = CLIP_IDLE;
	}
	
	public void PlayAnnoyedClip()
	{
		// Parent is notified before the annoyed clip starts.
		Parent.OnPlayAnnoyedClip();
		Animation myAnimation = GetComponent<Animation>();
		
		myAnimation.Rewind();
		myAnimation.Play(CLIP_ANNOYED);

		m_CurrentClip = CLIP_ANNOYED;
	}
	
	public void PlayRotationClip()
	{
		Animation myAnimation = GetComponent<Animation>();

		myAnimation.Rewind();
		myAnimation.Play(CLIP_ROTATION);

		m_CurrentClip = CLIP_ROTATION;
	}
	
	public void OnInitialize()
	{
		BuildEvents();
	}
	
	public void Read(GameBinaryReader reader)
	{
		// The value is read and discarded, but it must still be consumed so the later fields in
		// the stream stay aligned with Write.
		reader.ReadString();
	}
	
	public void Write(GameBinaryWriter writer)
	{
		// An empty string is always written, which keeps the layout Read expects.
		string strValue = string.Empty;

		writer.Write(strValue);
	}
}
