// Unity engine stand-in: Light, which keeps its colour, intensity and culling mask and lights nothing.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public int cullingMask = -1;
	}
}
