/*
 * Waypoint operation that runs the base operations, then switches the kettle scene to its
 * roll-back-stand custom animation.
 */
using UnityEngine;

public class CzajnikBeginingEnterOperation : WayPointOperations
{
    public CzajnikScene scena;

    public override void ExecuteOperations()
    {
        base.ExecuteOperations();
        this.scena.SetCustomAnimToRollBackStand();
    }
}
