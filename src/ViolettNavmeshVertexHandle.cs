/*
 * Editor handle for one mesh vertex, holding one value per channel. NavigationMesh creates one per
 * vertex, reads its values back each Update, and has it draw the selected channel as a gizmo.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ViolettNavmeshVertexHandle : MonoBehaviour
{
    public NavigationMesh navMesh;

    /// <summary>
    /// These values hold only until NavigationMesh assigns the active channels.
    /// </summary>
    [SerializeField]
    public Vector3 Normal = new Vector3(0.0f,0.0f,1.0f);
    [SerializeField]
    public float Scale    = 1.0f;
    [SerializeField]
    public Color Shade    = Color.white;
    [SerializeField]
    public Vector3 Zoom   = Vector3.zero;

    /// <summary>
    /// Static, so one selection applies to every handle; NavigationMesh.SelectChannel sets it.
    /// </summary>
    public static ChannelType selectedChannel;

    void Update()
    {   
    }

    /// <summary>
    /// Hands over to the mesh, so selecting one handle draws all of the mesh's handles.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if ( null != navMesh )
        {
            navMesh.OnDrawGizmosSelected();
        }
    }

    /// <summary>
    /// Each channel is drawn as a ray from the handle. Scale and shade use a vertical ray whose
    /// length is the scale or the colour's grayscale, with shade tinted in its opaque colour. Zoom
    /// and normal draw their vector, and None draws nothing.
    /// </summary>
    public void DrawGizmos()
    {
        switch(selectedChannel)
        {
            case ChannelType.Scale:
                Gizmos.color = Color.white;
                Gizmos.DrawRay(transform.position, new Vector3(0.0f,Scale,0.0f));
                break;
            case ChannelType.Zoom:
                Gizmos.color = Color.white;
                Gizmos.DrawRay(transform.position, Zoom);
                break;
            case ChannelType.Normal:
                Gizmos.color = Color.white;
                Gizmos.DrawRay(transform.position, Normal);
                break;
            case ChannelType.Shade:
                Gizmos.color = new Color(Shade.r, Shade.g,Shade.b,1.0f);
                Gizmos.DrawRay(transform.position, new Vector3(0.0f,Shade.grayscale,0.0f));
                break;
        }
    }
}
