/*
 * Declares a void callback type whose only argument is a SoundPlayer.
 */
using UnityEngine;

public delegate void SoundPlayerFinishedEventHandler(SoundPlayer source);
