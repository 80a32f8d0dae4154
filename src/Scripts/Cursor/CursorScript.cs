/*
 * Moves this object to follow the mouse every frame and shows the image for the requested hint
 * icon. It draws that image as a sprite frame on this object, as a texture passed to Unity's
 * Cursor.SetCursor, or just as the plain system cursor, depending on mode. The static Current
 * setter stores the icon and forwards it to the instance. The instance puts it in _next, or
 * remembers it for later while a lock is active. LateUpdate applies _next whenever it differs from
 * _cur. LockCursor and UnlockCursor keep a stack so a forced icon can cover the requested one and
 * later give way to the latest request.
 */
using UnityEngine;
using System.Collections.Generic;

public class CursorScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; before that the Current setter only stores the static value and reaches
    /// no instance.
    /// </summary>
    public static CursorScript Instance { get; private set; }

    /// <summary>
    /// Hidden hides both cursors. HardwareArrow shows the system cursor without setting an image.
    /// Sprite draws a frame on this object's renderer. Hardware and ForceSoftware pass a texture to
    /// Cursor.SetCursor with Auto or ForceSoftware.
    /// </summary>
    public enum CursorMode
    {
        Hidden = -1,
        HardwareArrow = 0,
        Sprite = 1,
        Hardware = 2,
        ForceSoftware = 3
    }
    public Camera cam;

    /// <summary>
    /// _cur is the icon last applied and _next the one requested; LateUpdate copies _next into _cur
    /// and applies it when they differ.
    /// </summary>
    private AdventureItemHintIcon _cur;
    private AdventureItemHintIcon _next;
    private Sprite sprite;
    /// <summary>
    /// Icon restored when the last lock is released; UpdateCursor overwrites it while locked, so
    /// the newest request wins.
    /// </summary>
    private AdventureItemHintIcon lockSaveCursor;

    /// <summary>
    /// Indexed directly by the icon's numeric value; entry 0 has no texture.
    /// </summary>
    protected internal CursorInfo[] cursors;
    protected internal struct CursorInfo
    {
        internal Texture2D texture;
        internal Vector2 hotspot;
    }

    /// <summary>
    /// Offset passed with each sprite frame, indexed by icon value minus one and multiplied by the
    /// X scale in Awake.
    /// </summary>
    private Vector3[] spritePivot = new Vector3[] {
        new Vector3(-3.854f,  5.096f, 0.0f),
        new Vector3(0.8f,  0f, 0.0f),
        new Vector3(0,  0.0f, 0.0f),
        new Vector3(2.82f, -3.73f, 0.0f),
        new Vector3(-0.52f,  -0.23f, 0.0f),
        new Vector3(0.28f,  0.3f,  0.0f),
        new Vector3(0,  0.0f, 0.0f),
        new Vector3(0,  0.0f, 0.0f),
        new Vector3(0,  0.0f, 0.0f),
        new Vector3(0,  0.0f, 0.0f),
        new Vector3(0,  0.0f, 0.0f)
    };

    public float zDistance = 1;
    public CursorMode mode = CursorMode.Sprite;

    void Awake()
    {
        for (int i = 0; i < spritePivot.Length;i++ )
        {
            spritePivot[i] *= transform.localScale.x;
        }

        lockedCursors = new Stack<AdventureItemHintIcon>();
        InitCursors();
        sprite = GetComponent<Sprite>();

        // Sprite mode cannot work without the sprite component, so it falls back to a hardware
        // texture cursor.
        if (sprite == null && mode == CursorMode.Sprite)
        {
            mode = CursorMode.Hardware;
        }
        if (sprite != null)
            sprite.CloneMesh(false);
        // Instance is set first so the Current setter reaches UpdateCursor; SetCursor then shows
        // the arrow at once instead of waiting for LateUpdate.
        Instance = this;
        Current = AdventureItemHintIcon.Arrow;
        SetCursor(AdventureItemHintIcon.Arrow);            
    }

    protected float lastHeight = -1;

    void Start() { }

    private Stack<AdventureItemHintIcon> lockedCursors;
    void LateUpdate()
    {
        Vector3 mousePos = Input.mousePosition;
        // The resulting z is overwritten below, so the cursor always sits zDistance ahead of the
        // camera's z, whatever the projection returns.
        mousePos.z = cam.transform.position.z + zDistance;
        Vector3 pos = cam.ScreenToWorldPoint(mousePos);
        pos.z = cam.transform.position.z + zDistance;
        transform.position = pos;
        // Runs in LateUpdate, after all Update calls, so an icon set by other scripts this frame
        // is shown this frame.
        if (_cur != _next)
        {
            _cur = _next;
            SetCursor(_cur);
        }
    }


    protected void SetCursor(AdventureItemHintIcon cursor)
    {
        if (mode == CursorMode.Hidden)
        {
            SetVisible(false);
            return;
        }
        // Value 0 has no texture and no sprite frame, so it is treated as hidden.
        if( cursor == 0)
        {
            SetVisible(false);
            return;
        }
        switch (mode)
        {
            case CursorMode.Sprite:
                // Icon 1 maps to frame 0 and spritePivot[0], so the sprite sheet starts at the
                // first real icon.
                int frame = (int)cursor - 1;
                sprite.ChangeFrame2(frame, spritePivot[frame],true);
                break;
            case CursorMode.Hardware:
            case CursorMode.ForceSoftware:
                    // Uses the icon value as the index with no offset; the texture is null if its
                    // resource failed to load.
                    Cursor.SetCursor(cursors[(int)cursor].texture, cursors[(int)cursor].hotspot, (mode == CursorMode.Hardware ? UnityEngine.CursorMode.Auto : UnityEngine.CursorMode.ForceSoftware));
                    break;
        }
        SetVisible(true);
    }

    /// <summary>
    /// Each mode decides which of the system cursor and this renderer carries the state; properties
    /// are written only when their value changes.
    /// </summary>
    public void SetVisible(bool state = true)
    {
        switch (mode)
        {
            case CursorMode.ForceSoftware:
            case CursorMode.Hardware:
                if(Screen.showCursor != state)
                    Screen.showCursor = state;
                if(renderer.enabled)
                    renderer.enabled = false;
                break;
            case CursorMode.Sprite:
                if (Screen.showCursor)
                    Screen.showCursor = false;
                if (renderer.enabled != state)
                    renderer.enabled = state;
                break;
            // The system cursor keeps whatever image it already has; only its visibility follows
            // state.
            case CursorMode.HardwareArrow:
                if (renderer.enabled)
                    renderer.enabled = false;
                if (Screen.showCursor != state)
                    Screen.showCursor = state;
                break;
            case CursorMode.Hidden:
                if (Screen.showCursor)
                    Screen.showCursor = false;
                if (renderer.enabled)
                    renderer.enabled = false;
                break;
        }
    }

    public bool IsLocked { get { return lockedCursors.Count > 0; } }

    /// <summary>
    /// Example: _next is Hand and Lock(Talk) runs: Hand is pushed and saved, and Talk shows. If
    /// Current becomes Walk meanwhile, the save becomes Walk, and the final unlock shows Walk.
    /// </summary>
    public void LockCursor(AdventureItemHintIcon hint)
    {
        if (DebuggerLog.Cursors) Debug.Log("LOCK " + hint);
        lockedCursors.Push(_next);
        lockSaveCursor = _next;
        _next = hint;
    }

    public void UnlockCursor()
    {
        // Nested unlocks restore the icon pushed by the matching lock; releasing the last lock
        // uses lockSaveCursor instead. An unbalanced unlock only logs a warning.
        if (lockedCursors.Count > 0)
        {
            _next = lockedCursors.Pop();
            if (lockedCursors.Count == 0)
            {
                _next = lockSaveCursor;
            }
            if (DebuggerLog.Cursors) Debug.Log("UNLOCK " + _next);
            SetCursor(_next);
        }
        else
            Debug.LogWarning("Cursor already unlocked!");
    }

    private void UpdateCursor(AdventureItemHintIcon cursor)
    {
        // While locked, a new request must not replace the forced icon, so it is only kept for the
        // final unlock.
        if (lockedCursors.Count == 0)
        {
            _next = cursor;
        }
        else
        {
            lockSaveCursor = cursor;
        }
    }

    public static AdventureItemHintIcon Current
    {
        get { return _current; }
        set
        {
 
            // Ignore leaves both the stored value and the shown cursor unchanged.
            if (value != AdventureItemHintIcon.Ignore)
            {
                _current = value;
                if (Instance != null)
                {
                    Instance.UpdateCursor(_current);
                }
            }
        }
    }
    private static AdventureItemHintIcon _current = AdventureItemHintIcon.Arrow;

    protected void InitCursors()
    {
        // The order must follow the icons' numeric values, because SetCursor indexes this array by
        // value. Hotspots are pixel offsets from the texture's top-left corner.
        cursors = new CursorInfo[] {
            new CursorInfo { hotspot = Vector2.zero },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Arrow), hotspot = new Vector2(3, 0) }, //HINT ICON == 1
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Hand), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Walk), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Talk), hotspot = new Vector2(26, 29) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Exit), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Grab), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Swim), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Fireball), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Shield), hotspot = new Vector2(16, 16) },
            new CursorInfo { texture = LoadCursorTexture(AdventureItemHintIcon.Plant), hotspot = new Vector2(16, 16) }};
        // Awake calls this before any fallback changes mode, so textures are rescaled here only
        // when ForceSoftware was set beforehand.
        UpdateCursorScale();
    }

    protected Texture2D LoadCursorTexture(AdventureItemHintIcon cursor)
    {
        // For example, Hand gives "Textures/HardwareCursors/Hand"; a missing asset yields null.
        string path = string.Format("Textures/HardwareCursors/{0}", cursor.ToString());
        return Resources.Load(path, typeof(Texture2D)) as Texture2D;
    }

    /// <summary>
    /// Builds a 64×64 RGBA texture with no mipmaps, filled with one colour.
    /// </summary>
    protected Texture2D CreateCursor(Color32 color)
    {
        var pixelCount = 64 * 64;
        var cursorPixels = new Color32[pixelCount];

        for (var i = 0; i < cursorPixels.Length; i++)
            cursorPixels[i] = color;

        var texture = new Texture2D(64, 64, TextureFormat.RGBA32, false);
        texture.SetPixels32(cursorPixels);
        texture.Apply();
        return texture;
    }

    protected void UpdateCursorScale()
    {
        // Runs only for ForceSoftware, once cursors exist, and only when the camera's pixel height
        // changed; the initial -1 makes the first call always run.
        if (mode != CursorMode.ForceSoftware || cursors == null || lastHeight == cam.pixelHeight) return;
        lastHeight = cam.pixelHeight;
        Vector3 positionInfront = cam.transform.position;
        positionInfront += cam.transform.forward;
        // Screen pixels covered by one world unit sideways, measured one unit in front of the
        // camera.
        float difference = (cam.WorldToScreenPoint(positionInfront + cam.transform.right) - cam.WorldToScreenPoint(positionInfront)).x;
        // Example: a span of 40 pixels gives 640; a span of 1 gives 16, which is clamped up to 32.
        int newSize = Mathf.Clamp((int)(difference * 16), 32, 1024);
        Debug.Log("Resize: " + Screen.height + " :: " + newSize + " :: " + difference);
        for (int i = 0; i < cursors.Length; i++)
            if (cursors[i].texture != null)
            {
                var cursorPixels = new Color32[newSize * newSize];
                for (var j = 0; j < cursorPixels.Length; j++)                
                    cursorPixels[j] = cursors[i].texture.GetPixelBilinear((j % newSize + 0.5f) / newSize, (j / newSize + 0.5f) / newSize);
                // The samples are read before Resize because a resized texture no longer holds its
                // old pixels.
                cursors[i].texture.Resize(newSize, newSize);
                cursors[i].texture.SetPixels32(cursorPixels);
                cursors[i].texture.Apply();
            }
        // Reapplies the current icon so the rescaled texture is passed to Cursor.SetCursor.
        SetCursor(_cur);
    }
}
