/*
 * Moves a Transform's local position toward a destination in discrete steps rather than smoothly:
 * progress grows by Time.deltaTime times Speed, and each full 1/Steps of progress moves the
 * position one step along the line from StartPos.
 */
using UnityEngine;

public class StepMoveToKeyFrame : IAnimateKeyFrame
{
    public const float MinArrivalDistance = 0.005f;
    public Transform Source;
    public Vector3 Destination;
    public float Speed;
    public Vector3 StartPos;
    public float Elapsed;
    public int Steps;
    public float fSteps;
    public float fElapsed2;
    public float fCurrent;
    public int Id;
    private bool isPlaying;
    public StepMoveToKeyFrame (int id, Transform src, Vector3 dst, float speed, int steps)
    {
        Source = src;
        Destination = dst;
        Speed = speed;
        Id = id;
        Steps = steps;
        fSteps = 1f / Steps;
    }
    public bool Update ()
    {
        Elapsed += Time.deltaTime * Speed;
        fElapsed2 += Time.deltaTime * Speed;
        // Once progress passes 1 the move ends at the destination and the step loop is skipped.
        if (Elapsed > 1f)
        {
            isPlaying = false;
            Elapsed = 1f;
            fCurrent = 1f;
        }
        // Example: Steps 4 gives fSteps 0.25; with 0.6 accumulated the loop runs twice, fCurrent
        // becomes 0.5 and 0.1 carries over. Steps 0 makes fSteps infinite, so no step occurs until
        // the end.
        while (isPlaying && fElapsed2 > fSteps)
        {
            fElapsed2 -= fSteps;
            fCurrent += fSteps;
        }
        Source.localPosition = Vector3.Lerp (StartPos, Destination, fCurrent);
        return isPlaying;
    }
    public void Start ()
    {
        StartPos = Source.localPosition;
        Elapsed = 0f;
        fElapsed2 = 0f;
        fCurrent = 0f;
        isPlaying = true;
    }
    public void Stop () {}
    public bool IsEqual (object obj)
    {
        return false;
    }

    public int GetId ()
    {
        return Id;
    }
}
