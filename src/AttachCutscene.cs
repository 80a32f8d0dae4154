/*
 * Attaches one adventure item to a named socket of another and ends at once, since IsPlaying is
 * cleared first. Both items are looked up by id when the cutscene is read and again at start if
 * missing; a missing item or socket logs a warning and attaches nothing.
 */
using UnityEngine;

public class AttachCutscene : Cutscene
{
    public BaseAdventureItem sourceItem;
    public BaseAdventureItem targetItem;
    public string socketName;

    protected int sourceItemId;
    protected int targetItemId;

    public AttachCutscene(GameBinaryReader reader) : base(reader)
    {
        // The stream holds the source id, the target id and the socket name, in this order.
        sourceItemId = reader.ReadInt32();
        targetItemId = reader.ReadInt32();
        socketName = reader.ReadString();
        sourceItem = AdventureScene.Instance.GetAdventureItem(sourceItemId);
        targetItem = AdventureScene.Instance.GetAdventureItem(targetItemId);
    }

    public override void Start()
    {
        IsPlaying = false;

        if (sourceItem == null)
        {
            sourceItem = AdventureScene.Instance.GetAdventureItem(sourceItemId);
        }
        if (targetItem == null)
        {
            targetItem = AdventureScene.Instance.GetAdventureItem(targetItemId);
        }
        if (sourceItem == null || targetItem == null)
        {
            Debug.LogWarning(string.Format("[AttachCutscene] item {0} or {1} not found", sourceItemId, targetItemId));
            return;
        }

        NamedSocket socket = targetItem.GetSocketByName(socketName);
        if (socket == null)
        {
            Debug.LogWarning(string.Format("[AttachCutscene] socket \"{0}\" not found for object \"{1}\"", socketName, targetItem.name));
            return;
        }

        sourceItem.Attach(socket);
    }
}
