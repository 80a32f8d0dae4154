/*
 * On start, asks for StartGame by name, which loads the Splash scene.
 */
using UnityEngine;

public class OBBDownloader : MonoBehaviour
{	
	
	void Start()
	{
		StartCoroutine("StartGame");
	}

	void StartGame()
	{
		Application.LoadLevel("Splash");
	}

}
