// Stand-in for the sprite component of the 2D sprite/text library the HUD was drawn with (an outside
// package, not in the tree). Frames are names held by the component; nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class Sprite : MonoBehaviour
{
	// The frame names of the sprite's atlas, in atlas order.
	public string[] frames = new string[0];

	public int frameIdx = 0;

	void Awake()
	{
		if (GetComponent<Renderer>() == null)
		{
			gameObject.AddComponent<MeshRenderer>();
		}
	}

	public int FindFrame(string name)
	{
		return System.Array.IndexOf(frames, name);
	}

	public bool ChangeFrame(string name, bool updateSize = true, bool updatePivot = false)
	{
		return ChangeFrame(FindFrame(name), updateSize, updatePivot);
	}

	public bool ChangeFrame(int index, bool updateSize = true, bool updatePivot = false)
	{
		if (index < 0 || index >= frames.Length)
		{
			return false;
		}
		frameIdx = index;
		return true;
	}

	// Changes the frame and sets the sprite's pivot (nothing is drawn: the pivot is not kept).
	public bool ChangeFrame2(int index, Vector3 pivot, bool updateSize)
	{
		return ChangeFrame(index, updateSize, false);
	}

	// Gives the sprite a mesh of its own, so that its frame changes do not touch other sprites; here no
	// mesh is shared, so there is nothing to do.
	public void CloneMesh(bool keepUV)
	{
	}
}
