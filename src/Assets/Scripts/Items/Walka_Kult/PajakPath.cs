/*
 * Keeps an ordered list of PajakNode children that together form a path. It draws the path as
 * editor gizmos and measures its length between two node indices. It also reports whether any node
 * allows a given attack flag combination. AddNode inserts new nodes, and RecalculateNodes drops
 * destroyed entries and renumbers the rest, so each node's idx and name match its list position.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PajakPath : MonoBehaviour
{
  /// <summary>
  /// The list order is the path order. Each node's idx field is kept in step with its position only
  /// when RecalculateNodes runs.
  /// </summary>
  [HideInInspector] public List<PajakNode> nodes;
  [HideInInspector] public Color pathColor = Color.magenta;

  /// <summary>
  /// Null entries are bridged rather than breaking the line. For nodes [A, null, B], index1 0 finds
  /// B at index2 2 and draws A–B plus a sphere at A. It then jumps index1 to 1, which the loop
  /// increments to 2, ending the loop. The sphere at B comes from the separate last-node check
  /// below.
  /// </summary>
  public void OnDrawGizmosSelected()
  {
    if (this.nodes != null)
    {
      Gizmos.color = this.pathColor;
      for (int index1 = 0; index1 < this.nodes.Count - 1; ++index1)
      {
        if ((UnityEngine.Object) this.nodes[index1] != (UnityEngine.Object) null)
        {
          for (int index2 = 1; index2 < this.nodes.Count - index1; ++index2)
          {
            if ((UnityEngine.Object) this.nodes[index1 + index2] != (UnityEngine.Object) null)
            {
              Gizmos.DrawLine(this.nodes[index1].transform.position, this.nodes[index1 + index2].transform.position);
              Gizmos.DrawSphere(this.nodes[index1].transform.position, 0.025f);
              // Setting index1 to index1 + index2 - 1 lets the loop's ++ land exactly on the node
              // just connected, so the skipped nulls are never visited.
              index1 = index1 + index2 - 1;
              break;
            }
          }
        }
      }
      if (this.nodes.Count > 0 && (UnityEngine.Object) this.nodes[this.nodes.Count - 1] != (UnityEngine.Object) null)
        Gizmos.DrawSphere(this.nodes[this.nodes.Count - 1].transform.position, 0.025f);
    }
  }

  /// <summary>
  /// This sums the straight segments from startNode up to endNode, so endNode may be at most Count
  /// - 1. For nodes at x = 0, 3 and 7, GetPathLength(0, 2) returns 7. If startNode &gt;= endNode,
  /// the result is 0.
  /// </summary>
  public float GetPathLength(int startNode, int endNode)
  {
    float num = 0.0f;
    for (int index = startNode; index < endNode; ++index)
      num += (this.nodes[index].transform.position - this.nodes[index + 1].transform.position).magnitude;
    return num;
  }

  /// <summary>
  /// The new node is placed at the world position of the node currently at idx and inserted before
  /// it. An empty list uses the path's own position instead. Negative idx is clamped to 0. On a
  /// non-empty list idx must be below Count, and on an empty list it must end up 0. The name is
  /// based on the old Count, and the idx values of later nodes aren't shifted, so RecalculateNodes
  /// is needed to renumber.
  /// </summary>
  public void AddNode(int idx)
  {
    PajakNode pajakNode = new GameObject().AddComponent<PajakNode>();
    if (idx < 0)
      idx = 0;
    pajakNode.name = string.Format("node_{0}", (object) this.nodes.Count);
    pajakNode.idx = idx;
    pajakNode.path = this;
    if (this.nodes.Count > 0)
      pajakNode.transform.position = this.nodes[idx].transform.TransformPoint(new Vector3(0.0f, 0.0f, 0.0f));
    else
      pajakNode.transform.position = this.transform.TransformPoint(new Vector3(0.0f, 0.0f, 0.0f));
    pajakNode.transform.parent = this.transform;
    pajakNode.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
    this.nodes.Insert(idx, pajakNode);
  }

  /// <summary>
  /// attackType is treated as bit flags. A node matches only if it has every requested bit. An
  /// empty list returns false. A zero attackType matches any node, so it returns true for any
  /// non-empty list.
  /// </summary>
  public bool IsAttackPosible(GasienicaNPC.AttackType attackType)
  {
    foreach (PajakNode pajakNode in this.nodes)
    {
      if ((pajakNode.attackType & attackType) == attackType)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Decrementing index after RemoveAt makes the loop recheck the same slot, which now holds the
  /// next entry. Surviving nodes get idx, name and path matching their new position.
  /// </summary>
  public void RecalculateNodes()
  {
    for (int index = 0; index < this.nodes.Count; ++index)
    {
      if ((UnityEngine.Object) this.nodes[index] == (UnityEngine.Object) null)
      {
        this.nodes.RemoveAt(index);
        --index;
      }
      else
      {
        this.nodes[index].name = string.Format("node_{0}", (object) index);
        this.nodes[index].path = this;
        this.nodes[index].idx = index;
      }
    }
  }
}
