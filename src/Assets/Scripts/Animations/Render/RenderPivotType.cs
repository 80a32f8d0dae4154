/*
 * Six pivot modes: Default, VirtualZ and DistanceZ, each followed directly by its Static variant.
 */
using Violett;
using UnityEngine;

namespace Violett.Animations
{
	public enum RenderPivotType
	{
		Default,
		DefaultStatic,
		VirtualZ,
		VirtualZStatic,
		DistanceZ,
		DistanceZStatic
	}
}
