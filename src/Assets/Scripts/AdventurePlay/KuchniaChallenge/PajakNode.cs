/*
 * One waypoint of a spider path, holding its owning path, index and attack mask, and drawing its
 * path and target direction when selected.
 */
using UnityEngine;

public class PajakNode : MonoBehaviour
{
	[HideInInspector] public PajakPath path;
	[HideInInspector] public int idx;
	/// <summary>
	/// PajakAgent starts an attack here when this mask contains its chosen attack bit.
	/// </summary>
	[HideInInspector] public GasienicaNPC.AttackType attackType;
	public Vector3 targetRotation;

	void OnDrawGizmosSelected()
	{
		path.OnDrawGizmosSelected();
		Gizmos.color = Color.white;
		Gizmos.DrawRay(transform.position, Quaternion.Euler(targetRotation) * Vector3.forward * 0.25f);
	}
}
