/*
 * Item whose CutRope forwards to the linked RopeSpring's CutOff.
 */
using UnityEngine;

public class NozItem : AdventureItem
{
	public RopeSpring rope;

	public void CutRope()
	{
		rope.CutOff();
	}
	
}
