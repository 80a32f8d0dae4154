/*
 * Base component for an interactive scene item. It keeps cutscene id lists per
 * AdventureCutsceneMode, named sockets, and flags for hints and reaction cutscenes. Event methods
 * such as OnEnter and OnClick forward to PlayCutscenesChecked, which asks CutsceneManager about
 * each id in turn and returns the first that passes. OnInitialize must run before GetSocket or
 * before AddCutscene on an item whose cutscene table was empty. While attached to a socket, Update
 * makes the item follow it. Write and Read store ItemId and the flags in a fixed order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BaseAdventureItem : MonoBehaviour {
    public string Id = null;
    [HideInInspector]
    public int ItemId;
    /// <summary>
    /// Array of id lists indexed by the integer value of AdventureCutsceneMode.
    /// </summary>
    public List<int>[] cutscenes = null;

    public NamedSocket[] sockets = null;
    [NonSerialized]
    NamedSocket socket = null;
    Dictionary<string, NamedSocket> socketDict;

    public AdvenutreItemInputHintType inputHint = AdvenutreItemInputHintType.Swipe;
    public AdventureItemHintIcon hint = AdventureItemHintIcon.Hand;

    public bool allowInputHint = true;
    public bool allowUseHint = true;
    public bool allowHelpHint = true;

    public bool allowViolettHmmCutscene = true;
    public bool allowViolettUseWithHmmCutscene = true;
    public bool allowViolettNoNoCutscene = true;

    public Vector3 useHintDisplacement = Vector3.zero;
    public Vector3 helpHintDisplacement = Vector3.zero;

    /// <summary>
    /// Fetched from the manager on every access, not cached.
    /// </summary>
    public AdventureItemData Data {
        get { return AdventureManager.Instance.GetItemData(ItemId); }
    }

    /// <summary>
    /// Returns null when the manager has no data for this ItemId.
    /// </summary>
    public AdventureVariable State {
        get {
            AdventureItemData data = Data;
            if (data == null) {
                return null;
            }

            return data.State;
        }
    }

    /// <summary>
    /// Seven empty lists are created only when the table is missing, so any mode value of 7 or more
    /// later fails when indexed. sockets must not be null, and a duplicate socket name makes
    /// Dictionary.Add throw.
    /// </summary>
    public virtual void OnInitialize() {
        if (cutscenes == null || cutscenes.Length == 0) {
            cutscenes = new List<int>[7];
            for (int i = 0; i < 7; i++) {
                cutscenes[i] = new List<int>();
            }
        }

        socketDict = new Dictionary<string, NamedSocket>();
        for (int i = 0; i < sockets.Length; i++) {
            socketDict.Add(sockets[i].name, sockets[i]);
        }

        UpdateCollidersHintCursor();
    }

    /// <summary>
    /// A missing name logs a warning and returns null.
    /// </summary>
    public virtual Transform GetSocket(string socketName) {
        NamedSocket foundSocket = null;
        if (!socketDict.TryGetValue(socketName, out foundSocket)) {
            Debug.LogWarning(string.Format("Socket \"{0}\" not found for object \"{1}\"", socketName, name));
            return null;
        }

        return foundSocket.socket;
    }

    public virtual void OnUninitialize() {
    }

    public void AddCutscene(RootCutscene cut) {
        AddCutscene(cut.mode, cut.Id);
    }

    /// <summary>
    /// Ids are tried in the order they were added, so an earlier id wins when several pass the
    /// check.
    /// </summary>
    public void AddCutscene(AdventureCutsceneMode mode, int cutsceneId) {
        cutscenes[(int)mode].Add(cutsceneId);
    }

    public virtual int OnPreload(bool play = true) {
        return PlayCutscenesChecked(AdventureCutsceneMode.OnPreload, play);
    }

    /// <summary>
    /// -1 means no cutscene.
    /// </summary>
    public virtual int OnBeforeEnter(bool play = true) {
        return -1;
    }

    public virtual int OnEnter(bool play = true) {
        return PlayCutscenesChecked(AdventureCutsceneMode.OnEnter, play);
    }

    public virtual int OnClick(bool play = true) {
        return PlayCutscenesChecked(AdventureCutsceneMode.OnClick, play);
    }

    public virtual int OnUse(bool play = true) {
        return PlayCutscenesChecked(AdventureCutsceneMode.OnUse, play);
    }

    /// <summary>
    /// The area index is stored on the manager before the cutscene check runs.
    /// </summary>
    public virtual int OnEnterArea(int areaIdx, bool play = true) {
        AdventureManager.Instance.Area = areaIdx;
        return PlayCutscenesChecked(AdventureCutsceneMode.OnEnterArea, play);
    }

    public virtual int OnLeaveArea(int areaIdx, bool play = true) {
        AdventureManager.Instance.Area = areaIdx;
        return PlayCutscenesChecked(AdventureCutsceneMode.OnLeaveArea, play);
    }

    /// <summary>
    /// An out-of-range mode only logs an error; the indexing on the next step then throws.
    /// </summary>
    public virtual int PlayCutscenesChecked(AdventureCutsceneMode mode, bool play = true) {
        if ((int)mode >= cutscenes.Length) {
            Debug.LogError("ZONK " + mode, this);
        }

        return PlayCutscenesChecked(cutscenes[(int)mode], play);
    }

    /// <summary>
    /// Returns the first id, in list order, for which CutsceneManager reports success, or -1 for an
    /// empty list or no match.
    /// </summary>
    public virtual int PlayCutscenesChecked(List<int> cuts, bool play = true) {
        for (int i = 0; i < cuts.Count; i++) {
            if (CutsceneManager.Instance.PlayCutsceneChecked(cuts[i], play)) {
                return cuts[i];
            }
        }

        return -1;
    }

    public virtual void OnInvokeCommand(int command, int intParam = 0, string stringParam = null) {
    }

    public virtual int CustomEvaluate(int evalType, int intParam = 0, string stringParam = null) {
        return 0;
    }

    public virtual void SetPosition(ref Vector3 pos, bool local = true) { }
    public virtual void SetRotation(ref Quaternion rot, bool local = true) { }
    public virtual void SetScale(ref Vector3 scale, bool local = true) { }

    public virtual void SetActive(bool state, bool recursively) { }
    public virtual void SetVisible(bool state, bool recursively) { }

    public virtual void SetRenderQueue(int renderQueue, bool recursively) { }

    public virtual void SetColliderEnabled(bool state, bool recursively) { }

    /// <summary>
    /// The base UpdateCollidersHintCursor is empty, so only subclasses react to the new hint.
    /// </summary>
    public virtual void SetHint(AdventureItemHintIcon hint) {
        this.hint = hint;
        UpdateCollidersHintCursor();
    }

    public virtual void UpdateCollidersHintCursor() {
    }

    public void Attach(NamedSocket socket) {
        this.socket = socket;
    }

    public void Detach() {
        socket = null;
    }

    public virtual bool HasBroadcastCollider(BroadcastCollider bcoll) {
        return false;
    }

    /// <summary>
    /// Position always follows the socket. Rotation copies only the allowed axes; for example, with
    /// only Y allowed, x and z keep the item's current values and y takes the socket's.
    /// </summary>
    public virtual void Update() {
        if (socket != null && socket.socket != null) {
            transform.position = socket.Position;

            if (socket.CanRotate) {
                Vector3 eulrot = transform.eulerAngles;

                if (socket.allowRotationX) {
                    eulrot.x = socket.Rotation.eulerAngles.x;
                }

                if (socket.allowRotationY) {
                    eulrot.y = socket.Rotation.eulerAngles.y;
                }

                if (socket.allowRotationZ) {
                    eulrot.z = socket.Rotation.eulerAngles.z;
                }

                transform.eulerAngles = eulrot;
            }
        }
    }

    /// <summary>
    /// Linear search that works without OnInitialize. It returns the first NamedSocket with that
    /// name, or null when none matches.
    /// </summary>
    public NamedSocket GetSocketByName(string socketName) {
        foreach (var socket in sockets) {
            if (socket.name.Equals(socketName)) {
                return socket;
            }
        }

        return null;
    }

    public virtual GameObject GetMasterGameObject() {
        return gameObject;
    }

    /// <summary>
    /// The order here is id, hint as an int, then six bools; Read must mirror it exactly.
    /// </summary>
    public virtual void Write(GameBinaryWriter writer) {
        writer.Write(ItemId);

        writer.Write((int)hint);
        writer.Write(allowInputHint);
        writer.Write(allowUseHint);
        writer.Write(allowHelpHint);

        writer.Write(allowViolettHmmCutscene);
        writer.Write(allowViolettUseWithHmmCutscene);
        writer.Write(allowViolettNoNoCutscene);
    }

    /// <summary>
    /// A mismatched id throws before any flag is read, leaving the current flags untouched.
    /// </summary>
    public virtual void Read(GameBinaryReader reader) {
        int loadId = reader.ReadInt32();
        if (loadId != ItemId) {
            throw new UnityException(string.Format("BaseAdventureItem.Read: id doesnt match {0} != {1}", ItemId, loadId));
        }

        hint = (AdventureItemHintIcon)reader.ReadInt32();
        allowInputHint = reader.ReadBoolean();
        allowUseHint = reader.ReadBoolean();
        allowHelpHint = reader.ReadBoolean();

        allowViolettHmmCutscene = reader.ReadBoolean();
        allowViolettUseWithHmmCutscene = reader.ReadBoolean();
        allowViolettNoNoCutscene = reader.ReadBoolean();
    }

    public virtual void LeaveLocation() { }

    /// <summary>
    /// Hint types without a case are never shown.
    /// </summary>
    protected virtual bool CanShowHint(AdventureItemHintType hintType) {
        switch (hintType) {
            case AdventureItemHintType.Input: return allowInputHint;
            case AdventureItemHintType.Use: return allowUseHint;
            case AdventureItemHintType.Help: return allowHelpHint;
            default: return false;
        }
    }

    /// <summary>
    /// The base item refuses every hint request.
    /// </summary>
    public virtual bool RequestHint(AdventureItemHintType hintType) {
        return false;
    }

    public virtual bool IsHintOnScreen(AdventureItemHintType hintType) {
        return false;
    }
}
