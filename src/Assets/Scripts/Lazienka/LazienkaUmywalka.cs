/*
 * Sink object that plays an indexed sound clip and turns on all its particle emitters. It also
 * keeps its player's volume at zero while paused, or at master times effects volume otherwise.
 */
using UnityEngine;

public class LazienkaUmywalka : AdventureItem
{
    /*
    *audio 
    */
    public AudioClip[] audios;
    public SoundPlayer player;
    /*
    *animacja odkrecania
    */
    public ParticleSystem[] emiters;

    public void PlayAudio(string dumbS, int index)
    {
        player.audio.clip = audios[index];
        player.SetPlayerParams();
        player.Play();

    }

    public void PlayParticle(string dumbS, int dumbI)
    {
        for(int a=0; a<emiters.Length; a++)
        {
            emiters[a].enableEmission = true;
        }
    }

    public override void Update()
    {
        base.Update();

        if (AdventureScene.Instance.gameUI.pause.IsPaused)
        {
            player.audio.volume = 0.0f;
        }
        else
        {
            // Recomputed every frame, so volume changes take effect at once.
            player.audio.volume = SoundSystem.Instance.MasterVolume * SoundSystem.Instance.SfxVolume;
        }
    }
}
