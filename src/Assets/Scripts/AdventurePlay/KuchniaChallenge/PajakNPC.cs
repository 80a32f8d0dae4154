/*
 * NPC whose OnBeforeEnter override only returns -1.
 */
using UnityEngine;

public class PajakNPC : AdventureNPC
{
	public override int OnBeforeEnter(bool play)
	{
		return -1;
	}
}
