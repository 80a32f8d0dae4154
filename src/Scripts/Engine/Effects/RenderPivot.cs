/*
 * Component that stores a pivot type and a transparency sort mode; its Awake and Start are empty.
 */
using UnityEngine;
using Violett.Animations;

public class RenderPivot : MonoBehaviour {

	public RenderPivotType pivotType;
	public TransparencySortMode sortMode;

	void Awake()
	{
	}

	void Start()
	{
	}
}
