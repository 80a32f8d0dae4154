/// <summary>
/// Animator state.
/// </summary>
public enum AnimatorState
{
	/// <summary>
	/// PECKING_AT_BRANCH is 0 and is the default of an unset field.
	/// </summary>
	PECKING_AT_BRANCH,
	OTHER
}
