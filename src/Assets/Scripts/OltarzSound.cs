/*
 * Passes play and stop requests to the assigned SoundPlayer.
 */
using UnityEngine;

public class OltarzSound : MonoBehaviour
{
    public SoundPlayer Player;

    public void PlaySound()
    {
        Player.Play();
    }

    public void StopSound()
    {
        Player.Stop(true);
    }
}
