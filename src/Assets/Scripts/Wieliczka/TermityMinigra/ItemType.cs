// Values of ViolettLayer (variable 30025) at which Violett reaches the valves of Termity:
// the two walk layers the Termity cutscenes test together (64 and 512).
public enum ItemType
{
    /// <summary>
    /// Both values are compared against variable 30025 in TermityZawor. Any other value plays
    /// cutscene 1.
    /// </summary>
    ITEM_KOLO_ZEBATE = 64,
    ITEM_TRYBIK = 512
}
