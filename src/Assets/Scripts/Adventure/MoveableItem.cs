using System;
using UnityEngine;

// A background plane that AdventureCamera slides between its limits as the hero moves (parallax).
[Serializable]
public class MoveableItem
{
	public Transform obj;
	public bool XAxisMovePossible;
	public float xMin;
	public float xMax;
	public bool YAxisMovePossible;
	public float yMin;
	public float yMax;
}
