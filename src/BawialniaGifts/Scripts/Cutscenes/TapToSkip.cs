/*
 * Empty component that CutsceneController references as tapToSkip.
 */
using UnityEngine;

public class TapToSkip : MonoBehaviour {
}
