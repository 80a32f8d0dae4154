/*
 * Moves a camera to follow a target Transform inside rectangular bounds, in either orthographic or
 * perspective mode. The bounds (xMin..yMax) are rebuilt in two cases. When the orthographic size
 * changes, they come from orthoConfig and the camera aspect. When the perspective Z changes, they
 * are interpolated from perspConfig and the aspect table picked in Awake. Each Update runs
 * CameraUpdate, which refreshes bounds, steps toward the target with a per-frame Lerp or a timed
 * SmoothStep look, optionally animates zoom along Z, and then shifts moveablePlanes by the
 * camera's position within the bounds. Initialize should run after configuration so the bounds,
 * ortho size and lastZ exist before following starts.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Adventure/Adventure Camera")]
public class AdventureCamera : MonoBehaviour
{
	/// <summary>
	/// Lerp eases toward the target by deltaTime*followSpeed every frame; SmothStep interpolates
	/// from startLook to the target as followTime runs from 0 to 1.
	/// </summary>
	public enum FollowType : int { Lerp, SmothStep }
	/// <summary>
	/// While ZoomIn or ZoomOut is active, zoomTime drives Z instead of the normal follow.
	/// </summary>
	public enum ZoomState : int { None, ZoomIn, ZoomOut }

	public bool updateEnabled;
	/// <summary>
	/// When null, CameraUpdate skips FollowTarget; LocalFollowTarget and OnlyLocalFollowTarget need
	/// it set.
	/// </summary>
	public Transform followTarget;
	/// <summary>
	/// Target world positions are converted into this transform's local space, which is compared
	/// against the camera's localPosition.
	/// </summary>
	public Transform cameraPlane;
	/// <summary>
	/// When false, ClampByCameraBoundaryZ passes zoom values through unchanged.
	/// </summary>
	public bool clampZoomValue = true;

	public OrthoConfig orthoConfig;
	/// <summary>
	/// Multiplies deltaTime in the ortho size Lerp; SetOrthoSpeed keeps it in 0..10.
	/// </summary>
	private float orthoSpeed = 1f;

	/// <summary>
	/// Written by DetectAspectRatio; selects which aspect_* table supplies the perspective x
	/// limits.
	/// </summary>
	public CameraAspect perspAspect;
	/// <summary>
	/// Holds the allowed Z range and the Y limits at each end of it; x limits come from the aspect
	/// tables.
	/// </summary>
	public PerspConfig perspConfig;
	public Aspect_16_9 aspect_16_9;
	public Aspect_16_96 aspect_16_96;
	public Aspect_16_10 aspect_16_10;
	public Aspect_4_3 aspect_4_3;
	public Aspect_3_2 aspect_3_2;

	public bool XAxisMovePossible;
	public bool YAxisMovePossible;
	public bool ZAxisMovePossible;
	/// <summary>
	/// Awake replaces null with an empty array, so the loops in UpdateMoveablePlanes can run.
	/// </summary>
	public MoveableItem[] moveablePlanes;

	[Serializable]
	public class OrthoConfig
	{
		public float orthoXMin;
		public float orthoXMax;
		public float orthoYMin;
		public float orthoYMax;
		public float orthoSizeMin;
		public float orthoSizeMax;
	}

	[Serializable]
	public class PerspConfig
	{
		public float Persp_ZMin;
		public float Persp_ZMax;
		public float Persp_ZMin_YMin;
		public float Persp_ZMin_YMax;
		public float Persp_ZMax_YMin;
		public float Persp_ZMax_YMax;
	}

	[Serializable]
	public class Aspect_16_9
	{
		public float Persp_ZMin_XMin;
		public float Persp_ZMin_XMax;
		public float Persp_ZMax_XMin;
		public float Persp_ZMax_XMax;
	}

	[Serializable]
	public class Aspect_16_96
	{
		public float Persp_ZMin_XMin;
		public float Persp_ZMin_XMax;
		public float Persp_ZMax_XMin;
		public float Persp_ZMax_XMax;
	}

	[Serializable]
	public class Aspect_16_10
	{
		public float Persp_ZMin_XMin;
		public float Persp_ZMin_XMax;
		public float Persp_ZMax_XMin;
		public float Persp_ZMax_XMax;
	}

	[Serializable]
	public class Aspect_4_3
	{
		public float Persp_ZMin_XMin;
		public float Persp_ZMin_XMax;
		public float Persp_ZMax_XMin;
		public float Persp_ZMax_XMax;
	}

	[Serializable]
	public class Aspect_3_2
	{
		public float Persp_ZMin_XMin;
		public float Persp_ZMin_XMax;
		public float Persp_ZMax_XMin;
		public float Persp_ZMax_XMax;
	}

	internal class AspectInfo
	{
		internal CameraAspect e_aspect;
		internal float aspect;
	}

	/// <summary>
	/// Current limits for the camera's local x and y, rebuilt by CalcXYBoundaries or
	/// UpdateOrtographicBounds.
	/// </summary>
	private float xMin;
	private float xMax;
	private float yMin;
	private float yMax;
	
	/// <summary>
	/// Added to the target's world position in LocalFollowTarget; its z also offsets the zoom, Z
	/// and size targets.
	/// </summary>
	public Vector3 cameraDisplacement;
	
	private float followSpeed = 3f;
	/// <summary>
	/// Negative infinity marks "no size requested yet"; Initialize checks it to choose the camera's
	/// current size instead.
	/// </summary>
	private float targetOrthoSize = float.NegativeInfinity;
	
	/// <summary>
	/// Stays 0 (4:3) unless a later entry is strictly closer.
	/// </summary>
	private int currentAspectIdx = 0;
	private Vector3 targetPosition;

	/// <summary>
	/// Because the search uses strict &lt;, an exact tie keeps the earlier entry.
	/// </summary>
	private static AspectInfo[] _aspects = new AspectInfo[5]
	{
		new AspectInfo { aspect = (float)(4.0f / 3.0f), e_aspect = CameraAspect.ASPECT_4_3 },
		new AspectInfo { aspect = (float)(3.0f / 2.0f), e_aspect = CameraAspect.ASPECT_3_2 },
		new AspectInfo { aspect = (float)(16.0f / 10.0f), e_aspect = CameraAspect.ASPECT_16_10 },
		new AspectInfo { aspect = (float)(16.0f / 9.0f), e_aspect = CameraAspect.ASPECT_16_9 },
		new AspectInfo { aspect = (float)(16.0f / 9.6f), e_aspect = CameraAspect.ASPECT_16_96 }
	};
	
	/// <summary>
	/// Runs before Initialize, so perspAspect is already known when bounds are first computed.
	/// </summary>
	private void Awake()
	{
		if(moveablePlanes == null)
		{
			moveablePlanes = new MoveableItem[0];
		}
		
		DetectAspectRatio();
	}
	
	/// <summary>
	/// Picks the entry with the smallest absolute difference from camera.aspect. Example: aspect
	/// 1.7 gives differences 0.367, 0.2, 0.1, 0.078 and 0.033, so 16:9.6 (about 1.667) wins.
	/// </summary>
	private void DetectAspectRatio()
	{
		float currentAspect = this.camera.aspect;
		float minDifference = Mathf.Abs(currentAspect - _aspects[0].aspect);
		
		for (int idx = 1; idx < _aspects.Length; ++idx)
		{
			float difference = Mathf.Abs(currentAspect - _aspects[idx].aspect);
			if(difference < minDifference)
			{
				minDifference = difference;
				currentAspectIdx = idx;
			}
		}
		
		perspAspect = _aspects[currentAspectIdx].e_aspect;

		if (DebuggerLog.AdventureScene) Debug.Log(string.Format("Current aspect id {0}, value {1}", currentAspectIdx, perspAspect));
	}

	/// <summary>
	/// Clamps the main camera's local x and y to the bounds on enabled axes and writes them back.
	/// The camera's fraction across each range then places every enabled plane between its own min
	/// and max, scaled by planesFactor. Example: bounds -10..10 and camera x 5 give percent 0.75; a
	/// plane range of -2..2 with factor 1 puts the plane at x 1.
	/// </summary>
	private void UpdateMoveablePlanes()
	{
		var heroPosition = (Camera.main as Camera).transform.localPosition;

		if (XAxisMovePossible)
		{
			heroPosition.x = Mathf.Clamp(heroPosition.x, xMin, xMax);
		
			float percent = Mathf.InverseLerp(xMin, xMax, heroPosition.x);
		
			for (int i = 0; i < moveablePlanes.Length; i++)
			{
				if(moveablePlanes[i].XAxisMovePossible)
				{
					Vector3 planePos = moveablePlanes[i].obj.localPosition;
					
					// planesFactorX starts at 0 and is set only by UpdateOrtographicBounds or
					// OnCameraChangedToPerspective; while it is 0, this places the plane at x 0.
					planePos.x = Mathf.Lerp(moveablePlanes[i].xMin * planesFactorX, moveablePlanes[i].xMax * planesFactorX, percent);
					
					moveablePlanes[i].obj.localPosition = planePos;
				}
			}
		}

		if (YAxisMovePossible)
		{
			heroPosition.y = Mathf.Clamp(heroPosition.y, yMin, yMax);
			
			float percentY = Mathf.InverseLerp(yMin, yMax, heroPosition.y);
			
			for (int i = 0; i < moveablePlanes.Length; i++)
			{
				if(moveablePlanes[i].YAxisMovePossible)
				{
					Vector3 planePosition = moveablePlanes[i].obj.localPosition;
					
					planePosition.y = Mathf.Lerp(moveablePlanes[i].yMin * planesFactorY, moveablePlanes[i].yMax * planesFactorY, percentY);
					
					moveablePlanes[i].obj.localPosition = planePosition;
				}
			}
		}

		(Camera.main as Camera).transform.localPosition = heroPosition;
	}

	/// <summary>
	/// Clamps the camera Z into perspConfig's range and writes it back. The Z's fraction through
	/// that range is then used to interpolate every limit. Example: range -20..-5 and z -10 give
	/// percent 2/3; with the table's ZMin_XMin -4 and ZMax_XMin -10, xMin becomes -8.
	/// </summary>
	void CalcXYBoundaries()
	{
		var heroPosition = (Camera.main as Camera).transform.localPosition;
		heroPosition.z = Mathf.Clamp(heroPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
		(Camera.main as Camera).transform.localPosition = heroPosition;

		float percent = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, heroPosition.z);

		float Persp_xMin_ZMin = 0f;
		float Persp_xMax_ZMin = 0f;
		float Persp_xMin_ZMax = 0f;
		float Persp_xMax_ZMax = 0f;

		// If perspAspect matches none of these branches, all four values stay 0 and the x range
		// collapses to 0.
		if (perspAspect == CameraAspect.ASPECT_16_9)
		{
			Persp_xMin_ZMin = aspect_16_9.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_9.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_9.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_9.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_16_96)
		{
			Persp_xMin_ZMin = aspect_16_96.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_96.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_96.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_96.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_16_10)
		{
			Persp_xMin_ZMin = aspect_16_10.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_10.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_10.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_10.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_4_3)
		{
			Persp_xMin_ZMin = aspect_4_3.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_4_3.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_4_3.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_4_3.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_3_2) 
		{
			Persp_xMin_ZMin = aspect_3_2.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_3_2.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_3_2.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_3_2.Persp_ZMax_XMax;
		}
	
		// xMin interpolates the table's two XMin values across Z, and xMax interpolates its two
		// XMax values.
		xMin = Mathf.Lerp(Persp_xMin_ZMin, Persp_xMax_ZMin, percent);
		xMax = Mathf.Lerp(Persp_xMin_ZMax, Persp_xMax_ZMax, percent);
	
		yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, percent);
		yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, percent);
	}

	/// <summary>
	/// Snaps the main camera to the current left bound, keeping y and z; the next follow step
	/// starts from there.
	/// </summary>
	public void ToMin()
	{
		(Camera.main as Camera).transform.localPosition =
			new Vector3(xMin, (Camera.main as Camera).transform.localPosition.y, (Camera.main as Camera).transform.localPosition.z);
	}

	/// <summary>
	/// Counterpart of ToMin for the right bound.
	/// </summary>
	public void ToMax()
	{
		(Camera.main as Camera).transform.localPosition =
			new Vector3(xMax, (Camera.main as Camera).transform.localPosition.y, (Camera.main as Camera).transform.localPosition.z);
	}

	/// <summary>
	/// Clamps the main camera's size into range without rebuilding the bounds.
	/// </summary>
	void UpdateOrtographicSize()
	{
		Camera.main.orthographicSize = Mathf.Clamp(
			Camera.main.orthographicSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
	}
	
	/// <summary>
	/// With ExecuteInEditMode this also runs in the editor.
	/// </summary>
	public void Update()
	{
		CameraUpdate();
	}
	
	/// <summary>
	/// Centres x and y at 0 and clamps Z into perspConfig's range. In ortho mode it applies the
	/// pending or current size, which also rebuilds the bounds. In perspective mode it adds
	/// cameraDisplacement.z and computes the bounds. It then snaps to the target and records lastZ,
	/// so CameraUpdate does not rebuild the bounds again next frame.
	/// </summary>
	public void Initialize()
	{
		gameObject.transform.localPosition =
			new Vector3(0, 0,
			            Mathf.Clamp(gameObject.transform.localPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax));
		
		if (this.camera.orthographic)
		{
			if (float.IsNegativeInfinity(targetOrthoSize))
			{
				SetOrthographicSize(this.camera.orthographicSize);
			}
			else
			{
				SetOrthographicSize(targetOrthoSize);
			}
		}
		else
		{
			targetPosition = gameObject.transform.localPosition;
			targetPosition.z += cameraDisplacement.z;
			gameObject.transform.localPosition = targetPosition;
			OnCameraChangedToPerspective();
		}

		SetOnFollowTargetNow();
		
		lastZ = gameObject.transform.localPosition.z;
	}
	
	/// <summary>
	/// With now, the clamped size is applied at once, the mode drops back to Lerp, and the bounds
	/// are rebuilt; otherwise only the target changes and CameraUpdate eases toward it.
	/// </summary>
	public void SetOrthographicSize(float orthoSize, bool now = true)
	{
		if (now)
		{
			followType = FollowType.Lerp;
			orthoSize = Mathf.Clamp(orthoSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
			
			targetOrthoSize = orthoSize;
			this.camera.orthographicSize = orthoSize;
			
			OnOrthographicSizeChanged();
		}
		else
		{
			LerpToOrthograficSize(orthoSize);
		}
	}

	/// <summary>
	/// Only stores the clamped goal; the actual size changes in CameraUpdate or FollowTarget.
	/// </summary>
	public void LerpToOrthograficSize(float orthoSize)
	{
		targetOrthoSize = Mathf.Clamp(orthoSize, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
	}

	public void SetOrthoSpeed(float speed)
	{
		orthoSpeed = Mathf.Clamp(speed, 0f, 10f);
	}
	
	/// <summary>
	/// Perspective Z when the bounds were last rebuilt.
	/// </summary>
	private float lastZ;
	/// <summary>
	/// Progress of a LookAt move; it grows by deltaTime*lookSpeed and stops advancing once it
	/// reaches 1.
	/// </summary>
	private float followTime;
	private FollowType followType;
	/// <summary>
	/// Camera local position captured by LookAt; it is the fixed start of every SmoothStep.
	/// </summary>
	private Vector3 startLook;
	
	private float lookSpeed;
	public float LookSpeedValue
	{
		get { return lookSpeed; }
		set { lookSpeed = value; }
	}

	private void CameraUpdate()
	{
		//Ortho size has been changed somehow
		//we must relocate it to value from OnOrthographicSizeChanged()
		if (this.camera.orthographic)
		{
			// Example: size 5, target 7, deltaTime 0.02 and orthoSpeed 1 step the size to 5.04.
			// The bounds are rebuilt on every frame that the size differs from targetOrthoSize.
			if (!Mathf.Approximately(this.camera.orthographicSize, targetOrthoSize))
			{
				if (followType == FollowType.Lerp)
				{
						this.camera.orthographicSize = Mathf.Lerp(this.camera.orthographicSize, targetOrthoSize + cameraDisplacement.z, Time.deltaTime * orthoSpeed);
				}
				
				OnOrthographicSizeChanged();
			}
		}
		else
		{
			// Perspective bounds depend only on Z, so they are rebuilt only when Z has moved.
			if (lastZ != gameObject.transform.localPosition.z)
			{
				OnPerspectiveCameraChangedZ();
				
				lastZ = gameObject.transform.localPosition.z;
			}
		}

		if (followTarget != null)
		{
			FollowTarget();
		}
		
		// Planes are updated even when there is no target.
		UpdateMoveablePlanes();
	}
	
	/// <summary>
	/// Jumps straight to the clamped target using the bounds already computed. Z is set to
	/// cameraDisplacement.z clamped into range, ignoring the target's own depth.
	/// </summary>
	public void SetOnFollowTargetNow()
	{
		if (followTarget != null)
		{
			Vector3 followPosition = LocalFollowTarget;
			
			targetPosition = gameObject.transform.localPosition;
			targetPosition.x = followPosition.x;
			targetPosition.x = Mathf.Clamp(targetPosition.x, xMin, xMax);
			targetPosition.y = followPosition.y;
			targetPosition.y = Mathf.Clamp(targetPosition.y, yMin, yMax);
			targetPosition.z = 0f + cameraDisplacement.z;
			targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
			
			gameObject.transform.localPosition = targetPosition;
		}
	}
	
	/// <summary>
	/// Cancels any look or zoom value by returning to Lerp with zoomLook 0; with now, it also snaps
	/// immediately.
	/// </summary>
	public void SetFollowTarget(Transform followTarget, bool now = false)
	{
		this.followTarget = followTarget;
		followType = FollowType.Lerp;
		zoomLook = 0f;
		if (now)
		{
			SetOnFollowTargetNow();
		}
	}
	
	/// <summary>
	/// Unlike SetFollowSpeed, this stores followSpeed without clamping it.
	/// </summary>
	public void SetFollowTarget(Transform followTarget, float followSpeed, bool now = false)
	{
		this.followTarget = followTarget;
		this.followSpeed = followSpeed;
		followType = FollowType.Lerp;
		zoomLook = 0f;
		if (now)
		{
			SetOnFollowTargetNow();
		}
	}
	
	public void SetFollowSpeed(float speed)
	{
		followSpeed = Mathf.Clamp(speed, 0f, 10f);
	}

	/// <summary>
	/// True from LookAt until followTime reaches 1.
	/// </summary>
	private bool isAproachingAt;
	public bool IsAproachingAt
	{
		get { return isAproachingAt; }
	}
	
	/// <summary>
	/// Goal Z in perspective mode, or a size in ortho mode, used by looks and by Lerp Z following;
	/// 0 means none requested.
	/// </summary>
	private float zoomLook;
	public float ZoomValue
	{
		get { return zoomLook; }
		set { zoomLook = value; }
	}
	private float startOrthoSize;
	private bool isAbsolute;
	
	/// <summary>
	/// In ortho mode the value is treated as a size and clamped to the size range; in perspective
	/// mode it is treated as Z.
	/// </summary>
	private float ClampByCameraBoundaryZ(float zoomValue)
	{
		if (!clampZoomValue)
		{
			return zoomValue;
		}

		if (this.camera.isOrthoGraphic)
		{
			return Mathf.Clamp(zoomValue, orthoConfig.orthoSizeMin, orthoConfig.orthoSizeMax);
		}
		
		return Mathf.Clamp(zoomValue, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
	}
	
	/// <summary>
	/// Starts a SmoothStep move from the current position that lasts 1/lookSpeed seconds (lookSpeed
	/// 2 gives 0.5 s). With absolute, cameraDisplacement is ignored for the target and the zoom.
	/// </summary>
	public void LookAt(Transform followTarget, float zoom = 0f, float lookSpeed = 1f, bool absolute = false)
	{
		this.followTarget = followTarget;
		this.lookSpeed = lookSpeed;
		
		followType = FollowType.SmothStep;
		
		// A zoom of 0 is left unclamped; in perspective mode Z then heads toward
		// cameraDisplacement.z, and in ortho mode targetOrthoSize is kept.
		if (zoom != 0f)
		{
			zoom = ClampByCameraBoundaryZ(zoom);
		}

		zoomLook = zoom;
		startLook = gameObject.transform.localPosition;
		isAbsolute = absolute;
		if (this.camera.isOrthoGraphic)
		{
			startOrthoSize = this.camera.orthographicSize;
			if (zoom != 0f)
			{
				targetOrthoSize = zoom;
			}
		}
		isAproachingAt = true;
		followTime = 0f;
	}
	
	/// <summary>
	/// Computes the bounds for the destination zoom rather than the current one, into locals that
	/// shadow the fields so the stored bounds stay untouched. In ortho mode the config x range is
	/// widened by orthoSizeMax*16/9 and narrowed by zoom*aspect. Example: orthoXMin 0 and
	/// orthoSizeMax 9 give -16; zoom 5 at aspect 1.6 gives xMin -8.
	/// </summary>
	private Vector3 ClampedLookTarget(Vector3 position, float zoom)
	{
		float xMin;
		float xMax;
		float yMin;
		float yMax;
		
		if (this.camera.isOrthoGraphic)
		{
			float castedOurthoMax = (float)((float)16.0f / (float)9.0f);
			
			float xMin_results = (orthoConfig.orthoXMin - orthoConfig.orthoSizeMax * castedOurthoMax);
			float xMax_results = (orthoConfig.orthoXMax + orthoConfig.orthoSizeMax * castedOurthoMax);
			
			xMin = xMin_results + zoom * this.camera.aspect;
			xMax = xMax_results - zoom * this.camera.aspect;
			
			yMin = orthoConfig.orthoYMin - orthoConfig.orthoSizeMax + zoom;
			yMax = orthoConfig.orthoYMax + orthoConfig.orthoSizeMax - zoom;
		}
		else
		{
			float percent = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, zoom);

			float Persp_xMin_ZMin = 0f;
			float Persp_xMax_ZMin = 0f;
			float Persp_xMin_ZMax = 0f;
			float Persp_xMax_ZMax = 0f;

			if (perspAspect == CameraAspect.ASPECT_16_9)
			{
				Persp_xMin_ZMin = aspect_16_9.Persp_ZMin_XMin;
				Persp_xMax_ZMin = aspect_16_9.Persp_ZMax_XMin;
				Persp_xMin_ZMax = aspect_16_9.Persp_ZMin_XMax;
				Persp_xMax_ZMax = aspect_16_9.Persp_ZMax_XMax;
			}
			else if (perspAspect == CameraAspect.ASPECT_16_96)
			{
				Persp_xMin_ZMin = aspect_16_96.Persp_ZMin_XMin;
				Persp_xMax_ZMin = aspect_16_96.Persp_ZMax_XMin;
				Persp_xMin_ZMax = aspect_16_96.Persp_ZMin_XMax;
				Persp_xMax_ZMax = aspect_16_96.Persp_ZMax_XMax;
			}
			else if (perspAspect == CameraAspect.ASPECT_16_10)
			{
				Persp_xMin_ZMin = aspect_16_10.Persp_ZMin_XMin;
				Persp_xMax_ZMin = aspect_16_10.Persp_ZMax_XMin;
				Persp_xMin_ZMax = aspect_16_10.Persp_ZMin_XMax;
				Persp_xMax_ZMax = aspect_16_10.Persp_ZMax_XMax;
			}
			else if (perspAspect == CameraAspect.ASPECT_4_3)
			{
				Persp_xMin_ZMin = aspect_4_3.Persp_ZMin_XMin;
				Persp_xMax_ZMin = aspect_4_3.Persp_ZMax_XMin;
				Persp_xMin_ZMax = aspect_4_3.Persp_ZMin_XMax;
				Persp_xMax_ZMax = aspect_4_3.Persp_ZMax_XMax;
			}
			else if (perspAspect == CameraAspect.ASPECT_3_2) 
			{
				Persp_xMin_ZMin = aspect_3_2.Persp_ZMin_XMin;
				Persp_xMax_ZMin = aspect_3_2.Persp_ZMax_XMin;
				Persp_xMin_ZMax = aspect_3_2.Persp_ZMin_XMax;
				Persp_xMax_ZMax = aspect_3_2.Persp_ZMax_XMax;
			}
		
			xMin = Mathf.Lerp(Persp_xMin_ZMin, Persp_xMax_ZMin, percent);
			xMax = Mathf.Lerp(Persp_xMin_ZMax, Persp_xMax_ZMax, percent);
		
			yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, percent);
			yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, percent);
		}
		
		position.x = Mathf.Clamp(position.x, xMin, xMax);
		position.y = Mathf.Clamp(position.y, yMin, yMax);
		// Z is clamped to the perspective range in both modes.
		position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
		
		return position;
	}

	#region ZoomTo
	private ZoomState zoomState;
	/// <summary>
	/// zoomStart is the Z when SetZoomIn ran, and zoomEnd is the clamped zoom goal.
	/// </summary>
	private float zoomStart;
	private float zoomEnd;
	/// <summary>
	/// Half the caller's speed, so a zoom lasts 2/speed seconds; speed 1 gives 2 s.
	/// </summary>
	private float zoomSpeed;
	private float zoomTime;
	private bool isZooming;
	public bool IsZooming
	{
		get { return isZooming; }
	}
	
	/// <summary>
	/// isZooming becomes true only when ZAxisMovePossible, because zoomTime advances only inside
	/// that branch of FollowTarget. After finishing, the state stays ZoomIn and Z holds at
	/// zoomEnd+cameraDisplacement.z until SetZoomOut.
	/// </summary>
	public void SetZoomIn(Transform zoomTarget, float zoomValue, float zoomSpeed)
	{
		zoomState = ZoomState.ZoomIn;
		
		zoomValue = ClampByCameraBoundaryZ(zoomValue);
		
		zoomTime = 0f;
		this.zoomSpeed = 0.5f * zoomSpeed;
		this.followTarget = zoomTarget;
		this.zoomStart = gameObject.transform.localPosition.z;
		this.zoomEnd = zoomValue;
		
		this.isZooming = ZAxisMovePossible;
	}
	
	/// <summary>
	/// Animates Z from zoomEnd, not from the current Z, back to cameraDisplacement.z, and retargets
	/// the current hero, which must exist. When it finishes, the state returns to None.
	/// </summary>
	public void SetZoomOut(float zoomSpeed)
	{
		zoomState = ZoomState.ZoomOut;
		this.followTarget = AdventureScene.Instance.CurrentHero.transform;
		
		zoomTime = 0f;
		this.zoomSpeed = 0.5f * zoomSpeed;
		this.isZooming = ZAxisMovePossible;
	}

	/// <summary>
	/// Same perspective clamp as ClampedLookTarget, evaluated at the zoom goal, so the x and y aim
	/// matches the framing at the end of the zoom.
	/// </summary>
	Vector3 ClampedZoomTarget(Vector3 position, float zoom)
	{
		float percent = Mathf.InverseLerp(perspConfig.Persp_ZMin, perspConfig.Persp_ZMax, zoom);

		float Persp_xMin_ZMin = 0f;
		float Persp_xMax_ZMin = 0f;
		float Persp_xMin_ZMax = 0f;
		float Persp_xMax_ZMax = 0f;

		if (perspAspect == CameraAspect.ASPECT_16_9)
		{
			Persp_xMin_ZMin = aspect_16_9.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_9.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_9.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_9.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_16_96)
		{
			Persp_xMin_ZMin = aspect_16_96.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_96.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_96.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_96.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_16_10)
		{
			Persp_xMin_ZMin = aspect_16_10.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_16_10.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_16_10.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_16_10.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_4_3)
		{
			Persp_xMin_ZMin = aspect_4_3.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_4_3.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_4_3.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_4_3.Persp_ZMax_XMax;
		}
		else if (perspAspect == CameraAspect.ASPECT_3_2) 
		{
			Persp_xMin_ZMin = aspect_3_2.Persp_ZMin_XMin;
			Persp_xMax_ZMin = aspect_3_2.Persp_ZMax_XMin;
			Persp_xMin_ZMax = aspect_3_2.Persp_ZMin_XMax;
			Persp_xMax_ZMax = aspect_3_2.Persp_ZMax_XMax;
		}
	
		float xMin = Mathf.Lerp(Persp_xMin_ZMin, Persp_xMax_ZMin, percent);
		float xMax = Mathf.Lerp(Persp_xMin_ZMax, Persp_xMax_ZMax, percent);
		
		float yMin = Mathf.Lerp(perspConfig.Persp_ZMin_YMin, perspConfig.Persp_ZMax_YMin, percent);
		float yMax = Mathf.Lerp(perspConfig.Persp_ZMin_YMax, perspConfig.Persp_ZMax_YMax, percent);

		position.x = Mathf.Clamp(position.x, xMin, xMax);
		position.y = Mathf.Clamp(position.y, yMin, yMax);
		position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
		
		return position;
	}
	#endregion
	
	/// <summary>
	/// Chooses an aim point by mode: ZoomIn clamps it at zoomEnd, a look clamps it at its zoom, and
	/// plain follow clamps it to the current bounds. Each enabled axis then moves toward that aim,
	/// and the result is written back once.
	/// </summary>
	private void FollowTarget()
	{
		Vector3 target;
		
		if (zoomState == ZoomState.ZoomIn)
		{
			target = ClampedZoomTarget(LocalFollowTarget, zoomEnd);
		}
		else if (followType == FollowType.SmothStep)
		{
			if(!isAbsolute) {
				target = ClampedLookTarget(LocalFollowTarget, (zoomLook + cameraDisplacement.z));
			} else {
				target = ClampedLookTarget(OnlyLocalFollowTarget, (zoomLook));
			}
		}
		else
		{
			if(!isAbsolute) {
				target = ClampedTargetPosition(LocalFollowTarget);
			} else {
				target = ClampedTargetPosition(OnlyLocalFollowTarget);
			}
		}
		
		// Starts from the current position, so axes that are not enabled keep their values.
		targetPosition = gameObject.transform.localPosition;
		
		if (followType == FollowType.SmothStep && followTime < 1f)
		{
			followTime += Time.deltaTime * lookSpeed;
		}
		
		if (XAxisMovePossible)
		{
			switch(followType)
			{
			case FollowType.Lerp:
				// Example: x 0, target 10, deltaTime 0.02 and followSpeed 3 give 0.6 this frame.
				targetPosition.x = Mathf.Lerp(targetPosition.x, target.x, Time.deltaTime * followSpeed);
				break;
				
			case FollowType.SmothStep:
				targetPosition.x = Mathf.SmoothStep(startLook.x, target.x, followTime);
				break;
			}
			// Clamped to the current bounds, which can be tighter than the bounds used for the aim
			// point during a look.
			targetPosition.x = Mathf.Clamp(targetPosition.x, xMin, xMax);
		}
		
		if (YAxisMovePossible)
		{
			switch(followType)
			{
			case FollowType.Lerp:
				targetPosition.y = Mathf.Lerp(targetPosition.y, target.y, Time.deltaTime * followSpeed);
				break;
				
		   	case FollowType.SmothStep:
				targetPosition.y = Mathf.SmoothStep(startLook.y, target.y, followTime);
				break;
			}
			targetPosition.y = Mathf.Clamp(targetPosition.y, yMin, yMax);
		}
		
		if (ZAxisMovePossible)
		{
			// Normal Z following applies only when no zoom animation owns Z.
			if (zoomState == ZoomState.None)
			{
				switch(followType)
				{
				case FollowType.Lerp:
					if (!this.camera.isOrthoGraphic)
					{
						if(!isAbsolute) {
							targetPosition.z = Mathf.Lerp(targetPosition.z, zoomLook + cameraDisplacement.z, Time.deltaTime * followSpeed);
						} else {
							targetPosition.z = Mathf.Lerp(targetPosition.z, zoomLook, Time.deltaTime * followSpeed);
						}
					}
					else
					{
						if(!isAbsolute) {
							// In ortho Lerp mode the size is set directly every frame rather than
							// eased.
							this.camera.orthographicSize = targetOrthoSize + cameraDisplacement.z;
						} else {
							this.camera.orthographicSize = targetOrthoSize;
						}
					}
					break;
					
				case FollowType.SmothStep:
					if (!this.camera.isOrthoGraphic)
					{
						if(!isAbsolute) {
							targetPosition.z = Mathf.SmoothStep(startLook.z, zoomLook + cameraDisplacement.z, followTime);
						} else {
							targetPosition.z = Mathf.SmoothStep(startLook.z, zoomLook, followTime);
						}
					}
					else
					{
						if(!isAbsolute) {
							this.camera.orthographicSize = Mathf.SmoothStep(startOrthoSize, targetOrthoSize + cameraDisplacement.z, followTime);
						} else {
							this.camera.orthographicSize = Mathf.SmoothStep(startOrthoSize, targetOrthoSize, followTime);
						}
					}
					break;
				}
				// Applied in ortho mode too, where Z is otherwise left as it was.
				targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
			}
			
			if (zoomState == ZoomState.ZoomIn)
			{
				zoomTime += Time.deltaTime * zoomSpeed;
				
				// The SmoothStep clamps t at 1, so Z stays at the end value once zoomTime passes
				// 1.
				targetPosition.z = Mathf.SmoothStep(zoomStart, zoomEnd + cameraDisplacement.z, zoomTime);
				targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
				
				if (zoomTime >= 1f)
				{
					isZooming = false;
				}
			}
			
			if (zoomState == ZoomState.ZoomOut)
			{
				zoomTime += Time.deltaTime * zoomSpeed;
				
				targetPosition.z = Mathf.SmoothStep(zoomEnd, cameraDisplacement.z, zoomTime);
				targetPosition.z = Mathf.Clamp(targetPosition.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
				
				if (zoomTime >= 1f)
				{
					zoomState = ZoomState.None;
					isZooming = false;
				}
			}
		}
		
		// Ending a look returns to Lerp but keeps zoomLook, so Lerp following then holds the
		// looked-at Z or size.
		if (isAproachingAt && followTime >= 1f)
		{
			isAproachingAt = false;
			followTime = 1f;
			followType = FollowType.Lerp;
		}
		
		gameObject.transform.localPosition = targetPosition;
	}


    /// <summary>
    /// Ratio of the current bounds' width or height to the width or height at orthoSizeMax; set to
    /// 1 in perspective mode.
    /// </summary>
    private float planesFactorX;
    private float planesFactorY;
	private Vector3 LocalFollowTarget 
	{ 
		get
        {
			// The displacement is added in world space before conversion, so its z also shifts the
			// target's local depth.
			return cameraPlane.InverseTransformPoint(followTarget.position + cameraDisplacement);
		}
	}
	
	private Vector3 OnlyLocalFollowTarget 
	{ 
		get
        {
			return cameraPlane.InverseTransformPoint(followTarget.position);
		}
	}
	
	private Vector3 ClampedTargetPosition(Vector3 position)
	{
		position.x = Mathf.Clamp(position.x, xMin, xMax);
		position.y = Mathf.Clamp(position.y, yMin, yMax);
		position.z = Mathf.Clamp(position.z, perspConfig.Persp_ZMin, perspConfig.Persp_ZMax);
		
		return position;
	}

	private void OnOrthographicSizeChanged()
	{
		UpdateOrtographicBounds();
	}
	
	private void OnPerspectiveCameraChangedZ()
	{
		CalcXYBoundaries();
	}
	
	private void OnCameraChangedToPerspective()
	{
		CalcXYBoundaries();
		
		planesFactorX = 1f;
		planesFactorY = 1f;
	}
	
	/// <summary>
	/// Example: orthoX -5..5 and orthoSizeMax 9 give an extended range of -21..21, since 9*16/9 is
	/// 16. At size 5 and aspect 16/9 the bounds become about -12.11..12.11. At maximum size the
	/// width is 10, so planesFactorX is about 2.42.
	/// </summary>
	private void UpdateOrtographicBounds()
	{
		float castedOurthoMax = (float)((float)16.0f / (float)9.0f);

		float xMin_results = (orthoConfig.orthoXMin - orthoConfig.orthoSizeMax * castedOurthoMax);
		float xMax_results = (orthoConfig.orthoXMax + orthoConfig.orthoSizeMax * castedOurthoMax);
		
		xMin = xMin_results + this.camera.orthographicSize * this.camera.aspect;
		xMax = xMax_results - this.camera.orthographicSize * this.camera.aspect;

		float xMinActive = xMin_results + orthoConfig.orthoSizeMax * this.camera.aspect;
		float xMaxActive = xMax_results - orthoConfig.orthoSizeMax * this.camera.aspect;

		// When both widths are equal, the factor falls back to 1 instead of dividing by zero.
		if (xMaxActive != xMinActive)
		{
			planesFactorX = Mathf.Abs(xMax - xMin) / Mathf.Abs(xMaxActive - xMinActive);
		}
		else
		{
			planesFactorX = 1f;
		}
		
		yMin = orthoConfig.orthoYMin - orthoConfig.orthoSizeMax + this.camera.orthographicSize;
		yMax = orthoConfig.orthoYMax + orthoConfig.orthoSizeMax - this.camera.orthographicSize;


		
		// These reduce to orthoYMin and orthoYMax. Example: Y -2..2, sizeMax 9 and size 5 give
		// bounds -6..6, so planesFactorY is 12/4 = 3.
		float yMinActive = orthoConfig.orthoYMin - orthoConfig.orthoSizeMax + orthoConfig.orthoSizeMax;
		float yMaxActive = orthoConfig.orthoYMax + orthoConfig.orthoSizeMax - orthoConfig.orthoSizeMax;
		
		if (yMaxActive != yMinActive)
		{
			planesFactorY = Mathf.Abs(yMax - yMin) / Mathf.Abs(yMaxActive - yMinActive);
		}
		else
		{
			planesFactorY = 1f;
		}
	}
}
