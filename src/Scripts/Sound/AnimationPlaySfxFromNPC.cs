/*
 * Plays an indexed sound only when the paired animation state is enabled with a weight above 0.5,
 * so events from faded-out clips stay silent.
 */
using UnityEngine;

public class AnimationPlaySfxFromNPC : MonoBehaviour
{
    public string[] clipName;
    public string[] animationClipName;
    public SoundPlayer player;

    public void PlaySfxClip(int id)
    {
        if (animation[animationClipName[id]].enabled == true && animation[animationClipName[id]].weight > 0.5f)
        {
            PlaySfx(id);
        }
    }

    void PlaySfx(int id)
    {
        if (player == null)
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, clipName[id]);
        else
            player.Play();
    }
}
