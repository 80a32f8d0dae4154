/*
 * Cannon puzzle item. Pressing the linked button near the placement point arms aiming, dragging
 * sets the angle and power and draws powerLine, and releasing asks for a firing cutscene. Click
 * allows aiming only when violett is within minRange of placement. Drag turns the pointer offset
 * from the press point into Xangle and shootPower, and Update eases the local X rotation toward
 * Xangle. Shoot spawns a bullet pushed toward target. BuletLife follows the bullet each frame
 * until its life runs out or inHole finds a target near its path. Hit picks a cutscene from how
 * many targets are left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WulkanArmata : AdventureItem
{
    /// <summary>
    /// Click compares the distance from violett to placement against this value; at or beyond it,
    /// aiming is refused.
    /// </summary>
    public float minRange = 0.5f;
    /// <summary>
    /// Assigned to the bullet Rigidbody's mass, so a larger value makes the same launch force give
    /// a smaller speed.
    /// </summary>
    public float buletGravity = 1.0f;
    public float buletPowerMult = 500.0f;
    /// <summary>
    /// Seconds a bullet may fly before BuletLife destroys it without a hit.
    /// </summary>
    public float buletLife = 1.0f;
    
    /// <summary>
    /// Degree limits that Drag clamps Xangle to.
    /// </summary>
    public float MinAngle = 20.0f;
    public float MaxAngle = 180.0f;
    
    
    public Transform violett;
	public Transform placement;
    public Object BuletPrefab;
    public Transform target;
    /// <summary>
    /// Targets not yet hit. Entries are removed on a hit, or in DelayInit if already marked 10, and
    /// Hit reads the remaining Count.
    /// </summary>
    public List<WulkanTarget> targets;
    
    public Transform lufa;
    
    public GameObject smoke; 
    
    public LineRenderer powerLine;
    
    /// <summary>
    /// Set on press when in range; it gates Drag and the release handling.
    /// </summary>
    private bool close_enough;
    private float shootPower;
    /// <summary>
    /// Last drag offset accepted inside the angle limits; its direction is what powerLine draws.
    /// </summary>
    private Vector2 ldelta;
    private float Xangle = 25.75f;
    
    /// <summary>
    /// Aim saved by Reload and restored by LastAimInvoke.
    /// </summary>
    private float LXangle= 25.75f;
    
    
    public ButtonBase button;
    public Camera cam;
    
    /// <summary>
    /// False between Reload and LastAimInvoke, so drags are ignored while loading.
    /// </summary>
    private bool inputer = true;
    
    public float shootPowerMax = 1.0f;
    bool _cursorLocked = false;
    
    public void Shoot(string s,int i)
    {   
        
        smoke.animation.Play();
        
        GameObject bullet = (GameObject)Instantiate(BuletPrefab,lufa.transform.position,Quaternion.identity);
        Rigidbody bulet_rigid = bullet.GetComponent<Rigidbody>();
        // Force is the unit vector toward target times the distance times buletPowerMult times
        // shootPower. For example, a target 4 units away with a multiplier of 500 and power 0.5
        // gives a magnitude of 1000.
        bulet_rigid.AddForce((Vector3.Normalize(target.position-lufa.transform.position))*Vector3.Distance(target.position,lufa.transform.position)*buletPowerMult*shootPower);
        bulet_rigid.mass = buletGravity;
        // Carries the bullet, its remaining life and its last position. Because it is a struct,
        // BuletLife changes its own copy.
        courtineParams prm = new courtineParams();
        prm.life = buletLife;
        prm.obj = bulet_rigid;
        prm.lpos = prm.obj.transform.position;
        StartCoroutine("BuletLife",prm);  
    }
    /// <summary>
    /// Perpendicular distance from point to the infinite line through the ray: the cross product of
    /// the unit direction and the offset. Direction (1,0,0) with offset (3,2,0) gives 2.
    /// </summary>
    float DistanceToLine(Ray ray, Vector3 point)
    {
        return Vector3.Cross(ray.direction, point - ray.origin).magnitude;
    }
    public struct courtineParams
    {
        public Rigidbody obj;
        public float life;
        public Vector3 lpos;
    };
    
    /// <summary>
    /// The ray runs from last frame's position through the current one, so the whole line of travel
    /// is tested, not only the current point. The first target in list order that is within its
    /// distance wins.
    /// </summary>
    bool inHole(courtineParams prm)
    {
        WulkanTarget t = null;
        foreach(WulkanTarget tt in targets)
        {
            Ray ray = new Ray(prm.lpos,prm.obj.transform.position - prm.lpos);
            // The direction is zero when the bullet has not moved since lpos was taken, as on the
            // first pass, so the check is skipped then.
            if(ray.direction != Vector3.zero && DistanceToLine(ray,tt.transform.position) <tt.distance)
            {
                t = tt;
                break;
            }
        }
        if(t != null)
        {
            // Hit runs before Remove, so Count still includes the struck target; the first of four
            // hits sees 4.
            Hit();
            targets.Remove(t);
            // The mark of 10 lets DelayInit drop this target again when the scene is initialized
            // later.
            t.AdventureVarible = 10;
            t.GetComponentInChildren<Animation>().Play();
            return true;
        }
        return false;
    }
    public void Hit()
    {
        // Counts outside 1 to 4 play nothing.
        switch(targets.Count)
        {
        case 4:
            CutsceneManager.Instance.PlayCutsceneChecked(31);
            break;
        case 3:
            CutsceneManager.Instance.PlayCutsceneChecked(27);
            break;
        case 2:
            CutsceneManager.Instance.PlayCutsceneChecked(33);
            break;
        case 1:
            CutsceneManager.Instance.PlayCutsceneChecked(29);
            break;
        }
    }
    IEnumerator BuletLife(courtineParams prm)
    {
        // The single & evaluates inHole on every pass, even after life reaches zero. A hit or
        // expiry both end the loop and destroy the bullet.
        while(prm.life>0 & !inHole(prm))
        {
            prm.life -= Time.deltaTime;
            prm.lpos = prm.obj.transform.position;
            yield return 0;
        }
        Object.Destroy(prm.obj.gameObject);
        yield return 0;
    }
    public override void OnInitialize()
    {
        base.OnInitialize();
        button.OnDrag += Drag;
        button.OnClick += Click;
        Invoke("DelayInit",0.1f);
    }
    void DelayInit()
    {
        // Walks backwards so RemoveAt does not shift entries that are still to be visited.
        for(int i = targets.Count-1; i>=0 ; i--)
        {
            if(targets[i].AdventureVarible == 10)
            {
                targets.RemoveAt(i);
            }
        }
    }   
    public void Click(InputPhase inputPhase, ButtonBase button)
	{
        if(inputPhase == InputPhase.InputStarted)
		{
            // Proceeds when no cutscene is playing or the current one can be broken.
            if(!CutsceneManager.Instance.IsPlaying | CutsceneManager.Instance.CanBreak)
            {
                if(Vector3.Distance(violett.position,placement.position) < minRange)
                {
                    if(!_cursorLocked)
                    {
                        _cursorLocked = true;
                        CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
                    }
                    // scr keeps this object's screen depth so pointer positions can be mapped back
                    // to world space at the same depth in Drag.
                    scr = cam.WorldToScreenPoint(transform.position);
                    sclick = cam.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,scr.z));
                    // Shifts the press point 0.05 to the left, so delta.x starts at 0.05 rather
                    // than 0.
                    sclick = new Vector3(sclick.x-0.05f,sclick.y,sclick.z); 
                    powerLine.enabled = true;
                    close_enough = true;
                }
                else
                {
                    CutsceneManager.Instance.StopCutscene();
                    CutsceneManager.Instance.PlayCutsceneChecked(18);
                    powerLine.enabled = false;
                    close_enough = false;
                }  
            }
            button.OnFocusOff();
        }
        else if(inputPhase == InputPhase.InputEnded)
        {
            if(close_enough) 
            {
                if(_cursorLocked)
                {
                    _cursorLocked = false;
                    CursorScript.Instance.UnlockCursor();
                }
                
                // With shootPowerMax 1, the power must exceed 0.25. Drag never lets it fall below
                // 0.20, so a very short drag still fails this test and gives a hint instead.
                if(shootPower > shootPowerMax*0.25f)
                {
                    if(!CutsceneManager.Instance.IsPlayingCut(14))
                    {
                        CutsceneManager.Instance.PlayCutsceneChecked(17);
                    }
                }
                else
                {
                    RequestHint(AdventureItemHintType.Input);
                    AdventureScene.Instance.PlayViolettHmmCutscene();
                }
                
                powerLine.enabled = false;
            }
            button.OnFocusOff();
        }

    }
   
    Vector3 sclick;
    Vector3 scr;
    
	void Drag(Vector3 position, ButtonBase button)
	{
        if(inputer & close_enough)
        {
            Vector3 a = cam.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,scr.z));
            // Pointer positions left of the press point are ignored. delta.x grows to the right
            // and delta.y grows downward.
            if((a.x-sclick.x) >= 0)
            {
                Vector2 delta = new Vector2((a.x-sclick.x),(sclick.y-a.y));
                // Pointer 0.3 right of and 0.3 below the press point gives delta (0.3,0.3), an
                // angle of 45 degrees and power of about 0.424.
                Xangle = Mathf.Atan2(delta.y,delta.x)*180/Mathf.PI;
                if(Xangle >= MinAngle & Xangle <= MaxAngle)
                {
                    ldelta = delta;
                    shootPower = Vector2.Distance(delta,Vector2.zero);
                }
                else
                {
                    // Outside the limits, power uses the current x with the last accepted y.
                    shootPower = Vector2.Distance(new Vector2(delta.x,ldelta.y),Vector2.zero);
                    if(Xangle>MaxAngle)
                    {
                        Xangle=MaxAngle;
                        // ldelta is rebuilt at the clamped angle with the new power, so powerLine
                        // lies along the limit.
                        ldelta = new Vector2(Mathf.Cos(Mathf.Deg2Rad*Xangle),Mathf.Sin(Mathf.Deg2Rad*Xangle))*shootPower;
                    }
                    if(Xangle<MinAngle)
                    {
                        Xangle = MinAngle;
                        ldelta = new Vector2(Mathf.Cos(Mathf.Deg2Rad*Xangle),Mathf.Sin(Mathf.Deg2Rad*Xangle))*shootPower;
                    }
                }
                powerLine.SetPosition(0,new Vector3(transform.position.x,transform.position.y,powerLine.transform.position.z));
                Vector2 ldeltaNormalized = ldelta.normalized;
                // Above the maximum only the drawn line is capped; shootPower itself keeps the
                // larger value. y is subtracted to turn the downward-positive delta back into
                // world space.
                if(shootPower > shootPowerMax)
               
                   powerLine.SetPosition(1,new Vector3(transform.position.x+ldeltaNormalized.x*shootPowerMax,transform.position.y-ldeltaNormalized.y*shootPowerMax,powerLine.transform.position.z));
                else
                {
                    if(shootPower < shootPowerMax*0.20f)
                    {
                        shootPower = shootPowerMax*0.20f;
                    }
                    powerLine.SetPosition(1,new Vector3(transform.position.x+ldeltaNormalized.x*shootPower,transform.position.y-ldeltaNormalized.y*shootPower,powerLine.transform.position.z));
                }

            }
        }
    }
    
    public override void Update()
    {
        base.Update();
        Vector3 a = transform.localEulerAngles;
        if(Mathf.Abs(a.x-Xangle) > 0.5f)
        {
            // Eases by deltaTime*10 each frame and stops adjusting within 0.5 degrees.
            a.x = Mathf.LerpAngle(a.x,Xangle,Time.deltaTime*10.0f);
            transform.localEulerAngles = a;
        }
    }
    /// <summary>
    /// Saves the aim, swings the barrel to -26 degrees and blocks drags until LastAim restores them
    /// 0.3 s later.
    /// </summary>
    public void Reload()
    {
        LXangle = Xangle;
        Xangle = -26.0f;
        inputer = false;
    }
    public void LastAim()
    {
        Invoke("LastAimInvoke",0.3f);
    }
    void LastAimInvoke()
    {
        Xangle = LXangle;
        inputer = true;
    }
}
