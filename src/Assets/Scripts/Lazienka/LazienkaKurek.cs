/*
 * Reparents szczotka to Violett's hand (dumyI 1) or to the tap slot (dumyI 0). Mover then eases
 * its local pose to zero. Any other value skips reparenting but still starts Mover.
 */
using System.Collections;
using UnityEngine;

public class LazienkaKurek : AdventureItem
{
	public Transform szczotka;

	public Transform ViolettHand;

	public Transform KurekSlot;

	public void ChangeParent(string parent, int dumyI)
	{
		if (dumyI == 1)
		{
			this.szczotka.parent = this.ViolettHand;
		}
		if (dumyI == 0)
		{
			this.szczotka.parent = this.KurekSlot;
		}
		base.StartCoroutine("Mover");
	}

	private IEnumerator Mover()
	{
		while (Vector3.Distance(this.szczotka.localPosition, Vector3.zero) > 0.01f)
		{
			// Covers a fixed 10% of the remaining offset per frame, independent of deltaTime. It
			// stops once position is within 0.01; rotation is not checked.
			this.szczotka.localPosition = Vector3.Lerp(this.szczotka.localPosition, Vector3.zero, 0.1f);
			this.szczotka.localRotation = Quaternion.Lerp(this.szczotka.localRotation, Quaternion.identity, 0.1f);
			yield return 0;
		}
		yield return 0;
	}
}
