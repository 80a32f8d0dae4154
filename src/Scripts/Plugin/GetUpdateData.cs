/*
 * When the chosen key is pressed, logs the number of MonoBehaviours found and then each member
 * named Update, LateUpdate or FixedUpdate on every enabled one whose object is active.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class GetUpdateData : MonoBehaviour {

	public KeyCode keyCode = KeyCode.L;
	
	void Update()
	{
		if( Input.GetKeyDown( keyCode ) )
		{
			DumpUpdates();
		}
	}
	
	void DumpUpdates()
	{
		Object[] all = Object.FindObjectsOfType( typeof(MonoBehaviour) );
		HashSet<string> memberName = new HashSet<string>();
		memberName.Add( "Update" );
		memberName.Add("LateUpdate");
		memberName.Add("FixedUpdate");
		
		Debug.Log( "MonoBehs " + all.Length );
		foreach( MonoBehaviour mb in all )
		{
			if( mb.enabled && mb.gameObject.activeInHierarchy )
			{
				// With a null filter, every instance member allowed by the flags comes back.
				// Matching is by name alone, so a member of any kind with one of these names is
				// logged.
				MemberInfo[] members = mb.GetType().FindMembers( MemberTypes.All, (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), null, null );
				foreach( MemberInfo m in members )
				{
					if( memberName.Contains( m.Name ) )
					{
						Debug.Log( string.Format( "\"{0}\" {1}.{2}", mb.name, mb.GetType().Name, m.Name), mb );
					}
				}
			}
		}
	}
}
