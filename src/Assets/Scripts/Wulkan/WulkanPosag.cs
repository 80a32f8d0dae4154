/*
 * Statue item that turns a WulkanPosagRotator in quarter steps and keeps its direction in its
 * state. OnInitialize restores the rotator from the saved value. RotateMe reads variable 30292: 1
 * plays cutscene 42 and schedules RR after 0.5 s, 2 plays cutscene 41 and schedules RL after 0.9
 * s, and other values do nothing. RR and RL play a sound, step the rotator and store the new
 * direction.
 */
using UnityEngine;

public class WulkanPosag : AdventureItem
{
    public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        base.OnSwipeSuccess(successVariable, broadcastCollider);
    }
    public override void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
    {
        base.OnSwipeFail(failVariable, broadcastCollider);
    }
    public WulkanPosagRotator rotator;

    public override void OnInitialize()
    {
        base.OnInitialize();
        
        rotator.Set_Rot(Data.State.value);
    }

    public void RotateMe(string s, int i)
    {
        if (AdventureManager.Instance.GetVariable(30292) == 0x01)
        {
            Invoke("RR", 0.5f);
            rotator.violett.LookAt(rotator.transform, false);
            CutsceneManager.Instance.PlayCutsceneChecked(42);

        }
        if (AdventureManager.Instance.GetVariable(30292) == 0x02)
        {
            Invoke("RL", 0.9f);
            rotator.violett.LookAt(rotator.transform, false);
            CutsceneManager.Instance.PlayCutsceneChecked(41);

        }
    }
    void RR()
    {
        AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "11/obrot_kamien");
        rotator.Rot_Right();
        // Stores the direction index from 0 to 3, the same number Set_Rot reads back.
        Data.State.value = rotator.GetDirectionVal;
    }
    void RL()
    {
        AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "11/obrot_kamien");
        rotator.Rot_Left();
        Data.State.value = rotator.GetDirectionVal;

    }
}
