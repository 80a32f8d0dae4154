/*
 * Reads an object path and two flags from the cutscene data, then at Start asks AdventureScene to
 * show or hide that scene object, passing the recursive flag along, and finishes in the same
 * frame.
 */
using UnityEngine;

public class SetObjectVisibleCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    public GameObject go;

    public SetObjectVisibleCutscene( GameBinaryReader reader ) :
        base( reader )
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();

        go = GameObject.Find( this.gameObjectPath );
    }

    public override void Start()
    {
        IsPlaying = false;
        // A failed lookup is only logged, and the cutscene still ends because IsPlaying was
        // cleared first.
        if( go == null )
        {
            go = GameObject.Find( this.gameObjectPath );
            if( go == null )
            {
                Debug.LogWarning( string.Format( "SetObjectVisibleCutscene ::gameObject \"{0}\" not found", this.gameObjectPath ) );
            }
        }

        if( go != null )
        {
            AdventureScene.Instance.SetObjectVisible( this.go, this.state, this.recursively );
        }
    }
}
