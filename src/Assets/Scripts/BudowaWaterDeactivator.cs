/*
 * Sets the water material's _tiltingy shader value from tiling_y, and can switch its object off.
 */
using UnityEngine;

public class BudowaWaterDeactivator : MonoBehaviour
{
    public float tiling_y = 1f;

    private void Awake()
    {
        // renderer.material returns this renderer's own material instance, so the value does not
        // change other objects that share the material.
        Material material = base.renderer.material;
        material.SetFloat("_tiltingy", this.tiling_y);
    }

    public void WaterHide()
    {
        base.gameObject.SetActive(false);
    }
}
