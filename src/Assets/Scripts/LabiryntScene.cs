/*
 * Runs a labyrinth scene in which exactly one walkmesh is active at a time. Selecting a walkmesh
 * disables every door item, collider and navmesh layer, then enables only the chosen walkmesh's
 * doors, colliders and the layer Violett may walk on. Door transitions look up a name-keyed table,
 * built once in OnInitialize, that lists scene objects to show or hide, either instantly or in a
 * delayed step. Saving writes the camera zoom, the current walkmesh and the renderer visibility of
 * every object named in that table. Read restores them in the same order and then reapplies zoom
 * and walkmesh through OnSaveLoaded.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class LabiryntScene : AdventureScene
{
    /// <summary>
    /// Debug switch checked together with developer mode in OnInitialize, Update and OnGUI; while
    /// false, the cloud timer never starts and FPS is never computed or drawn.
    /// </summary>
    private bool _LABIRYNT_DEBUG = false;

    /// <summary>
    /// Door transition table filled by BuildDoorActions; it serves both name lookups for the door
    /// API and the list of object names whose visibility is saved.
    /// </summary>
    private List<LabiryntDoorActions> Door = new List<LabiryntDoorActions>();


	public MaterialRenderQueue ShadowOffset;

    /// <summary>
    /// Indexed by walkmesh number, so walkmesh 7 uses "Layer8"; index 6 holds an empty name,
    /// matching the lack of Walkmesh6 lists and of a case 6 in PrepareWM.
    /// </summary>
    private string[] layers = { "Layer1", "Layer2", "Layer3",
    							"Layer4", "Layer5", "Layer6",
    							string.Empty, "Layer8", "Layer9", "Layer10", "Layer11" };

    public GameObject		CloudsLayer;
    public GameObject		CloudsLayer2NonAlpha;

    public AdventureItem[]	Walkmesh0DoorList;
    public AdventureItem[] 	Walkmesh1DoorList;
    public AdventureItem[] 	Walkmesh2DoorList;
    public AdventureItem[] 	Walkmesh3DoorList;
    public AdventureItem[] 	Walkmesh4DoorList;
    public AdventureItem[] 	Walkmesh5DoorList;
    public AdventureItem[] 	Walkmesh7DoorList;
    public AdventureItem[] 	Walkmesh8DoorList;
    public AdventureItem[] 	Walkmesh9DoorList;
    public AdventureItem[] 	Walkmesh10DoorList;

    public Collider[]		Walkmesh0Properties;
    public Collider[] 		Walkmesh1Properties;
    public Collider[] 		Walkmesh2Properties;
    public Collider[] 		Walkmesh3Properties;
    public Collider[] 		Walkmesh4Properties;
    public Collider[] 		Walkmesh5Properties;
    public Collider[] 		Walkmesh7Properties;
    public Collider[] 		Walkmesh8Properties;
    public Collider[] 		Walkmesh9Properties;
    public Collider[] 		Walkmesh10Properties;

    public Renderer[]       WalkmeshesForHide;
    public int[]			WalkmeshesShadowRenderQueueOffsets;
    public NPCController 	Violett;

    /// <summary>
    /// Static, so the one-second FPS window is shared by every instance of this class; the frame
    /// counter itself is per instance.
    /// </summary>
    private static float elapsedTime = 0.0f;
    private int framesCounter = 0;
    private int FPS = 0;

    private bool cloudsActive = true;
    /// <summary>
    /// Fires every 5 seconds and restarts on its own; only enabled in debug mode, where each tick
    /// toggles the cloud layers.
    /// </summary>
    private SimpleTimer timer = new SimpleTimer(5f, SimpleTimer.TimerType.LOOPED);

    /// <summary>
    /// -1 means no walkmesh has been chosen or loaded yet, and OnSaveLoaded then leaves walkmesh
    /// setup alone.
    /// </summary>
    private int m_CurrentWalkmesh = -1;
    /// <summary>
    /// Negative infinity marks that no zoom was read from a save, so OnSaveLoaded skips the camera
    /// move.
    /// </summary>
    private float m_LoadZoom = Single.NegativeInfinity;

    /// <summary>
    /// Resolves each non-empty layer name to its navmesh layer and disables it on Violett, so that
    /// EnableWalkLayer afterwards leaves exactly one walkable layer.
    /// </summary>
    private void DisableAllWalkLayers()
    {
        for (int i=0; i<layers.Length; i++)
        {
        	if (layers[i] != string.Empty)
        	{
        	    int layer = NavMesh.GetNavMeshLayerFromName(layers[i]);
	        	Violett.DisableLayer(layer);
	        }
        }
    }

    /// <summary>
    /// which must be a valid index into layers (0 to 10); any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void EnableWalkLayer(int which)
    {
        int layer = NavMesh.GetNavMeshLayerFromName(layers[which]);
        Violett.EnableLayer(layer);
    }

    /// <summary>
    /// The door table must exist before any door API call or save, so it is built here, right after
    /// base initialization and before the doors are hidden.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();

        if (AdventureManager.IsDeveloper && _LABIRYNT_DEBUG)
        {
            timer.Enable();
        }

        BuildDoorActions();

        HideAllDoor();

        // Na poczatku chmury i cienie w ogole nie sa ukryte.
        // Dlatego ukrywamy je na siłę, inaczej w intro jest widoczna podłoga z cieniem w środku latarni.
        for (int i = 0; i < WalkmeshesForHide.Length; i++)
        {
            WalkmeshesForHide[i].enabled = false;
        }
    }

    /// <summary>
    /// Called at the end of Read, once the saved fields are in place; it focuses the camera on
    /// Violett at the saved zoom and replays the full walkmesh setup, including the adventure
    /// variable.
    /// </summary>
    private void OnSaveLoaded()
    {
         // Load zoom.
        if (!Single.IsNegativeInfinity(m_LoadZoom))
        {
            float speed = 1.0f;
            AdventureScene.Instance.adventureCamera.LookAt(Violett.gameObject.transform, m_LoadZoom, speed, false);
        }

        // Load walkmesh.
        if (m_CurrentWalkmesh != -1)
        {
            PrepareForWalkMesh(string.Empty, m_CurrentWalkmesh);
        }

    }

    /// <summary>
    /// Each entry pairs a door name with four object-name lists, resolved to scene paths by
    /// PrepareFullPath. The same name may appear in many entries, and "06" has only empty lists, so
    /// its lookup succeeds but changes nothing. Names must stay unique, because FindDoorActions
    /// returns the first match.
    /// </summary>
    private void BuildDoorActions()
    {
        LabiryntDoorActions door = new LabiryntDoorActions("02");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_5", "Object062" };
        door.hideInstantLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora", "Object110" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[] { "Object125", "Object125_collider", "Object125/WATER_1/water" };

        door = new LabiryntDoorActions("06");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("A0");
        Door.Add(door);
        door.showInstantLayers   = new[] { "Mur_5" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new[] { "Plane040b" };
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("A1");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air", "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object110", "Object125", "Object125_collider", "Object125/WATER_1/water" };
        door.hideInstantLayers   = new string[] { "Plane040b" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];


        door = new LabiryntDoorActions("B0");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_5", "Object062", "Object125", "Object125_collider", "Object125/WATER_1/water" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("B1");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_5", "Object062", "Object125", "Object125_collider", "Object125/WATER_1/water" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];


        door = new LabiryntDoorActions("C0");
        Door.Add(door);
        door.showInstantLayers   = new string[]{ "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object110" };
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("C1");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object110", "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora" };


        door = new LabiryntDoorActions("D0");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object110", "Object125", "Object125_collider", "Object125/WATER_1/water", "Mur_5", "Object062", "schodkixx", "Object075", "Object108" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("D1");
        Door.Add(door);
        door.showInstantLayers   = new string[]{ "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air", "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object125", "Object125_collider", "Object125/WATER_1/water", "Mur_5" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];


        door = new LabiryntDoorActions("F0");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[] { "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora" };

        door = new LabiryntDoorActions("F1");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora" };
        door.hideInstantLayers   = new string[] { "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("J0");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new[] {"Plane040b"};
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("J1");
        Door.Add(door);
        door.showInstantLayers   = new[] {"Object110"};
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new[] { "Object064", "/Klapka/klapka" };
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("R0");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new[] { "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("R1");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Object046", "Object125", "Object125_collider", "Object125/WATER_1/water", "/POWER_BALLS/FLORA_1/flora" };
        door.hideInstantLayers   = new[] { "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("U0");
        Door.Add(door);
        door.showInstantLayers   = new[] {"Object110"};
        door.hideInstantLayers   = new [] {"Mur_5", "Object062", "Object064", "/Klapka/klapka", "Object075", "Object078", "Object079", "Object108", "Object110"};
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("U1");
        Door.Add(door);
        door.showInstantLayers   = new[] {"Object110", "Mur_5" };
        door.hideInstantLayers   = new string[0];
        door.showDelayedLayers   = new[] { "Object064", "/Klapka/klapka" };
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("Z0");
        Door.Add(door);
        door.showInstantLayers   = new string[0];
        door.hideInstantLayers   = new[] { "Mur_5", "Object062", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air" };
        door.showDelayedLayers   = new string[0];
        door.hideDelayedLayers   = new string[0];

        door = new LabiryntDoorActions("Z1");
        Door.Add(door);
        door.showInstantLayers   = new string[] { "Mur_4", "Plane034", "Object053", "Object048", "Object054", "Plane048", "Object055", "Object063", "Object064", "/Klapka/klapka", "Object125", "Object125_collider", "Object125/WATER_1/water" };
        door.hideInstantLayers   = new[] { "Mur_5", "Object075", "Object078", "Object079", "Object108", "Object110", "schodkixx", "Kartka", "/POWER_BALLS/AIR_3/air" };
        door.showDelayedLayers   = new[] { "Object062" };
        door.hideDelayedLayers   = new string[0];
    }

    /// <summary>
    /// Compares upper-cased strings, so "a1" finds "A1"; unknown names return null, and both door
    /// API methods then do nothing, while a null name throws on ToUpper.
    /// </summary>
    private LabiryntDoorActions FindDoorActions(string name)
    {
        string positionsearch = name.ToUpper();
        for (int i=0; i<Door.Count; i++)
        {
            LabiryntDoorActions test = Door[i];
            if (test.name.ToUpper() == positionsearch)
            {
                return Door[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Calls SetVisible(false, true) on the door items of all ten walkmesh lists; used once at
    /// initialization, while PrepareWM relies on SetObjectEnabled instead.
    /// </summary>
    private void HideAllDoor()
    {
        foreach (AdventureItem x in Walkmesh0DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh1DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh2DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh3DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh4DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh5DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh7DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh8DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh9DoorList)
        {
            x.SetVisible(false,true);
        }
        foreach (AdventureItem x in Walkmesh10DoorList)
        {
            x.SetVisible(false,true);
        }                        
    }

    /// <summary>
    /// Turns off every collider in all ten lists, so that after PrepareWM only the selected
    /// walkmesh's colliders are active.
    /// </summary>
    private void DisableAllProperties()
    {
        foreach (Collider x in Walkmesh0Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh1Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh2Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh3Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh4Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh5Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh7Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh8Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh9Properties)
        {
            x.enabled = false;
        }

        foreach (Collider x in Walkmesh10Properties)
        {
            x.enabled = false;
        }
        
    }

    /// <summary>
    /// Disables every door item across all ten lists; PrepareWM calls it before enabling one list,
    /// so doors from the previous walkmesh do not stay active.
    /// </summary>
    private void DisableAllDoor()
    {
        foreach (AdventureItem x in Walkmesh0DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh1DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh2DoorList)
        {
            x.SetObjectEnabled(false);
        }        
        foreach (AdventureItem x in Walkmesh3DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh4DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh5DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh7DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh8DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh9DoorList)
        {
            x.SetObjectEnabled(false);
        }
        foreach (AdventureItem x in Walkmesh10DoorList)
        {
            x.SetObjectEnabled(false);
        }        
        
    }

    /// <summary>
    /// Re-enables each door item in the given list; the caller has already disabled all of them.
    /// </summary>
    private void EnableDoor(AdventureItem[] DoorList)
    {
        foreach (AdventureItem x in DoorList)
       {
            x.SetObjectEnabled(true);
       }
    } 

    /// <summary>
    /// Enables each collider in the given array, undoing DisableAllProperties for one walkmesh.
    /// </summary>
    private void EnableProperties(Collider[] Props)
    {
       foreach (Collider x in Props)
       {
            x.enabled = true;
       }
       
    }

    /// <summary>
    /// Disables the renderer of each object that has one; objects without a renderer are skipped
    /// rather than failing.
    /// </summary>
    private void HideDisturbingGameObjects(GameObject[] Objects)
    {
        foreach (GameObject x in Objects)
        {
            Renderer rend = x.renderer;
            if (rend)
            {
                rend.enabled = false;
            }
        }
    }

#region ADVENTURE_API
    
    /// <summary>
    /// Uses the string-plus-int shape of the adventure API; stringParam is ignored and intParam is
    /// the walkmesh number.
    /// </summary>
    public void PrepareForWalkMesh(string stringParam, int intParam)
    {
        PrepareWM((int)intParam);
    }
    
	/// <summary>
	/// Everything is disabled first and then one walkmesh is enabled, so switching from 3 to 5
	/// leaves only walkmesh 5's doors, colliders and layer "Layer6" active. Numbers outside 0 to 10
	/// throw in EnableWalkLayer after everything has already been disabled. A number with no case,
	/// such as 6, is stored and published but enables no doors or colliders.
	/// </summary>
	private void PrepareWM(int whichWalkmesh)
	{
        // Store.
        m_CurrentWalkmesh = whichWalkmesh;

        // Stored before any other step so that a save taken afterwards records this walkmesh.
        DisableAllDoor();
        DisableAllProperties();

    	DisableAllWalkLayers();
    	EnableWalkLayer(whichWalkmesh);

        // Publishes the walkmesh number as a game-wide adventure variable; m_CurrentWalkmesh is
        // the copy this class saves.
        AdventureManager.Instance.SetVariable((int)AdventureVariable.WALKMESH_NUMBER,(int)whichWalkmesh);
        
		switch (whichWalkmesh)
		{
            case 0:
                EnableDoor(Walkmesh0DoorList);
                EnableProperties(Walkmesh0Properties);
 
                break;

            case 1:
                EnableDoor(Walkmesh1DoorList);
                EnableProperties(Walkmesh1Properties);


                break;

        	case 2:
                EnableDoor(Walkmesh2DoorList);
                EnableProperties(Walkmesh2Properties);


        	    break;

            case 3:
                EnableDoor(Walkmesh3DoorList);
                EnableProperties(Walkmesh3Properties);

                break;
        		
        	case 4:
                EnableDoor(Walkmesh4DoorList);
                EnableProperties(Walkmesh4Properties);

				break;

        	case 5:
                EnableDoor(Walkmesh5DoorList);
                EnableProperties(Walkmesh5Properties);

        		break;

        	case 7:
                EnableDoor(Walkmesh7DoorList);
                EnableProperties(Walkmesh7Properties);

        		break;

        	case 8:
                EnableDoor(Walkmesh8DoorList);
                EnableProperties(Walkmesh8Properties);

        		break;

        	case 9:
                EnableDoor(Walkmesh9DoorList);
                EnableProperties(Walkmesh9Properties);

        		break;

        	case 10:
                EnableDoor(Walkmesh10DoorList);
                EnableProperties(Walkmesh10Properties);

        		break;
    			
 
		}
    }

    /// <summary>
    /// stringParam is the door name and intParam is ignored; the instant lists are kept apart from
    /// the delayed ones so the caller decides when each set applies.
    /// </summary>
    public void DoorInstantActions(string stringParam, int intParam)
    {
        LabiryntDoorActions myActions = FindDoorActions(stringParam);
        if (myActions != null)
        {
            myActions.DoInstantActions();
        }
    }

    /// <summary>
    /// The delayed counterpart of DoorInstantActions; the same lookup applies and unknown names are
    /// ignored.
    /// </summary>
    public void DoorDelayedActions(string stringParam, int intParam)
    {
        LabiryntDoorActions myActions = FindDoorActions(stringParam);
        if (myActions != null)
        {
            myActions.DoDelayedActions();
        }
    }

    /// <summary>
    /// Builds a fresh array on every call, so a caller can change the result without touching later
    /// calls.
    /// </summary>
    private string[] GetWalkmesh0Complex()
    {
        return new string[] 
        {
            "Mur_4",
            "Plane034",
            "Object049",
            "Object050",
            "Object051",
            "Object052",
            "Object053",
            "Object048",
            "Object054",
            "Plane048",
            "Object055",
            "Object063",
            "Object064",
            "/Klapka/klapka",
            "Object073",
            "Object083",
            "Object090",
            "Object110",
            "Object125",
            "Object125_collider",
            "Object125/WATER_1/water"
        };
    }

#endregion

    /// <summary>
    /// Returns a new array holding x followed by y; for example, [a, b] and [c] give [a, b, c]. A
    /// null argument throws ArgumentNullException before any work is done.
    /// </summary>
    public static T[] ConcatArrays<T>(T[] x, T[] y)
    {
        if (x == null)
            throw new ArgumentNullException("x");
        if (y == null)
            throw new ArgumentNullException("y");
        int oldLen = x.Length;
        // Array.Resize hands back a new array through the local x, so the caller's original array
        // keeps its length.
        Array.Resize<T>(ref x, x.Length + y.Length);
        Array.Copy(y, 0, x, oldLen, y.Length);
        return x;
    }

    #region Serialize

    /// <summary>
    /// Fields must be read in the order Write uses: base data, zoom float, walkmesh int, entry
    /// count, then one name and one bool per entry. OnSaveLoaded runs last so it sees the restored
    /// fields.
    /// </summary>
    public override void Read(GameBinaryReader reader)
    {
        // Super.
        base.Read(reader);

        // Read stuff.
        m_LoadZoom = reader.ReadSingle();
        m_CurrentWalkmesh = reader.ReadInt32();

        int objectStateCount = reader.ReadInt32();
        for (int i=0; i<objectStateCount; i++)
        {
            // The name and its flag are both read before the scene lookup, so a missing object
            // still consumes its bool and the stream stays aligned.
            string go = PrepareFullPath(reader.ReadString());
            bool visible = reader.ReadBoolean();

            GameObject goScene = GameObject.Find(go);
            if (goScene == null)
            {
                continue;
            }
            // Only renderer enabled state is restored; collider states are not saved, and OnEnter
            // syncs the Object125 collider to its renderer separately.
            Renderer fred = goScene.renderer;
            if (fred)
            {
                fred.enabled = visible;
            }
        }

        // Next phase.
        OnSaveLoaded();
    }

    /// <summary>
    /// Saves the camera's live ZoomValue rather than m_LoadZoom, so the zoom at save time is what
    /// Read restores.
    /// </summary>
    public override void Write(GameBinaryWriter writer)
    {
        // Super.
        base.Write(writer);

        // Store zoom.
        float zoom = AdventureScene.Instance.adventureCamera.ZoomValue;
        writer.Write(zoom);

        // Current walkmesh.
        writer.Write(m_CurrentWalkmesh);

        // GameObjects visibility.
        Dictionary<string, bool> visibilityMap = PrepareObjectsVisibilityForWrite();

        // The count comes first so Read knows how many name and flag pairs follow.
        writer.Write(visibilityMap.Count);
        foreach (KeyValuePair<string, bool> entry in visibilityMap)
        {
            writer.Write(entry.Key);
            writer.Write(entry.Value);
        }
    }

    /// <summary>
    /// An object that cannot be found, or that has no renderer, counts as hidden (false).
    /// </summary>
    private bool DetermineVisibility(string shortName)
    {
        bool visibility = false; // Assume hidden.

        string longName = PrepareFullPath(shortName);

        GameObject go = GameObject.Find(longName);
        if (go == null)
        {
            return false; // hidden.
        }

        Renderer goRenderer = go.renderer;
        if (goRenderer)
        {
            visibility = goRenderer.enabled;
        }

        return visibility;
    }

    /// <summary>
    /// Gathers every name from all four lists of every door entry, each name once. For example,
    /// "Mur_5" appears in many entries but is written once, with its visibility taken on first
    /// sight. Read does not depend on the order of the entries.
    /// </summary>
    private Dictionary<string, bool> PrepareObjectsVisibilityForWrite()
    {
        Dictionary<string, bool> visibilityMap = new Dictionary<string, bool>();
        foreach (var doorEntry in Door)
        {
            for (int i=0; i<doorEntry.showInstantLayers.Length; i++)
            {
                if (!visibilityMap.ContainsKey(doorEntry.showInstantLayers[i]))
                {
                    visibilityMap.Add(doorEntry.showInstantLayers[i], DetermineVisibility(doorEntry.showInstantLayers[i]));
                }
            }
            for (int i=0; i<doorEntry.showDelayedLayers.Length; i++)
            {
                if (!visibilityMap.ContainsKey(doorEntry.showDelayedLayers[i]))
                {
                    visibilityMap.Add(doorEntry.showDelayedLayers[i], DetermineVisibility(doorEntry.showDelayedLayers[i]));
                }
            }
            for (int i=0; i<doorEntry.hideInstantLayers.Length; i++)
            {
                if (!visibilityMap.ContainsKey(doorEntry.hideInstantLayers[i]))
                {
                    visibilityMap.Add(doorEntry.hideInstantLayers[i], DetermineVisibility(doorEntry.hideInstantLayers[i]));
                }
            }
            for (int i=0; i<doorEntry.hideDelayedLayers.Length; i++)
            {
                if (!visibilityMap.ContainsKey(doorEntry.hideDelayedLayers[i]))
                {
                    visibilityMap.Add(doorEntry.hideDelayedLayers[i], DetermineVisibility(doorEntry.hideDelayedLayers[i]));
                }
            }
        }

        return visibilityMap;
    }

    /// <summary>
    /// Turns a short name from the door table into a scene path for GameObject.Find:
    /// "/POWER_BALLS/AIR_3/air" stays as it is, "Kartka" becomes "/Kartka", and "Mur_4" becomes
    /// "/Labirynt_Calosc/Mur_4".
    /// </summary>
    private static string PrepareFullPath(string GoName)
    {
        string longName;
        if (GoName.Contains("/POWER_BALLS/"))
        {
            longName = GoName; // Absolute path.
        }
        else if (GoName == "Kartka")
        {
            longName = "/" + GoName; // Object in root.
        }
        else
        {
            longName = "/Labirynt_Calosc/" + GoName; // Object in a group named "Labirynt_Calosc".
        }

        return longName;
    }

    #endregion


    public override void Awake()
    {
        base.Awake();
    }

    public void DisableShadow(String stringParam, int intParam)
    {
	}

    public void EnableShadow(String stringParam, int intParam)
    {
    }

    /// <summary>
    /// After base entry, sets the Object125 box collider to match whether the Object125 mesh
    /// renderer is enabled, so the collider follows the visibility left by door actions or a loaded
    /// save. If either object or component is missing, nothing changes.
    /// </summary>
    public override int OnEnter(bool play)
    {       	
    	// Super.
    	int result = base.OnEnter(play);

        GameObject col_278 = GameObject.Find("/Labirynt_Calosc/Object125_collider");
        GameObject go_278 = GameObject.Find("/Labirynt_Calosc/Object125");

        if (col_278 && go_278)
        {
            MeshRenderer ren_278 = go_278.GetComponent<MeshRenderer>();
            BoxCollider box_278 = col_278.GetComponent<BoxCollider>();

            if (ren_278 && box_278)
            {
                box_278.enabled = ren_278.enabled;
            }
        }


		return result;
    }

    /// <summary>
    /// Works only in debug developer mode. Each 5-second tick toggles both cloud layers together,
    /// and FPS is the frame count divided by the window length, taken once the window passes one
    /// second. For example, 45 frames over 1.02 seconds gives 44.
    /// </summary>
    public override void Update()
    {
        // Super.
        base.Update();

        // Debug keys.
        if (AdventureManager.IsDeveloper && _LABIRYNT_DEBUG)
        {
            if (timer.Tick())
            {
                if (cloudsActive)
                {
                    CloudsLayer.SetActive(false);
                    CloudsLayer2NonAlpha.SetActive(false);
                    cloudsActive = false;
                }
                else
                {
                    CloudsLayer.SetActive(true);
                    CloudsLayer2NonAlpha.SetActive(true);
                    cloudsActive = true;
                }
            }

            framesCounter++;
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 1.0f)
            {
                FPS = (int)((float)framesCounter / elapsedTime);
                elapsedTime = 0.0f;
                framesCounter = 0;
            }
        }
    }

    /// <summary>
    /// Static, so the value is shared by all instances and outlives this scene object;
    /// ApplyLowestQuality sets it to true.
    /// </summary>
    private static bool _IsLowEnd = false;
    public static bool IsLowEnd { get { return _IsLowEnd; } }

    protected override void ApplyLowestQuality()
    {
        base.ApplyLowestQuality();

        // Store, that we are in LOW END.
        _IsLowEnd = true;
    }

    /// <summary>
    /// Draws the last FPS value with the GUI scaled 2.5 times; this runs only under the same debug
    /// conditions as Update.
    /// </summary>
    private void OnGUI()
    {
        if (AdventureManager.IsDeveloper && _LABIRYNT_DEBUG)
        {
            GUI.matrix = Matrix4x4.Scale(2.5f * Vector3.one);
            GUILayout.Label("FPS: " + FPS);
        }
    }
}
