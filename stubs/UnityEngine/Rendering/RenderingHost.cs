// Unity engine stand-in: resets the static state of the rendering and GUI stand-ins (not Unity API).
namespace UnityEngine
{
	internal static class RenderingHost
	{
		internal static void Reset()
		{
			GUI.ResetGUI();
			Gizmos.ResetGizmos();
			Shader.ClearFound();
		}
	}
}
