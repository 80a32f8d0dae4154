/*
 * Scene controller for this area. Start saves Physics.gravity and replaces it with -2 on Y, and
 * OnLeaveArea restores it before the base handles leaving. Each Update, the first follows entry
 * whose trigger lies within triggerDistance of the hero sets the camera target and ends the
 * method. Otherwise the camera follows the hero. When AdventureManager.IsDeveloper is set, key 1
 * toggles fireControl.waterPower and variable 30012 together.
 */
using UnityEngine;

public class WulkanScene : AdventureScene
{
    [System.Serializable]
    public class CamAltTarget
    {
        public Transform transform;
        public Transform trigger;
        public float triggerDistance;
    }
    public CamAltTarget[] follows;
    private Vector3 OrginalGravity;
    
    public WulkanFireControl fireControl;
    
    #region S
    public override void OnInitialize()
    {
        base.OnInitialize();
    }
    
    public override void Start()
    {
        base.Start();
        OrginalGravity = Physics.gravity;
        Physics.gravity = new Vector3(0.0f,-2.0f,0.0f);
        
    }
    
    public override void Update()
    {
        base.Update();
        foreach(CamAltTarget ca in follows )
        {
            if(Vector3.Distance(currentHero.transform.position,ca.trigger.position) < ca.triggerDistance)
            {
                // A null transform keeps whatever the camera already follows while the hero is
                // inside that zone.
                if(ca.transform != null)
                {
                    adventureCamera.followTarget = ca.transform;
                }
                 // Returning here also skips the developer key check while the hero is inside any
                 // zone.
                 return;
            }
        }
        adventureCamera.followTarget =  currentHero.transform;
        if(AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.Alpha1))
        {
            if(!fireControl.waterPower)
            {
                fireControl.waterPower = true;
                AdventureManager.Instance.SetVariable(30012,0x02);
            }
            else
            {
                fireControl.waterPower = false;
                AdventureManager.Instance.SetVariable(30012,0);
            }
        }
    }
    
	public override int OnLeaveArea(int areaIdx, bool play)
    {
        Physics.gravity = OrginalGravity;
        return base.OnLeaveArea(areaIdx, play);
    }
	#endregion
}
