/*
 * Switches a sprite to a named frame. The constructor reads the frame name and a target kind. On
 * first use Start finds the item's child Sprite and the frame index and caches both, then calls
 * ChangeFrame on every run.
 */
using UnityEngine;

public class SetFrameCutscene : Cutscene
{
    public string frameName;
    public Sprite sprite;
    
    public BaseAdventureItem item;
    public ObjectFindType objectType;
    
	protected int frameIdx;
	
    public SetFrameCutscene(GameBinaryReader reader): base(reader)
    {
        this.frameName = reader.ReadString();
		this.objectType = (ObjectFindType)reader.ReadByte();
		switch(objectType)
		{
			case ObjectFindType.SceneGameObject:
			{
				// The id is read and discarded so the stream stays in step. No sprite target is
				// set for this kind.
				reader.ReadInt32();
				break;
			}
			case ObjectFindType.Item:
			{
				this.item = AdventureScene.Instance.GetAdventureItem(reader.ReadInt32());
				break;
			}
		}
		this.frameIdx = -1;
    }

    public override void Start()
    {
        this.IsPlaying = false;
        if (this.sprite == null && this.item != null)
        {
            this.sprite = this.item.GetComponentInChildren<Sprite>();
        }
        if (frameIdx < 0 && this.sprite != null)
        {
            frameIdx = sprite.FindFrame(frameName);
        }
        if (this.sprite != null)
        {
            this.sprite.ChangeFrame(frameIdx, true, false);
        }
    }
}
