/*
 * Serializable record of a root object, an Animation component and clip name, a camera and a set
 * of materials, filled in by its constructor.
 */
using UnityEngine;

[System.Serializable]
public class Take
{
	public GameObject   root;
	public Animation    animtionObject;
    public string       animationName;
    public Camera       cam;
    public Material[]   materials;

    public Take(GameObject root, Animation anim, string name, Camera cam, Material[] materials)
    {
        this.root = root;
        this.animtionObject = anim;
        this.animationName  = name;
        this.cam = cam;
        this.materials = materials;
    }
} 
