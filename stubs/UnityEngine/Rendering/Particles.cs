// Unity engine stand-in: ParticleSystem (Shuriken) and the legacy ParticleEmitter; they keep their switches and show nothing.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;

		/// <summary>
		/// Play, Clear, Emit and Simulate do nothing here. Unity's start, clear, spawn and advance
		/// particles.
		/// </summary>
		public void Play() { }
		public void Clear() { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
