/*
 * Half a second after activation, spawns lontPrefab at the first waypoint of path, sends it along
 * path, and activates the machine's lont2 with its sound.
 */
using UnityEngine;

public class BawialniaPalnikLont : BawialniaPalnik {

	public CurvePaths path;
	public Object lontPrefab;
	
	public override void Activate()
	{
		base.Activate();
		Invoke("SetMoverEnable", 0.5f);
	}
	
	void SetMoverEnable()
	{
		// lontPrefab must carry a CurvePathMover for the lines below.
		GameObject lont = Instantiate(lontPrefab, path.waypoints[0].transform.position, Quaternion.identity) as GameObject;
		CurvePathMover mover = lont.GetComponent<CurvePathMover>();
		machine.lont2.GetComponent<SoundPlayer>().Play();
		machine.lont2.Activate();
		mover.curvePaths.Add(path);
	}
}
