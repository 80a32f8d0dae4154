/*
 * Scales this shadow by how far apart the two legs are. Example: baseSize.x 1, a leg gap of 0.4 on
 * x and shadowMult.x 2 give a scale of 1.8 on x.
 */
using UnityEngine;

public class CzajnikCien : MonoBehaviour
{
    public Transform shadowBar;

    public Transform LeftLeg;

    public Transform RightLeg;

    public Vector2 shadowMult;

    public Vector2 baseSize;

    private void Update()
    {
        Vector2 vector = new Vector2(Mathf.Abs(this.LeftLeg.position.x - this.RightLeg.position.x), Mathf.Abs(this.LeftLeg.position.y - this.RightLeg.position.y));
        Vector3 localScale = base.transform.localScale;
        localScale.x = this.baseSize.x + vector.x * this.shadowMult.x;
        localScale.y = this.baseSize.y + vector.y * this.shadowMult.y;
        base.transform.localScale = localScale;
    }
}
