/*
 * Four play modes, numbered 0 (Play) to 3 (CrossQueue).
 */
namespace Violett.Sound
{
	public enum SequencePlayMode
	{
		Play,
		Blend,
		Cross,
		CrossQueue
	}
}
