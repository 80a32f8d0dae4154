/*
 * Branches on the value stored under the item's id. A value of 20 passes the same mover to
 * leftOperation and 21 passes it to rightOperation, so that operation can append paths or destroy
 * the mover. Any other value does nothing past the base call.
 */
using UnityEngine;

public class WulkanVShapeOperation : WayPointOperations
{
    public WayPointOperations leftOperation;
    public WayPointOperations rightOperation;
    public WulkanRynna rynna;
    public AdventureItem item;

    public override void ExecuteOperations(CurvePathMover mover)
    {
       base.ExecuteOperations( mover );

        if (AdventureManager.Instance.GetVariable(item.ItemId) == 20)
        {
            leftOperation.ExecuteOperations(mover);
            return;
        }

        if (AdventureManager.Instance.GetVariable(item.ItemId) == 21)
        {
            rightOperation.ExecuteOperations(mover);
            return;
        }
    }
}
