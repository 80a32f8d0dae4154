/*
 * Plays a sound by index through the shared SoundSystem, or through the assigned SoundPlayer,
 * which ignores the index.
 */
using UnityEngine;

public class AnimationPlaySfx : MonoBehaviour 
{
    public string[] clipName;
    public SoundPlayer player;

    public void PlaySfx(int id)
    {
        if (player == null)
            SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, clipName[id]);
        else
        player.Play();
    }
	
}
