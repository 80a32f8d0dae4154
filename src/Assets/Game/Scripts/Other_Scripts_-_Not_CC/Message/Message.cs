/*
 * Serializable pair of an id and message text, stored inside MessageAsset lists.
 */
using UnityEngine;
using System;

[Serializable]
public class Message
{
	public string id;
	public string msg;
}
