/*
 * Stores a node's position in its path's node list, which ViolettNavmeshPath renumbers.
 */
using UnityEngine;

public class PathNode : MonoBehaviour {

	public int index = -1;

	public PathNode() { }
}
