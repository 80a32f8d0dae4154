/*
 * Routes a mover at a junction using the rotator's current direction. Pairs are tried in the order
 * A, B, F, and the first pair whose direction matches and whose path is set gets its path appended
 * to the mover. If no pair matches, the mover is kept in a field and destroyed one second later.
 */
using UnityEngine;

public class WulkanYShapeOperation : WayPointOperations
{
    public WulkanPosagRotator.Direction directionForA;
    public CurvePaths pathA;

    public WulkanPosagRotator.Direction directionForB;
    public CurvePaths pathB;

    public WulkanPosagRotator.Direction directionForF;
    public CurvePaths pathF;

    public WulkanPosagRotator crossPath;
    private CurvePathMover mover;
    public CurvePaths startPath;

    public override void ExecuteOperations(CurvePathMover m)
    {
        base.ExecuteOperations(m);

        mover = m;

        // The non-short-circuit & evaluates both sides, and a match whose path is null falls
        // through to the next pair.
        if (crossPath.direction == directionForA & pathA != null)
        {
            mover.curvePaths.Add(pathA);
            return;
        }

        if (crossPath.direction == directionForB & pathB != null)
        {
            mover.curvePaths.Add(pathB);
            return;
        }

        if (crossPath.direction == directionForF & pathF != null)
        {
            mover.curvePaths.Add(pathF);
            return;
        }

        // Invoke finds ResetFall by name, so renaming that method silently stops the delayed
        // destroy.
        base.Invoke("ResetFall", 1f);
    }

	private void ResetFall()
	{
		GameObject.Destroy(mover.gameObject);
	}
}
