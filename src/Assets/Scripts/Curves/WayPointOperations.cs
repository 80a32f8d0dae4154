using UnityEngine;

// What happens when a CurvePathMover reaches a waypoint; derived classes add their actions.
public class WayPointOperations : MonoBehaviour
{
	public delegate void OnExecuteOperation();

	public event OnExecuteOperation ExecuteOperation;

	public AdventureScene scene;

	public virtual void ExecuteOperations()
	{
		if (ExecuteOperation != null)
			ExecuteOperation();
	}

	/// <summary>
	/// The mover overload only forwards to the plain call. Derived classes can override it to act
	/// on the mover.
	/// </summary>
	public virtual void ExecuteOperations(CurvePathMover mover)
	{
		ExecuteOperations();
	}
}
