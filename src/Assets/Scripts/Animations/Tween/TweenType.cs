/*
 * Three tween kinds, position, rotation and alpha, with the values 0, 1 and 2 in that order.
 */
namespace Violett.Animations.Tween
{
	public enum TweenType
	{
		TweenPosition,
		TweenRotation,
		TweenAlpha
	}
}
