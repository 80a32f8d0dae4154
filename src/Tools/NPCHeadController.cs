using UnityEngine;

// The look controller placed on a head: the target can also be set as a property.
public class NPCHeadController : NPCLookAtController {
    public Transform TargetTransform {
        get { return Target; }
        set { SetTarget(value, false); }
    }
}
