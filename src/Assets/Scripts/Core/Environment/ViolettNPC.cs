/*
 * Twelve configurable looks, numbered 0 (Default) to 11 in declaration order.
 */
using System;
using UnityEngine;

namespace Violett.Core.Environment
{
	public enum ViolettNPCConfigurableLook
	{
		Default,
		Kask,
		Flet,
		Kapelusz,
		Menazka,
		Wedka,
		Szczotka,
		Kamizelka,
		Kask_Kamizelka,
		Stroj,
		Stroj_Kapelusz,
		Gwizdek
	}
}
