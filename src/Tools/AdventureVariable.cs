/*
 * Serializable id/value pair that is saved as two Int32 values. Read throws a UnityException when
 * the stored id differs from this one, so variables must be loaded in the same order they were
 * written.
 */
using UnityEngine;
using System;

[Serializable]
public class AdventureVariable {
    public const int WALKMESH_NUMBER = AdventureVariables.ActiveWalkMesh;
    public int id = 0;
    public int value;
    public string name = null;

    public void Writer(GameBinaryWriter writer) {
        writer.Write(id);
        writer.Write(value);
    }

    /// <summary>
    /// The exception is thrown before the value is read, so a mismatch leaves value unchanged.
    /// </summary>
    public void Read(GameBinaryReader reader) {
        int loadId = reader.ReadInt32();
        if (loadId != id) {
            throw new UnityException(string.Format("AdventureVariable.Read: id doesnt match {0} != {1}", id, loadId));
        }

        value = reader.ReadInt32();
    }

    public override string ToString() {
        return string.Format("[AdventureVariable] \"{0}\", id: {1}, value: {2}", name, id, value);
    }
}
