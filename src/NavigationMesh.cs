/*
 * Edits per-vertex data channels (normal, scale, shade, zoom) of the MeshFilter's shared mesh in
 * the editor, and bakes them into a per-triangle array with neighbour links. OnEnable replaces the
 * child handle objects with one sphere per mesh vertex, each carrying that vertex's channel
 * values. Update then copies handle positions back into the mesh each frame and previews the
 * selected channel as vertex colours. The arrays normals, scale, shade and zoom run parallel to
 * vertices, indexed by vertex. CompileNavigationMesh depends on OnEnable having set mesh and does
 * nothing otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class NavigationMesh : MonoBehaviour
{
    /// <summary>
    /// Defaults used when a channel array is created, reset or grown to the vertex count.
    /// </summary>
    public const float        defaultScale = 1.0f;
    public static Color     defaultShade  = Color.white;
    public static Vector3   defaultNormal = new Vector3(0.0f,1.0f,0.0f);
    public static Vector3   defaultZoom   = Vector3.zero;

    /// <summary>
    /// Baked record of one mesh triangle, with its corner positions and, for each active channel,
    /// one value per corner.
    /// </summary>
    [System.Serializable]
    public class Triangle
    {
        /// <summary>
        /// neighbours[e] is the triangle sharing the edge from vertices[e] to vertices[(e+1)%3], or
        /// -1 when no triangle shares it.
        /// </summary>
        public int[]        neighbours = new int[3]; // indexes to neighbouring triangles
        public int          index;
        public Vector3[]    vertices = new Vector3[3];
        public Vector3      center;
        /// <summary>
        /// Midpoints in the same edge order as neighbours.
        /// </summary>
        public Vector3[]    edgeCenters = new Vector3[3];
        /// <summary>
        /// The per-corner channel arrays stay null unless that channel was active when
        /// CompileNavigationMesh ran.
        /// </summary>
        public float[]      scale;
        public Color[]      shade;
        public int          layer  = 1;
        public Vector3[]    zoom;
        public Vector3[]    normal;

        /// <summary>
        /// Example: corners (0,0,0), (3,0,0) and (0,0,3) give center (1,0,1) and edge centres
        /// (1.5,0,0), (1.5,0,1.5) and (0,0,1.5).
        /// </summary>
        public Triangle(Vector3[] vertices)
        {
            this.vertices[0] = vertices[0];
            this.vertices[1] = vertices[1];
            this.vertices[2] = vertices[2];

            center = (this.vertices[0]+this.vertices[1]+this.vertices[2])/3.0f;

            edgeCenters[0] = (this.vertices[0]+this.vertices[1])/2.0f;
            edgeCenters[1] = (this.vertices[1]+this.vertices[2])/2.0f;
            edgeCenters[2] = (this.vertices[2]+this.vertices[0])/2.0f;
        }
    }

    public List<ViolettNavmeshPath> paths = new List<ViolettNavmeshPath>();
    /// <summary>
    /// The shared mesh, set in OnEnable; Update writes into it in place.
    /// </summary>
    private Mesh        mesh;
    private Vector3[]   vertices;
    /// <summary>
    /// Preview colours, one per vertex, pushed to the mesh every Update.
    /// </summary>
    private Color[]     colors;
    public Color        defaultMeshColor = Color.green;
    /// <summary>
    /// Per-vertex channel values, kept public so they are serialized with the component and survive
    /// re-enabling.
    /// </summary>
    public Color[]      shade;
    public Vector3[]    normals;
    public float[]      scale;
    public Vector3[]    zoom;
    public int[]        triangles;
    /// <summary>
    /// Which channel Update writes back from the handles and shows in the vertex colours.
    /// </summary>
    public ChannelType  selectedChannel = ChannelType.None;
    /// <summary>
    /// The active channels; only these get arrays synced, previewed and baked.
    /// </summary>
    public List<ChannelType> channels;
    /// <summary>
    /// One handle per vertex, in vertex order, so handles[i] belongs to vertices[i].
    /// </summary>
    private List<ViolettNavmeshVertexHandle>    handles = new List<ViolettNavmeshVertexHandle>();
    private Vector3     vertPos;
    public Vector3      sphereScale = new Vector3(0.01f,0.01f,0.01f);
    public int          triangleIndex = -1;


    /// <summary>
    /// Result of CompileNavigationMesh, which PropertiesAgent reads by the triangle index of a
    /// raycast hit.
    /// </summary>
    public Triangle[]   compiledNavmesh;

    #region editor
    /// <summary>
    /// Each handle's OnDrawGizmosSelected calls this, so selecting any single handle draws the
    /// gizmos of every handle. The loop stops at the first null entry, so handles after it are not
    /// drawn.
    /// </summary>
    public void OnDrawGizmosSelected()
    {
        if ( null != handles )
        {
            foreach ( var h in handles )
            {
                if ( null == h )
                {
                    return;
                }

                h.DrawGizmos();
            }
        }
    }

    /// <summary>
    /// None and channels already present are ignored. A new channel gets a fresh array of defaults,
    /// and then every handle is synced.
    /// </summary>
    public void AddChannel(ChannelType addition)
    {
        if ( channels.Contains(addition) || addition == ChannelType.None )
        {
            return;
        }


        channels.Add(addition);
        ResetChannel(addition);
        RefreshHandles();

    }
    /// <summary>
    /// Copies the array value of each active channel into the matching handle and relinks the
    /// handle to this mesh. Each array needs at least handles.Count entries; OnEnable sizes both to
    /// the vertex count.
    /// </summary>
    public void RefreshHandles()
    {
        if ( null == handles )
        {
            return;
        }

        for ( var i = 0; i < handles.Count;  i++ )
        {
            if ( channels.Contains(ChannelType.Normal) )
            {
                handles[i].Normal = normals[i];

            }

            if ( channels.Contains(ChannelType.Scale) )
            {
                handles[i].Scale = scale[i];
            }


            if ( channels.Contains(ChannelType.Shade) )
            {   
                handles[i].Shade = shade[i];
            }

            if ( channels.Contains(ChannelType.Zoom) )
            {
                handles[i].Zoom = zoom[i];
            }

            handles[i].navMesh = this;
        }
    }

    /// <summary>
    /// Replaces the channel's array with a new one of vertex count filled with the default,
    /// discarding earlier edits. The handle at the same index gets the same default.
    /// </summary>
    public void ResetChannel(ChannelType reset)
    {
        switch(reset)
        {

            case ChannelType.Normal:
            {
                normals = new Vector3[vertices.Length];
                for ( var i = 0; i < normals.Length;  i++ )
                {
                    if ( null != handles )
                    {
                        handles[i].Normal = defaultNormal;
                    }
                    
                    normals[i] = defaultNormal;
                }
            }
            break;

            case ChannelType.Shade:
            {
                shade = new Color[vertices.Length];
                for ( var i = 0; i < shade.Length;  i++ )
                {
                    if ( null != handles )
                    {
                        handles[i].Shade = defaultShade;
                    }
                    
                    shade[i] = defaultShade;
                }
            }
            break;

            case ChannelType.Scale:
            {
                scale = new float[vertices.Length];
                for ( var i = 0; i < scale.Length;  i++ )
                {
                    if ( null != scale )
                    {
                        handles[i].Scale = defaultScale;
                    }
                    
                    scale[i] = defaultScale;
                }
            }
            break;
            
            case ChannelType.Zoom:
            {
                zoom = new Vector3[vertices.Length];
                for ( var i = 0; i < zoom.Length;  i++ )
                {
                    handles[i].Zoom = defaultZoom;
                    zoom[i] = defaultZoom;
                }
            }
            break;
            default:
                Debug.LogError(string.Format("addition of channel {0} is not handled",reset.ToString()));
                break;
        }
    }

    /// <summary>
    /// Only drops the channel from the active list. Its array stays in place, though AddChannel
    /// later rebuilds it with defaults.
    /// </summary>
    public void RemoveChannel(ChannelType removal)
    {
        channels.Remove(removal);
        switch(removal)
        {
            case ChannelType.Scale:
                channels.Remove(removal);
                Debug.Log("removing scale channel");
                break;
            
            case ChannelType.Shade:
                channels.Remove(removal);
                Debug.Log("removing color channel");
            break;

            case ChannelType.Normal:
                channels.Remove(removal);
                Debug.Log("removing normals from mesh");
                break;

            case ChannelType.Zoom:
                channels.Remove(removal);
                Debug.Log("removing zoom");
                break;

            default:
                Debug.LogError(string.Format("removing of {0} channel is not implemented",removal.ToString()));
                break;
        }
    }

    /// <summary>
    /// The static on the handle class is shared by every handle, so the choice also decides what
    /// DrawGizmos shows. Channels that are not active are rejected with an error.
    /// </summary>
    public void SelectChannel(ChannelType selection)
    {
        if ( channels.Contains(selection) )
        {
            selectedChannel = selection;
            
            ViolettNavmeshVertexHandle.selectedChannel = selection;

            RefreshHandles();
        }
        else
        {
            Debug.LogError(string.Format("cannot select channel {0} because mesh doesn't contain it",selection));
        }
    }


    /// <summary>
    /// Runs in edit mode as well. It rebuilds the whole handle set from the current shared mesh, so
    /// handle edits made between enables live only in the mesh and the channel arrays.
    /// </summary>
    void OnEnable()
    {
        if (GetComponent<MeshFilter>() == null)
        { return; }


        if (GetComponent<MeshFilter>().sharedMesh == null)
        {
            Debug.Log("There is no Mesh attached to " + name, this);
            return;
        }

        // Existing handle children are destroyed first, so repeated enabling does not stack
        // duplicate spheres.
        ViolettNavmeshVertexHandle[] subs = GetComponentsInChildren<ViolettNavmeshVertexHandle>();
        foreach(var h in subs)
        {
            DestroyImmediate(h.gameObject);
        }
        
        handles = new List<ViolettNavmeshVertexHandle>();
        
        
        // Edits made through sharedMesh change the mesh asset itself, and so every object that
        // uses it.
        mesh      = GetComponent<MeshFilter>().sharedMesh;

        // Only submesh 0 is read here.
        triangles = mesh.GetTriangles(0);
        vertices  = mesh.vertices;

        // Grows the saved arrays to the vertex count and keeps the values that were already there.
        if ( channels.Contains(ChannelType.Normal) )
        {
            AddNormals();
        }
        if ( channels.Contains(ChannelType.Scale) )
        {
            AddScale();
        }
        if ( channels.Contains(ChannelType.Shade) )
        {
            AddShade();
        }
        if ( channels.Contains(ChannelType.Zoom) )
        {
            AddZoom();
        }
        
        colors = new Color[vertices.Length];
        for ( var i = 0; i < colors.Length; i++ )
        {
            colors[i] = defaultMeshColor;
        }
        for ( var v = 0; v < mesh.vertexCount; v++)
        {
            // The sphere is placed at the vertex's world position and then parented, so its
            // localPosition equals the vertex's local position, which Update reads back.
            vertPos = transform.TransformPoint(vertices[v]);

            var sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            // The name is the vertex index.
            sphere.name = v.ToString();
            sphere.transform.position = vertPos;
            sphere.transform.parent = transform;
            sphere.transform.localScale = sphereScale;
            

            var handle = sphere.AddComponent<ViolettNavmeshVertexHandle>();
            if ( channels.Contains(ChannelType.Normal) )
            {
                handle.Normal = normals[v];
            }
            if ( channels.Contains(ChannelType.Scale) )
            {
                handle.Scale = scale[v];
            }
            if ( channels.Contains(ChannelType.Zoom) )
            {
                handle.Zoom = zoom[v];
            }
            if ( channels.Contains(ChannelType.Shade) )
            {
                handle.Shade = shade[v];
            }


            handle.tag = "dontexport";
            handle.navMesh = this;
            handles.Add(handle);
        }
    }

    /// <summary>
    /// Adds the normals.
    /// </summary>
    void AddNormals()
    {   
        // Three cases. A null array is filled with defaults. A shorter one is copied and padded;
        // for example, 4 saved values with 6 vertices keeps entries 0 to 3 and sets 4 and 5 to
        // defaultNormal. Otherwise Array.Resize keeps an equal-length array as it is and drops
        // entries past the vertex count.
        if ( null == normals )
        {
            normals = new Vector3[vertices.Length];
            for ( var i = 0; i < vertices.Length; i++ )
            {
                normals[i] = defaultNormal;
            }

        }
        else if ( normals.Length < vertices.Length )
        {
            Vector3[] res = new Vector3[vertices.Length];
            for ( var i = 0; i < normals.Length; i++ )
            {
                res[i] = normals[i];
            }

            for ( var i = normals.Length; i < vertices.Length; i++ )
            {
                res[i] = defaultNormal;
            }

            normals = res;
        }
        else
        {
            Array.Resize(ref normals,vertices.Length);
        }
    }

    /// <summary>
    /// Same three cases as AddNormals, with defaultZoom as the padding.
    /// </summary>
    void AddZoom()
    {   
        if ( null == zoom )
        {
            zoom = new Vector3[vertices.Length];
            for ( var i = 0; i < vertices.Length; i++ )
            {
                zoom[i] = defaultZoom;
            }

        }
        else if ( zoom.Length < vertices.Length )
        {
            Vector3[] res = new Vector3[vertices.Length];
            for ( var i = 0; i < zoom.Length; i++ )
            {
                res[i] = zoom[i];
            }

            for ( var i = zoom.Length; i < vertices.Length; i++ )
            {
                res[i] = defaultZoom;
            }

            zoom = res;
        }
        else
        {
            Array.Resize(ref zoom,vertices.Length);
        }
    }

    /// <summary>
    /// Same three cases as AddNormals, with defaultShade as the padding.
    /// </summary>
    void AddShade()
    {   
        if ( null == shade )
        {
            shade = new Color[vertices.Length];
            for ( var i = 0; i < vertices.Length; i++ )
            {
                shade[i] = defaultShade;
            }

        }
        else if ( shade.Length < vertices.Length )
        {
            Color[] res = new Color[vertices.Length];
            for ( var i = 0; i < shade.Length; i++ )
            {
                res[i] = shade[i];
            }

            for ( var i = shade.Length; i < vertices.Length; i++ )
            {
                res[i] = defaultShade;
            }

            shade = res;
        }
        else
        {
            Array.Resize(ref shade,vertices.Length);
        }
    }

    /// <summary>
    /// Same three cases as AddNormals, with defaultScale as the padding.
    /// </summary>
    void AddScale()
    {   
        if ( null == scale )
        {
            scale = new float[vertices.Length];
            for ( var i = 0; i < vertices.Length; i++ )
            {
                scale[i] = defaultScale;
            }

        }
        else if ( scale.Length < vertices.Length )
        {
            float[] res = new float[vertices.Length];
            for ( var i = 0; i < scale.Length; i++ )
            {
                res[i] = scale[i];
            }

            for ( var i = scale.Length; i < vertices.Length; i++ )
            {
                res[i] = defaultScale;
            }

            scale = res;
        }
        else
        {
            Array.Resize(ref scale,vertices.Length);
        }
    }

    /// <summary>
    /// Removes the handle spheres and repaints every vertex colour with defaultMeshColor, so the
    /// channel preview does not stay on the mesh. Vertex positions written by Update are kept.
    /// </summary>
    void OnDisable()
    {
        if ( null != vertices && null != mesh )
        {
            ViolettNavmeshVertexHandle[] subs = GetComponentsInChildren<ViolettNavmeshVertexHandle>();
            foreach(var h in subs)
            {
                DestroyImmediate(h.gameObject);
            }
           

            Color[] restorecColors = new Color[vertices.Length];
            for ( var i = 0; i < restorecColors.Length; i++ )
            {
                restorecColors[i] = defaultMeshColor;
            }
            mesh.colors = restorecColors;
        }
    }

    /// <summary>
    /// Runs every frame in edit mode too. Vertex positions always follow the handles, but only the
    /// selected channel's values are read back from them.
    /// </summary>
    void Update()
    {  
        if ( null != vertices && null != mesh && null != handles )
        {
            for ( var i = 0; i < vertices.Length; i++ )
            {
                // Depends on handles being in vertex order, as built in OnEnable.
                vertices[i] = handles[i].transform.localPosition;
                
                
                switch(selectedChannel)
                {
                    case ChannelType.Shade:
                    {
                        shade[i] = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Shade;
                        colors[i] = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Shade;
                    }
                    break;

                    case ChannelType.Scale:
                    {
                        scale[i] = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Scale;
                        // Scale is shown as grey; for example, a scale of 0.5 gives rgb
                        // (0.5,0.5,0.5).
                        colors[i].r = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Scale;
                        colors[i].g = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Scale;
                        colors[i].b = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Scale;
                    }
                    break;

                    case ChannelType.Normal:
                    {
                        normals[i] = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Normal;
                        // The normal's x, y and z go to r, g and b.
                        colors[i].r = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Normal.x;
                        colors[i].g = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Normal.y;
                        colors[i].b = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Normal.z;
                    }
                    break;

                    case ChannelType.Zoom:
                    {
                        zoom[i] = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Zoom;
                        // Only the y component of zoom is shown, as grey.
                        colors[i].r = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Zoom.y;
                        colors[i].g = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Zoom.y;
                        colors[i].b = handles[i].GetComponent<ViolettNavmeshVertexHandle>().Zoom.y;
                    }
                    break;
                }
            }
            mesh.vertices = vertices;
            mesh.colors = colors;

            // Keeps the bounds and the lighting normals in step with the moved vertices. The
            // normals channel array is not touched by this.
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
        }
    }
    #endregion


    #region paths 
    /// <summary>
    /// Reads ViolettNavmeshPath components from this object and its children, not from the paths
    /// list.
    /// </summary>
    public ViolettNavmeshPath[] getPaths()
    {
        ViolettNavmeshPath[] subs = transform.GetComponentsInChildren<ViolettNavmeshPath>();
        
        if ( null == subs )
        {
            subs = new ViolettNavmeshPath[0];
        }

        return subs;
    }
    #endregion

    #region compiling 

    /// <summary>
    /// Bakes one Triangle per index triple of the whole mesh, copies each active channel's
    /// per-vertex values to the triangle's corners, and then links neighbours.
    /// </summary>
    public void CompileNavigationMesh()
    {
        if ( null == mesh )
        {
            return;
        }

        // Three indices per triangle; for example, 12 indices give 4 triangles.
        int numTriangles = mesh.triangles.Length/3;

        Triangle[] result = new Triangle[numTriangles];

        
        triangles = mesh.triangles;
        for ( int i = 0; i < numTriangles; i++ )
        {
            int index       = i*3;

            Vector3[] verts = new Vector3[3];
            // Corner positions are in mesh local space.
            verts[0]        = mesh.vertices[mesh.triangles[index + 0]];
            verts[1]        = mesh.vertices[mesh.triangles[index + 1]];
            verts[2]        = mesh.vertices[mesh.triangles[index + 2]];


            result[i]           = new Triangle(verts);
            result[i].index     = i;

            // Corner values are taken in the same order as the triangle's indices, so a raycast's
            // barycentric weights line up with them.
            if ( channels.Contains(ChannelType.Normal))
            {
                result[i].normal       = new Vector3[3];
                result[i].normal[0]    = normals[mesh.triangles[index + 0]];
                result[i].normal[1]    = normals[mesh.triangles[index + 1]];
                result[i].normal[2]    = normals[mesh.triangles[index + 2]];
            }
            

            if ( channels.Contains(ChannelType.Scale))
            {
                result[i].scale       = new float[3];
                result[i].scale[0]    = scale[mesh.triangles[index + 0]];
                result[i].scale[1]    = scale[mesh.triangles[index + 1]];
                result[i].scale[2]    = scale[mesh.triangles[index + 2]];
            }
            
            if ( channels.Contains(ChannelType.Shade))
            {
                result[i].shade       = new Color[3];
                result[i].shade[0]    = shade[mesh.triangles[index + 0]];
                result[i].shade[1]    = shade[mesh.triangles[index + 1]];
                result[i].shade[2]    = shade[mesh.triangles[index + 2]];
            }
            
            if ( channels.Contains(ChannelType.Zoom))
            {
                result[i].zoom        = new Vector3[3];
                result[i].zoom[0]     = zoom[mesh.triangles[index + 0]];
                result[i].zoom[1]     = zoom[mesh.triangles[index + 1]];
                result[i].zoom[2]     = zoom[mesh.triangles[index + 2]];
            }
            
        }

        
        // Neighbours are linked in a second pass because the search scans the whole finished
        // array.
        for ( int i = 0; i < numTriangles; i++ )
        {
            AssignNeighbours(ref result[i],result);
        }
        

        compiledNavmesh = result;
    }

    /// <summary>
    /// Edge e pairs vertices[e] with vertices[(e+1)%3]; for example, e = 2 pairs vertex 2 with
    /// vertex 0, matching the edgeCenters order.
    /// </summary>
    private void AssignNeighbours(ref Triangle triangle, Triangle[] triangles)
    {
        for ( var e = 0; e < 3; e++ )
        {
            Vector3 p1 = triangle.vertices[e];
            Vector3 p2 = triangle.vertices[(e+1)%3];
            triangle.neighbours[e] = FindNeighboursToEdge(triangle.index, p1,p2,triangles);
        }
    }


    /// <summary>
    /// A linear scan in which the first match wins. Where three or more triangles share an edge,
    /// only the lowest index is recorded, and linking the whole mesh grows with the square of the
    /// triangle count. Edges are matched by position, so triangles still connect where the mesh
    /// duplicates a vertex.
    /// </summary>
    private int FindNeighboursToEdge(int index,Vector3 p1, Vector3 p2, Triangle[] triangles)
    {
        // Go through every triangle. ignore the case, when triangle == triangle 
        for ( var i = 0; i < triangles.Length ; i++ )
        {
            if ( i != index && ConnectedTriangle( p1,p2,triangles[i] ) )
            {
                // there is the connection to the requested triangle
                return i;
            }
        }
        // no neighbour found
        return -1;
    }

    /// <summary>
    /// True if any of the triangle's three edges matches, in either direction.
    /// </summary>
    private bool ConnectedTriangle( Vector3 p1, Vector3 p2, Triangle triangle )
    {
        return  ConnectedEdge(p1,p2,triangle.vertices[0],triangle.vertices[1]) ||
                ConnectedEdge(p1,p2,triangle.vertices[1],triangle.vertices[2]) ||
                ConnectedEdge(p1,p2,triangle.vertices[2],triangle.vertices[0]);
    }

    private bool ConnectedEdge( Vector3 p1, Vector3 p2, Vector3 t1, Vector3 t2)
    {
        return (Approx(p1,t1) && Approx(p2,t2)) || (Approx(p1,t2) && Approx(p2,t1));
    }

    /// <summary>
    /// this function is used to compensate for floating point errors
    /// </summary>
    private bool Approx(Vector3 a, Vector3 b)
    {
        // Mathf.Approximately allows only a very small relative difference, so shared corners must
        // coincide almost exactly.
        return Mathf.Approximately(a.x,b.x) && Mathf.Approximately(a.y,b.y) && Mathf.Approximately(a.z,b.z);
    }

    #endregion
}
