using UnityEngine;
using System;

// A named attachment point of an item; an attached item follows its position (and the allowed rotation axes).
[Serializable]
public class NamedSocket {
    public string name;
    public Transform socket;
    public bool allowRotationX;
    public bool allowRotationY;
    public bool allowRotationZ;

    public Vector3 Position {
        get { return socket.position; }
    }

    public Quaternion Rotation {
        get { return socket.rotation; }
    }

    public bool CanRotate {
        get { return allowRotationX || allowRotationY || allowRotationZ; }
    }
}
