/// <summary>
/// Cutscene synchronization mode.
/// </summary>
public enum CutsceneSynchronizationMode
{
	/// <summary>
	/// None is 0 and is the default of an unset field.
	/// </summary>
	None,
	Synchornize,
	SynchronizeCustom
}
