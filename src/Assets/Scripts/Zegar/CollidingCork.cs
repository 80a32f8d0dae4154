/*
 * Relays OnAntCollision to the assigned Ant's OnCorkCollision; Ant must be set.
 */
using UnityEngine;

public class CollidingCork : AdventureItem
{
    public LockingAntNPC Ant;

    private void OnAntCollision()
    {
        this.Ant.OnCorkCollision();
    }
}
