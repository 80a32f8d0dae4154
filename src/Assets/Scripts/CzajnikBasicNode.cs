/*
 * Base class for the fly's path nodes: it holds an Up direction and an Execute hook that does
 * nothing unless a subclass overrides it.
 */
using UnityEngine;

public class CzajnikBasicNode : MonoBehaviour
{
    public Vector3 Up;

    public virtual void Execute(CzajnikMucha fly)
    {
    }
}
