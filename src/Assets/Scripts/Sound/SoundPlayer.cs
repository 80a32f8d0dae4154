/*
 * Wraps one AudioSource as a pooled player. SetPlayerParams picks a clip and a loop mode from
 * SoundPlayFlags, and Play starts the clip and may begin a fade-in. Each frame, Update advances
 * the fade ramp and counts elapsed time, so that non-looping clips, and clips cut by a fading
 * Stop, end through ClipFinished. ClipFinished raises SoundPlayerFinished, unloads the clip unless
 * DontRelease is set, and hands the player back to SoundSystem.ReleasePlayer. Volume is built from
 * the SoundSystem instance's master level and its music or sfx level, times the fade scale, so a
 * SoundSystem must exist before these calls run.
 */
using System.Xml.Serialization;

using UnityEngine;

using SoundPlayFlags = SoundSystem.SoundPlayFlags;

public class SoundPlayer : MonoBehaviour {
    public AudioSource audioSource;
    #region clip fade stuff
    /// <summary>
    /// Elapsed seconds counted by Update, and the length at which Update ends the clip; a fading
    /// Stop shortens clipLength to fadeTime.
    /// </summary>
    private float clipTime;
    private float clipLength;
    private float fadeCurrTime;
    private float fadingTime;
    /// <summary>
    /// Seconds of each fade ramp in Update; FadeIn and FadeOut store their argument in fadingTime,
    /// but the ramp divides by this value.
    /// </summary>
    public float fadeTime = 6.0f;
    /// <summary>
    /// Set by a fading Stop so that Update counts down even a looping clip; Play clears it.
    /// </summary>
    private bool forceFadeOut;
    #endregion

    /// <summary>
    /// Playback position saved by Pause; -1 means nothing was playing, so Resume does nothing.
    /// </summary>
    private float pauseTime = -1;
    private AudioClip clip = null;
    private string clipName = null;

    public string ClipName {
        get {
            return this.clipName;
        }
    }

    public event SoundPlayerFinishedEventHandler SoundPlayerFinished;

    protected void OnSoundPlayerFinished() {
        if ( this.SoundPlayerFinished != null ) {
            this.SoundPlayerFinished(this);
        }
    }

    private bool isPlaying  = false;
    public bool IsPlaying {
        get {
            return this.isPlaying;
        }
    }

    /// <summary>
    /// Compares the clip asset's name rather than clipName; Play sets clip before it sets
    /// isPlaying.
    /// </summary>
    public bool IsPlayingClip(string clipName) {
        return this.isPlaying && this.clip.name.Equals(clipName);
    }

    public float customVolume = 1.0f;
    public float Volume {
        get {
            return this.customVolume;
        }
        set {
            this.customVolume = Mathf.Clamp01(value);
        }
    }

    /// <summary>
    /// Non-custom volume is the category level times master, clamped, then times the clamped fade
    /// scale: Sfx at 0.9, master 1 and fade 0.5 give 0.45.
    /// </summary>
    public void AdjustVolume(float fadeScale = 1.0f) {
        if ( (this.flags & SoundPlayFlags.Custom) == SoundPlayFlags.Custom ) { // only custom
            this.AdjustCustomVolume(fadeScale);
        }
        else {
            this.audioSource.volume = Mathf.Clamp01(GetVolume(this.flags) * SoundSystem.Instance.MasterVolume) * Mathf.Clamp01(fadeScale);
        }
    }

    /// <summary>
    /// Also multiplies by the player's own Volume: Custom|Music with music 0.9, Volume 0.5, master
    /// 1 and no fade gives 0.45.
    /// </summary>
    public void AdjustCustomVolume(float fadeScale = 1.0f) {
        this.audioSource.volume = Mathf.Clamp01(GetVolume(this.flags) * this.Volume * SoundSystem.Instance.MasterVolume) * Mathf.Clamp01(fadeScale);
    }

    [HideInInspector]
    public SoundPlayFlags flags;

    public SoundPlayFlags Flags {
        get {
            return this.flags;
        }
        set {
            this.flags = value;
        }
    }

    /// <summary>
    /// Music wins when both the Music and Sfx bits are set; with neither bit, the player's own
    /// Volume is used.
    /// </summary>
    public float GetVolume(SoundPlayFlags flags) {
        if ( (flags & SoundPlayFlags.Music) == SoundPlayFlags.Music ) {
            return SoundSystem.Instance.MusicVolume;
        }
        if ( (flags & SoundPlayFlags.Sfx) == SoundPlayFlags.Sfx ) {
            return SoundSystem.Instance.SfxVolume;
        }
        return this.Volume;
    }

