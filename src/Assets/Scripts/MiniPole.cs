/*
 * One grid cell: its scene position and the piece in it, which is null when the cell is empty.
 */
using UnityEngine;
public class MiniPole
{
	public Transform transform;

	public MiniLadunek slot;
}
