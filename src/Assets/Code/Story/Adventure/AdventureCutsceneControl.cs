/// <summary>
/// Adventure cutscene mode.
/// </summary>
public enum AdventureCutsceneMode
{
	OnPreload,
	OnEnter,
	OnClick,
	OnUse,
	OnEnterArea,
	OnLeaveArea,
	Utility,
	
	/// <summary>
	/// TotalTypes equals the number of modes before it, 7, as long as it stays last.
	/// </summary>
	TotalTypes
}
