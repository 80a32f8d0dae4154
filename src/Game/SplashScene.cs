/*
 * Plays splash nodes one after another, then loads nextSceneName, but only once the platform
 * reports it is initialized. Start gives each node this scene and waits one second before the
 * first; each OnNodeFinished hides the current node and starts the next. If the nodes finish
 * before the platform is ready, Update loads the next scene when the status turns Initalized.
 * While the platform is NotAvailable, an error object is shown and any key quits.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{	
	public SplashNode[] nodes;
	private int current = 0;
	public string nextSceneName = "Menu";
	public GameObject error;
	private bool allowExitScene = false;
	
	[System.NonSerialized]
	public bool inputEnabled = true;
	
	private void Awake()
	{
		Platform.Initialize();
		Screen.showCursor = false;
	}

	protected IEnumerator Start()
	{
		// With no nodes assigned, every SplashNode in the scene is used; at least one must exist
		// for PlayCurrentNode.
		if (nodes.Length == 0)
		{
			nodes = FindObjectsOfType(typeof(SplashNode)) as SplashNode[];
		}
		
		foreach (SplashNode node in nodes)
		{
			node.Init(this);
		}
		
		current = 0;
		
		yield return new WaitForSeconds(1);
		
		PlayCurrentNode();
	}
	
	protected void PlayCurrentNode()
	{
		nodes[current].Start();
	}
	
	public void OnNodeFinished(SplashNode node)
	{
		nodes[current].Hide();
		current++;
		
		if (current >= nodes.Length)
		{
			if (allowExitScene)
			{
				OnNextScene();
			}			
		}
		else
		{
			nodes[current].Start();
		}
	}
	
	private void OnNextScene()
	{
		Application.LoadLevel(nextSceneName);
	}
	
	private void Update()
	{
		// Setting inputEnabled false also pauses the exit and error checks below.
		if (!inputEnabled) 
		{
			return;
		}
		
		if (Input.anyKeyDown && Platform.Current.Status == PlatformStatus.NotAvailable) 
		{
			Application.Quit();
		}
		
		if (!allowExitScene)
		{
			if (Platform.Current.Status == PlatformStatus.Initalized)
			{			
				allowExitScene = true;
				if (current >= nodes.Length)
				{
					OnNextScene();
				}
			}
			
			if (Platform.Current.Status == PlatformStatus.NotAvailable && !error.gameObject.activeSelf)
			{
				error.gameObject.SetActive(true);
			}
		}
	}
}
