/*
 * Flies a candy along one of several curve paths. FlyStart shows it at the start point and picks
 * the path by id. Fly attaches that path and starts the mover at zero speed. Once the Show clip
 * has played, Update eases the speed up over about 1.4 s. On arrival the candy hides and variable
 * 1249 is reset to 0.
 */
using UnityEngine;

public class BibliotekaCukierek : AdventureNPC
{
	public Transform startPosition;

	public GameObject candy;

	public CurvePathMover pathMover;

	public CurvePaths[] path;

	private int candy_id;

	private float lerpTime;

	private bool isFlying;

	public override int OnBeforeEnter(bool play)
	{
		candy.SetActive(false);
		return -1;
	}

	public void FlyStart(string s, int id)
	{
		candy.SetActive(true);
		candy.SampleAnimation(candy.animation["Hide"].clip, 0f);
		base.transform.position = startPosition.position;
		candy.animation.Play("Show");
		candy_id = id;
		Fly();
	}

	public override void Update()
	{
		if (lerpTime < 1f && isFlying)
		{
			lerpTime += Time.deltaTime * 0.7f;
			pathMover.speedMult = Mathf.SmoothStep(0f, 0.0016f, lerpTime);
		}
		base.Update();
	}

	private void Fly()
	{
		candy.animation.Play("Idle");
		pathMover.speedMult = 0f;
		lerpTime = 0f;
		// The chosen path's first waypoint is moved to the start point, so the flight begins where
		// the candy appeared.
		path[candy_id].waypoints[0].transform.position = startPosition.position;
		pathMover.curvePaths.Add(path[candy_id]);
		pathMover.Reached += MolReached;
		pathMover.MakeMove();
		base.transform.rotation = pathMover.looker.GetStartRotation(pathMover);
		Invoke("InvokeFly", candy.animation["Show"].clip.length);
	}

	private void InvokeFly()
	{
		isFlying = true;
	}

	private void MolReached()
	{
		// Unsubscribed here so the handler runs once per flight.
		pathMover.Reached -= MolReached;
		candy.animation.Play("Hide");
		Invoke("Hiden", candy.animation["Hide"].length);
	}

	private void Hiden()
	{
		isFlying = false;
		AdventureManager.Instance.SetVariable(1249, 0);
	}
}
