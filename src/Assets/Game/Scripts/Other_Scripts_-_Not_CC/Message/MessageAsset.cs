/*
 * ScriptableObject asset holding a list of Message entries; its Initialize does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageAsset : ScriptableObject
{
	public List<Message> Messages;

	public void Initialize()
	{
		
	}
}
