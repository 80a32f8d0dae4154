/*
 * When a mover reaches this way point, the configured path is appended to its path list so it
 * continues onto it; a null path adds nothing.
 */
using UnityEngine;

public class WulkanIShapeOperation : WayPointOperations
{
    public CurvePaths path;

    public override void ExecuteOperations(CurvePathMover mover)
    {
        base.ExecuteOperations();

        if (path != null)
        {
            mover.curvePaths.Add(path);
        }
    }
}
