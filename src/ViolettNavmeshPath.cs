/*
 * Holds an ordered list of sphere node objects under this object, forming a polyline path, plus
 * trigger objects that are switched together. The editing methods insert or remove nodes and then
 * renumber every node, so each node's name and PathNode index match its list position. SnapNodes
 * drops nodes onto the parent's collider, and Update draws the path each frame, in edit mode as
 * well.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ViolettNavmeshPath : MonoBehaviour 
{
    public ViolettNavmeshTrigger[]  triggers;
    public Color                    pathColor = Color.black;
    [HideInInspector]public Vector3 nodeScale;
    public List<GameObject>         nodes       = new List<GameObject>();



    /// <summary>
    /// World positions, in node order.
    /// </summary>
    public Vector3[] GetPath()
    {
        Vector3[] result = new Vector3[nodes.Count];
        for ( var i = 0; i < nodes.Count; i++ )
        {
            result[i] = nodes[i].transform.position;
        }

        return result;
    }

    /// <summary>
    /// Returns whether there are any triggers at all, not whether anything changed.
    /// </summary>
    public bool SetTriggersEnabled(bool state)
    {
        for ( var i = 0; i < triggers.Length; i++ )
        {
            triggers[i].SetEnabled(state);
        }

        bool result = triggers.Length > 0;
        
        return result;
    }
	
    /// <summary>
    /// A path is valid only when it has nodes and none of them is missing or destroyed; Unity's
    /// null comparison also catches destroyed objects.
    /// </summary>
    public bool IsValid()
    {
        if ( nodes.Count == 0 )
        {
            return false;
        }

        foreach ( var node in nodes )
        {
            if ( null == node )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Needs a collider on this object, but raycasts against the parent's collider. Each node first
    /// looks down and then up along this object's local axis, up to 100 units, and nodes with no
    /// hit stay where they are.
    /// </summary>
    public void SnapNodes()
    {
        if ( null == collider )
        {
            Debug.Log("There is no Collider attached to " + name);
            return ;
        }

        foreach(var node in nodes)
        {
            RaycastHit hit;

            Vector3 direction = transform.TransformDirection(Vector3.down);
            Ray downRay = new Ray(node.transform.position, direction);
            if( transform.parent.collider.Raycast (downRay, out hit, 100.0f) )
            {
                node.transform.position = hit.point;
                continue;
            }

            direction   = transform.TransformDirection(Vector3.up);
            Ray upRay   = new Ray(node.transform.position, direction);

            if( transform.parent.collider.Raycast (upRay, out hit, 100.0f) )
            {
                node.transform.position = hit.point;
                continue;
            }
        }
    }

    void Update()
    {
        // Debug.DrawLine draws only in the scene view.
        for ( var i = 0; i < nodes.Count-1; i++ )
        {
            Debug.DrawLine(nodes[i].transform.position,nodes[i+1].transform.position, pathColor);

        }
    }

    /// <summary>
    /// After the last node, the new node sits 1 unit along -x; otherwise it goes at the midpoint,
    /// e.g. nodes at (0,0,0) and (2,0,0) give (1,0,0). Needs at least one node.
    /// </summary>
    public GameObject AddAfter(int index)
    {
        Vector3 center = new Vector3(0.0f,0.0f,0.0f);
            
        if ( index == nodes.Count-1 )
       {
            center = nodes[index].transform.position + new Vector3(-1.0f,0.0f,0.0f);
        }
        else
        {
            center = ( nodes[index].transform.position + nodes[index+1].transform.position )/2.0f;
        }

        GameObject node = CreateNode(center);
        nodes.Insert(index+1,node);
        
        ResetNodeNamesAndIndexes();
        
        return node;
    }

    /// <summary>
    /// At index 0 with two or more nodes, node 1 is mirrored through node 0: (1,0,0) and (3,0,0)
    /// give (-1,0,0). With a single node, the new one goes 1 unit along +x; otherwise it goes at
    /// the midpoint with the previous node.
    /// </summary>
    public GameObject AddBefore(int index)
    {
        Vector3 center = new Vector3(0.0f,0.0f,0.0f);

        if ( index == 0 && nodes.Count > 1 )
        {
            center = nodes[0].transform.position*2.0f - nodes[1].transform.position;
        }
        else if ( index == 0 && nodes.Count == 1 )
        {
            center = nodes[0].transform.position + new Vector3(1.0f,0.0f,0.0f);
        }
        else
        {
            center = ( nodes[index].transform.position + nodes[index-1].transform.position )/2.0f;
        }

        GameObject node = CreateNode(center);

        nodes.Insert(index,node);
        
        ResetNodeNamesAndIndexes();
        
        return node;
    }

    /// <summary>
    /// Destroys the node's object before renumbering the rest.
    /// </summary>
    public void Remove( int index )
    {
        DestroyImmediate(nodes[index]);
        nodes.RemoveAt(index);
        ResetNodeNamesAndIndexes();
    }

    /// <summary>
    /// The format gives names such as node007. A PathNode is added where one is missing.
    /// </summary>
    public void ResetNodeNamesAndIndexes()
    {
        for ( var i = 0; i < nodes.Count; i++ )
        {
            nodes[i].name = string.Format("node{0}",i.ToString("000"));
            PathNode pn = nodes[i].GetComponent<PathNode>();
            if ( null == pn )
            {
                pn = nodes[i].AddComponent<PathNode>();
            }
            pn.index = i;
        }
    }

    /// <summary>
    /// Parented to this object and scaled by nodeScale; the name is replaced on renumbering.
    /// </summary>
    GameObject CreateNode( Vector3 position )
    {
        var node                        = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        node.name                       = "node";
        node.transform.position         = position;
        node.transform.parent           = transform;
        node.transform.localScale       = nodeScale;
        return node;
    }
}
