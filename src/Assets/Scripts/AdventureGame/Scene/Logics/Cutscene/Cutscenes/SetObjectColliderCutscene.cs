/*
 * Reads an object path and two flags from the cutscene data, then at Start asks AdventureScene to
 * switch colliders on that scene object, passing the recursive flag along, and finishes in the
 * same frame.
 */
using UnityEngine;

public class SetObjectColliderCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    public GameObject go;

    public SetObjectColliderCutscene( GameBinaryReader reader ) :
        base( reader )
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();

        // The object is looked up early, and Start looks it up again by path if it did not exist
        // when the data was read.
        go = GameObject.Find( this.gameObjectPath );
    }

    public override void Start()
    {
        IsPlaying = false;
        if( go == null )
        {
            go = GameObject.Find( this.gameObjectPath );
            if( go == null )
            {
                Debug.LogWarning( string.Format( "SetObjectColliderCutscene::gameObject \"{0}\" not found", this.gameObjectPath ) );
            }
        }

        if( go != null )
        {
            AdventureScene.Instance.SetObjectCollider( this.go, this.state, this.recursively );
        }
    }
}
