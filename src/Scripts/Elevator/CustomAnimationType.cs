// Values of the hero animator's CustomAnimation parameter for the jump bridges (NPCClip numbers).
public enum CustomAnimationType
{
    PUNKT_B_JUMP_START = NPCClip.Violett_ForceJumpStart,
    PUNKT_A_JUMP_START = NPCClip.Violett_ForceJumpLand,
    WYSPA_ZUK_PUNKT_B_JUMP = NPCClip.Violett_Wyspa_SkokZLodki,
    WYSPA_ZUK_PUNKT_A_JUMP = NPCClip.Violett_Wyspa_SkokDoLodki
}
