/*
 * Waypoint operation that puts the kettle scene into its stand animation and shows the shadow
 * object cien after the base operations.
 */
using UnityEngine;

public class CzajnikLabiryntEnterOperation : WayPointOperations
{
    public CzajnikScene scena;

    public GameObject cien;

    public override void ExecuteOperations()
    {
        base.ExecuteOperations();
        this.scena.SetCustomAnimToStand();
        this.cien.SetActive(true);
    }
}
