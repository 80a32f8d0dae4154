using UnityEngine;

// The surface properties of an NPC where it stands (scale, zoom, shade, normal): filled by PropertiesAgent, applied by AdventureNPC.
[System.Serializable]
public class NPCProperty : DefaultProperty
{
    public void SetDefaults(DefaultProperty defaults)
    {
        scale = defaults.scale;
        zoom = defaults.zoom;
        shade = defaults.shade;
        normal = defaults.normal;
    }
}