    /// <summary>
    /// Returns false and leaves clip null when SoundSystem cannot load the clip, but the flags are
    /// stored even then. Repeat maps straight onto AudioSource.loop.
    /// </summary>
    public bool SetPlayerParams(SoundPlayFlags flags, string clipName) {

        this.Flags = flags;

        this.clip = SoundSystem.Instance.LoadAudioClip(flags, clipName);
        if ( this.clip == null ) {
            return false;
        }

        this.clipName = clipName;

        if ( (flags & SoundPlayFlags.Repeat) == SoundPlayFlags.Repeat ) {
            this.audioSource.loop = true;
        }
        else {
            this.audioSource.loop = false;
        }

        return true;
    }

    /// <summary>
    /// Keeps the current flags and takes the clip's own name as clipName, so the loop mode follows
    /// whatever flags were set earlier.
    /// </summary>
    public bool SetPlayerParams(AudioClip srcClip) {
        this.Flags = flags;
        
        this.clip = srcClip;
        if ( this.clip == null ) {
            return false;
        }
        
        this.clipName = clip.name;
        
        if ( (flags & SoundPlayFlags.Repeat) == SoundPlayFlags.Repeat ) {
            this.audioSource.loop = true;
        }
        else {
            this.audioSource.loop = false;
        }

        return true;
    }
    
    /// <summary>
    /// Reconfigures from the clip already assigned on the AudioSource; SoundSystem uses this for
    /// scene-placed ambient and dynamic players.
    /// </summary>
    public void SetPlayerParams() {
        if ( this.audioSource != null && this.audioSource.clip != null ) {
            this.SetPlayerParams(this.flags, this.audioSource.clip.name);
        }
        else {
            Debug.LogWarning("No audio source nor clip", this);
        }
    }

    /// <summary>
    /// Prefers the clip from SetPlayerParams and falls back to the AudioSource's clip; with
    /// neither, nothing starts and isPlaying stays false.
    /// </summary>
    public void Play() {
        if ( DebuggerLog.SoundSystem ) {
            Debug.Log("Play " + clipName);
        }

        if ( clip != null ) {
            this.audioSource.clip = clip;
        }
        else if ( audioSource.clip != null ) {
            this.clip = audioSource.clip;
        }
        else {
            return;
        }

        this.audioSource.Play();
        // Position is reset so the clip starts from its beginning.
        this.audioSource.time = 0;
        this.AdjustVolume();

        // Resetting clipTime restarts Update's countdown toward clipLength.
        this.clipTime = 0;
        this.forceFadeOut = false; // step back from fade out

        // FadeIn drops the volume to zero at once, and Update then raises it each frame.
        if ( (flags & SoundPlayFlags.FadeIn) == SoundPlayFlags.FadeIn ) { // fade in
            this.fadingTime = fadeTime;
            this.FadeIn(this.fadingTime);
        }

        // Update ends a non-looping clip once clipTime passes this length.
        this.clipLength = this.audioSource.clip.length;
        this.isPlaying = true;
    }

    /// <summary>
    /// Ends the clip at once with no fade, and does nothing for a player that is not playing.
    /// </summary>
    public void ForceStop(bool sendEvent = true) {
        if ( this.isPlaying ) {
            this.ClipFinished(sendEvent);
        }
    }

    public void Stop(bool sendEvent = true) {
        if ( this.isPlaying ) {
            // With FadeOut the clip is not stopped here. clipLength becomes fadeTime, and
            // forceFadeOut makes Update end the clip when the fade is over, 6 seconds later with
            // the default fadeTime, even when Repeat is set.
            if ( (flags & SoundPlayFlags.FadeOut) == SoundPlayFlags.FadeOut ) {
                this.clipTime = 0;
                this.clipLength = this.fadeTime; // cut clip but fade out
                this.FadeOut(fadeTime);
                this.forceFadeOut = true;
            }
            else {
                ClipFinished(sendEvent);
            }
        }
    }

    /// <summary>
    /// Only the AudioSource pauses; isPlaying stays true, so the player keeps its place in
    /// SoundSystem's lists.
    /// </summary>
    public void Pause() {
        if ( this.isPlaying ) {
            this.pauseTime = this.audioSource.time;
            this.audioSource.Pause();
        }
        else {
            this.pauseTime = -1;
        }
    }

