/// <summary>
/// Re-enables the hero's controller in the parent scene when the waypoint is reached
/// </summary>
public class OgrodMostek_Waypoint : WayPointOperations
{
	/// <summary>
	/// Parent scene
	/// </summary>
	public new OgrodScene scene;
	
	/// <summary>
	/// Uses this class's own scene field, which hides the base one, so it must be assigned here.
	/// </summary>
	public override void ExecuteOperations()
	{
        scene.EnableController();
	}
}
