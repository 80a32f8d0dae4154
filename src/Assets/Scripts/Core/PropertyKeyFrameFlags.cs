/*
 * Key frame bit flags: Default is 0, and the two options together make 0x3.
 */
using Violett;
using System;
using UnityEngine;

namespace Violett.Core
{
	[Flags]
	public enum PropertyKeyFrameFlags
	{
		Default = 0x0,
		RescanOnStart = 0x1,
		ValueStartFromProperty = 0x2
	}
}
