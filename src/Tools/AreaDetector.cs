/*
 * Reacts when a collider enters or leaves the trigger volume. If the collider's tag matches the
 * AreaTrigger for that direction, it can set a game variable and then play the first cutscene for
 * the trigger's mode on the matching item. The flags decide when the variable is written and which
 * scene condition controls playback.
 */
using UnityEngine;
using System;

[Serializable]
public class AreaTrigger {
    public string tag;
    public AdventureCutsceneMode mode = AdventureCutsceneMode.OnEnterArea;
    public string VariableName;
    /// <summary>
    /// -1 means no variable is written; any id of 0 or more gets value.
    /// </summary>
    public int variableId = -1;
    public int value = 0;
    public bool ambientOnly = false;
}

public class AreaDetector : MonoBehaviour {
    public AreaTrigger onEnter = null;
    public AreaTrigger onExit = null;

    public bool stopHero = true;
    public bool allwaysPlayCutscene = false;
    public bool onlySetVariable = false;
    public bool canBreakCutscene = true;
    public bool allwaysSetVariable = true;

    void Start() {
    }

    void OnTriggerEnter(Collider other) {
        ExecTriggerCutscene(other, onEnter);
    }

    void OnTriggerExit(Collider other) {
        ExecTriggerCutscene(other, onExit);
    }

    void ExecTriggerCutscene(Collider other, AreaTrigger trigger) {
        // Untagged colliders and tag mismatches are ignored. The trigger itself is dereferenced,
        // so it must not be null.
        if (string.IsNullOrEmpty(other.tag) || other.tag != trigger.tag) {
            return;
        }

        // The item comes from the collider's own component, or else from a scene lookup by the
        // same tag.
        BaseAdventureItem item = other.GetComponent<BaseAdventureItem>();
        if (item == null) {
            item = AdventureScene.Instance.GetItemByTag(other.tag);
            if (item == null) {
                return;
            }
        }

        Debug.Log(string.Format("[Area Trigger] \"{0}\", {1}", name, (trigger == onEnter) ? "OnEnter" : "OnExit"));

        // allwaysSetVariable writes before the cutscene check, even if nothing plays.
        // onlySetVariable writes and stops. With both false, the write happens in PlayCutscene
        // only once playback is allowed.
        if (trigger.variableId >= 0) {
            if (allwaysSetVariable || onlySetVariable) {
                AdventureManager.Instance.SetVariable(trigger.variableId, trigger.value);
                if (onlySetVariable) {
                    return;
                }
            }
        }

        // canBreakCutscene chooses which scene flag controls playback; allwaysPlayCutscene
        // bypasses either one.
        if (canBreakCutscene) {
            if (AdventureScene.Instance.CanPlayCutscene || allwaysPlayCutscene) {
                PlayCutscene(trigger, item);
            }
        } else {
            if (AdventureScene.Instance.CanPlayCutsceneNoBreak || allwaysPlayCutscene) {
                PlayCutscene(trigger, item);
            }
        }
    }

    void PlayCutscene(AreaTrigger trigger, BaseAdventureItem item) {
        if (trigger.variableId >= 0 && !allwaysSetVariable) {
            AdventureManager.Instance.SetVariable(trigger.variableId, trigger.value);
        }

        // The id of the first cutscene that passes the check is returned, with play false, and
        // then played through AdventureScene; -1 means none qualified.
        int cutsceneId = item.PlayCutscenesChecked(trigger.mode, false);

        if (cutsceneId >= 0) {
            AdventureScene.Instance.PlayCutscene(cutsceneId, stopHero);
        }
    }
}
