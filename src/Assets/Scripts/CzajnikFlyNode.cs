/*
 * Fly node that gathers the walk nodes under its Node transform, using its own transform when Node
 * is not set.
 */
using UnityEngine;

public class CzajnikFlyNode : CzajnikBasicNode
{
    public Transform Node;

    public CzajnikWalkNode[] Childs;

    private void Start()
    {
        if (this.Node == null)
        {
            this.Node = base.transform;
        }
        // GetComponentsInChildren also returns a CzajnikWalkNode on Node itself, not only on its
        // children.
        this.Childs = this.Node.GetComponentsInChildren<CzajnikWalkNode>();
    }
}
