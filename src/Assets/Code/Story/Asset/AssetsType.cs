/// <summary>
/// Represents all Unity types of resources.
/// </summary>
public enum AssetType
{
    AnimationClip,
    AudioClip,
    Cubemap,
    Flare,
    Font,
    GUISkin,
    /// <summary>
    /// Invalid is -1. Material is pinned to 6, so the members after it run from Mesh 7 to Texture2D
    /// 14.
    /// </summary>
    Invalid = -1,
    Material = 6,
    Mesh,
    MovieTexture,
    PhysicMaterial,
    Prefab,
    RenderTexture,
    Shader,
    TextAsset,
    Texture2D
}
