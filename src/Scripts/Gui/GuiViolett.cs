/*
 * Component that holds references to the camera and to the GUI amulet, inventory, backpack and
 * talk cloud.
 */
using UnityEngine;

public class GuiViolett : MonoBehaviour {

	public Camera cam;
	public GuiViolettAmulet guiAmulet;
	public GuiViolettInventory guiInventory;
	public GuiViolettBackpack backPack;
	public TalkCloud talkCloud;
}
