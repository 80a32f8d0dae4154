/*
 * Writes a message read from the cutscene data to the Unity log together with the current game
 * time, and finishes within Start.
 */
using UnityEngine;

public class DebugLogCutscene : Cutscene
{
    public string message;

    public DebugLogCutscene(GameBinaryReader reader) : base(reader)
    {
        message = reader.ReadString();
    }

    public override void Start()
    {
        // Clearing IsPlaying first means the command counts as done even when logging is switched
        // off.
        IsPlaying = false;
        if (DebuggerLog.AllowDebugLogCutscene)
        {
            Debug.Log(message + " [" + Time.time + "]");
        }

    }
}
