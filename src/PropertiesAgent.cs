/*
 * Samples per-vertex channel values from baked navigation meshes below the agent. It casts a ray
 * straight down, walks the surface hits from nearest to farthest, and blends the hit triangle's
 * three corner values with the hit's barycentric weights into an NPCProperty. Initialize must run
 * before GetProperties, and each surface needs a compiled navmesh.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fallback values handed to NPCProperty.SetDefaults.
/// </summary>
[System.Serializable]
public class DefaultProperty
{
    public float scale = 1.0f;
    public Vector3 zoom = Vector3.zero;
    public Color shade = Color.white;
    public Vector3 normal = Vector3.one;
    public DefaultProperty() { }
}

public class PropertiesAgent : MonoBehaviour {

    int layerMask;

    public DefaultProperty defaultProperty;
    public NavigationMesh[] surface;

    List<Collider> colliderList;

    public PropertiesAgent() { }

    public void Initialize() {
        // A mask with only the bit of the layer named Property.
        layerMask = 1 << LayerMask.NameToLayer("Property");
        colliderList = new List<Collider>();
        for (int i = 0; i < surface.Length; ++i) {
            // The surfaces are hidden at runtime and used only for their colliders.
            if (surface[i].renderer != null)
                surface[i].renderer.enabled = false;
            // colliderList[i] pairs with surface[i], so a hit collider's index picks its surface.
            colliderList.Add(surface[i].GetComponent<Collider>());
        }
    }

    public void SetDefaults(ref NPCProperty npcProperty) {
        npcProperty.SetDefaults(defaultProperty);
    }

    RaycastHit[] RayCastAll() {
        // Looks 100 units down from the agent's position.
        return Physics.RaycastAll(transform.position, Vector3.down, 100.0f, layerMask);
    }

    /// <summary>
    /// Returns the mask of the channels it wrote, which may be fewer than those in checkMask.
    /// </summary>
    public ChannelType GetProperties(ref NPCProperty npcProperty, ChannelType checkMask) {
        ChannelType retMask = ChannelType.None;
        if (surface.Length == 0)
            return retMask;

        List<RaycastHit> hitList = new List<RaycastHit>(RayCastAll());
        // Sorting nearest first lets the nearest surface win, because a channel already in retMask
        // is skipped on later hits.
        hitList.Sort((x, y) => (x.point - transform.position).sqrMagnitude.CompareTo((y.point - transform.position).sqrMagnitude));
        for (int i = 0; i < hitList.Count; ++i) {
            int sIndex = colliderList.IndexOf(hitList[i].collider);
            if (sIndex == -1)
                continue;
            int tIndex = hitList[i].triangleIndex;
            Vector3 bWeight = hitList[i].barycentricCoordinate;

            for (int j = 0; j < surface[sIndex].channels.Count; ++j) {
                // Channels outside checkMask are skipped.
                if ((surface[sIndex].channels[j] & checkMask) != surface[sIndex].channels[j])
                    continue;
                if ((surface[sIndex].channels[j] & retMask) == surface[sIndex].channels[j])
                    continue;
                if (surface[sIndex].channels[j] == ChannelType.Scale) {
                    float[] triScale = surface[sIndex].compiledNavmesh[tIndex].scale;
                    // Example: corner scales 1, 2 and 3 with weights (0.5,0.25,0.25) give 0.5 +
                    // 0.5 + 0.75 = 1.75.
                    npcProperty.scale = triScale[0] * bWeight.x + triScale[1] * bWeight.y + triScale[2] * bWeight.z;
                }
                if (surface[sIndex].channels[j] == ChannelType.Zoom) {
                    Vector3[] triZoom = surface[sIndex].compiledNavmesh[tIndex].zoom;
                    npcProperty.zoom = triZoom[0] * bWeight.x + triZoom[1] * bWeight.y + triZoom[2] * bWeight.z;
                }
                if (surface[sIndex].channels[j] == ChannelType.Shade) {
                    Color[] triShade = surface[sIndex].compiledNavmesh[tIndex].shade;
                    npcProperty.shade = triShade[0] * bWeight.x + triShade[1] * bWeight.y + triShade[2] * bWeight.z;
                }
                if (surface[sIndex].channels[j] == ChannelType.Normal) {
                    Vector3[] triNormal = surface[sIndex].compiledNavmesh[tIndex].normal;
                    npcProperty.normal = triNormal[0] * bWeight.x + triNormal[1] * bWeight.y + triNormal[2] * bWeight.z;
                }
                retMask |= surface[sIndex].channels[j];
            }
        }
        return retMask;
    }
}