    /// <summary>
    /// pauseTime is not reset, so a second Resume seeks back to the same position.
    /// </summary>
    public void Resume() {
        if ( this.pauseTime >= 0 ) {
            this.audioSource.Play();
            this.audioSource.time = pauseTime;
        }
    }

    /// <summary>
    /// Listeners run before the source stops and before the player is released, so they still see
    /// its clip and flags.
    /// </summary>
    private void ClipFinished(bool sendEvent = true) {
        if ( sendEvent ) {
            this.OnSoundPlayerFinished();
        }

        this.audioSource.Stop();
        // Without DontRelease the clip goes to SoundSystem.UnloadClip, which unloads only Sfx
        // clips that are not preloaded, and both clip references are cleared.
        if ( (this.flags & SoundPlayFlags.DontRelease) == 0 ) {
            SoundSystem.Instance.UnloadClip(this.clip, this.Flags);

            this.clip = null;
            this.audioSource.clip = null;
        }

        // Removes the player from the working list, and pools it again unless SoundSystem keeps it
        // aside.
        SoundSystem.Instance.ReleasePlayer(this);

        this.fadeState = FadeType.None;
        this.isPlaying = false;
    }

    // Pause/resume SoundSystem
    private int lockCount = 0;
    /// <summary>
    /// Pausing or losing focus raises the count, and the opposite event lowers it; Update is
    /// skipped while the count is above zero.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if ( pauseStatus ) {
            ++this.lockCount;
        }
        else {
            --this.lockCount;
        }
    }

    void OnApplicationFocus(bool focusStatus) {
        if ( focusStatus ) {
            --this.lockCount;
        }
        else {
            ++this.lockCount;
        }
    }

    private void Update() {
        if ( this.lockCount > 0 ) {
            return;
        }

        if ( this.audioSource.isPlaying ) {
            if ( this.fadeState != FadeType.None ) {
                this.fadeCurrTime += Time.deltaTime;
                if ( this.fadeState == FadeType.FadeIn ) {
                    // Ramp example: with fadeTime 6 and 3 seconds elapsed the scale is 0.5, and
                    // when fading out it is 1 - 0.5. AdjustVolume clamps the scale to 0–1 on the
                    // frame that overshoots.
                    this.AdjustVolume(fadeCurrTime / fadeTime);
                }
                if ( this.fadeState == FadeType.FadeOut ) {
                    this.AdjustVolume(1.0f - fadeCurrTime / fadeTime);
                }
                // Once the ramp passes fadeTime, the volume keeps its last adjusted value.
                if ( fadeCurrTime > fadeTime ) {
                    this.fadeState = FadeType.None;
                }
            }
            
            if ( (flags & SoundPlayFlags.Repeat) != SoundPlayFlags.Repeat || forceFadeOut ) { // cut music for fadeout
                // Counting stops once clipTime reaches clipLength. The frame that crosses it
                // finishes the clip and returns, so nothing else runs on the released player.
                if ( this.clipTime < this.clipLength )
                {
                    this.clipTime += Time.deltaTime;
                    if ( this.clipTime > this.clipLength )
                    {
                        this.ClipFinished();
                        return;
                    }
                }
            }
        }
        else {

            // When the source has stopped by itself while isPlaying is still true, the clip ran
            // out.
            if ( this.isPlaying && Time.timeScale > 0 ) { // force dont remove on pause
                if ( DebuggerLog.SoundSystem ) {
                    Debug.Log("ON FINISHED " + this.clip.name);
                }
                this.ClipFinished();
            }
        }
    }

    #region fading
    public FadeType FadeState {
        get {
            return fadeState;
        }
    }

    public enum FadeType {
        None,
        FadeIn,
        FadeOut
    }

    FadeType fadeState = FadeType.None;

    /// <summary>
    /// Volume drops to zero at once, and Update raises it over fadeTime seconds.
    /// </summary>
    public void FadeIn( float lenght ) {
        this.fadeState = FadeType.FadeIn;
        this.fadingTime = lenght;
        this.fadeCurrTime = 0;
        this.AdjustVolume(0);
    }

    /// <summary>
    /// Starts from full volume, and Update lowers it to zero over fadeTime seconds.
    /// </summary>
    public void FadeOut( float lenght ) {
        this.fadeState = FadeType.FadeOut;
        this.fadingTime = lenght;
        this.fadeCurrTime = 0;
        
        this.AdjustVolume(1.0f);
    }

    #endregion
}
