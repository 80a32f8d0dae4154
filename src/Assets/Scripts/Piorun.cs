/*
 * Grows the object's uniform scale from 0 to maxScale each time ThunderInduction is called. It
 * hides the renderer once Interpolator.Update() stops reporting true. Init must run first; until
 * then, Update returns immediately and ThunderInduction has no Interpolator to restart.
 */
using UnityEngine;

public class Piorun : MonoBehaviour
{
    private Vector3 scale;
    private FloatInterpolator Interpolator;

    public void Init(float maxScale, float time)
    {
        Interpolator = new FloatInterpolator(0, maxScale, time);
        gameObject.renderer.enabled = false;
    }

    public void SetInductionTimeTo(float time)
    {
        Interpolator.SetPeriod(time);
    }

    public void Update()
    {
        if (Interpolator == null)
        {
            return;
        }

        if (Interpolator.Update())
        {
            scale.x = scale.y = scale.z = Interpolator.Value;
            gameObject.transform.localScale = scale;
            return;
        }
        else
        {
            gameObject.renderer.enabled = false;
        }

    }

    public void ThunderInduction()
    {
        gameObject.renderer.enabled = true;
        Interpolator.Restart();
    }
}
