/*
 * Turns this transform about local Y between four quarter-turn directions. Rot_Left and Rot_Right
 * stop any running Rotate_Courtine, snap Y to the current direction's angle, step direction, set
 * angle_Y and restart the coroutine. The coroutine eases Y toward angle_Y, snaps it, and clears
 * violett's look target. Set_Rot jumps straight to a direction without easing. Setting Left or
 * Right makes the next Update perform one step and clear the flag.
 */
using UnityEngine;
using System.Collections;

public class WulkanPosagRotator : MonoBehaviour
{
    public Direction direction;
    
    /// <summary>
    /// Y angle the coroutine eases toward.
    /// </summary>
    private float angle_Y;
    
    public bool Left;
    public bool Right;
    
    public AdventureNPC violett;

	void Start ()
    {
      
    }
    
    void Update()
    {
        if(Right)
        {
            Rot_Right();
            Right=false;
        }
        if(Left)
        {
            Rot_Left();
            Left=false;
        }
    }
    public int GetDirectionVal 
    {
        get{ return (int)(direction);}
    }
    public void Rot_Left()
    {
        StopCoroutine("Rotate_Courtine");
        switch(direction)
        {
            // From Dir_0 the angle snaps to 359 rather than 0, so easing to 270 falls through 89
            // degrees instead of climbing through 270.
            case Direction.Dir_0: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,359.0f,transform.localEulerAngles.z); direction = Direction.Dir_270; angle_Y = 270.0f;       break;
            case Direction.Dir_270: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,270.0f,transform.localEulerAngles.z); direction = Direction.Dir_180; angle_Y = 180.0f;     break;
            case Direction.Dir_180: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,180.0f,transform.localEulerAngles.z); direction = Direction.Dir_90; angle_Y = 90.0f;      break;
            case Direction.Dir_90: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,90.0f,transform.localEulerAngles.z); direction = Direction.Dir_0; angle_Y = 0.0f;      break;
        }
        StartCoroutine("Rotate_Courtine");
    }
    
    public void Rot_Right()
    {
        StopCoroutine("Rotate_Courtine");
        switch(direction)
        {
            case Direction.Dir_0: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,0.0f,transform.localEulerAngles.z); direction = Direction.Dir_90; angle_Y = 90.0f;      break;
            case Direction.Dir_90: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,90.0f,transform.localEulerAngles.z); direction = Direction.Dir_180; angle_Y = 180.0f;     break;
            case Direction.Dir_180: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,180.0f,transform.localEulerAngles.z); direction = Direction.Dir_270; angle_Y = 270.0f;      break;
            // From Dir_270 the target is 360 rather than 0, so easing rises a quarter turn from
            // 270 instead of falling back through 270 degrees.
            case Direction.Dir_270: transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,270.0f,transform.localEulerAngles.z); direction = Direction.Dir_0; angle_Y = 360.0f;       break;
        }
        StartCoroutine("Rotate_Courtine");
    }
    
    public void Set_Rot(int val)
    {
        // Values outside 0 to 3 leave direction and angle_Y unchanged and only reapply the current
        // angle.
        switch(val)
        {
            case 0: direction = Direction.Dir_0; angle_Y = 0.0f;      break;
            case 1: direction = Direction.Dir_90; angle_Y = 90.0f;      break;
            case 2: direction = Direction.Dir_180; angle_Y = 180.0f;      break;
            case 3: direction = Direction.Dir_270; angle_Y = 270.0f;      break;
        }
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,angle_Y,transform.localEulerAngles.z);
        
    }
    
    IEnumerator Rotate_Courtine()
    {
      // Each frame moves y a deltaTime*3 fraction of the way and stops within 1 degree, then snaps
      // exactly.
      while(Mathf.Abs(transform.localEulerAngles.y-angle_Y)>1)
      {
        // x and z are lerped toward their own current values, so only y changes.
        transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles,new Vector3(transform.localEulerAngles.x,angle_Y,transform.localEulerAngles.z),Time.deltaTime*3.0f);
        yield return 0; 
      }
      transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,angle_Y,transform.localEulerAngles.z);
      // Releases the look target that WulkanPosag.RotateMe set before the turn.
      violett.LookAt(null,false);
      StopCoroutine("Rotate_Courtine");
      yield return 0;
    }
    
    
    
    /// <summary>
    /// Each value is the number of quarter turns, the same number that GetDirectionVal returns and
    /// Set_Rot accepts.
    /// </summary>
    public enum Direction
    {
        Dir_0 = 0,
        Dir_90 = 1, 
        Dir_180 = 2, 
        Dir_270 = 3
    }
    
}
