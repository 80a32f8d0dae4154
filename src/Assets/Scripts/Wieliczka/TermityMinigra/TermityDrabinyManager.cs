/*
 * Rebuilds which NavMesh layers the violett NPC may walk on, from five game variables and the
 * NPC's position index. OnBeforeEnter must run first, because it allocates ladderState.
 * RecalculateLayers reads variables 3018 to 3022 into ladderState, disables Layer1 to Layer6 and
 * enables the layer for the current position. It then calls CheckLayer outward from that position,
 * up and down. Each successful check opens one more layer, and each chain stops at the first layer
 * with no matching ladder.
 */
using UnityEngine;

public class TermityDrabinyManager : AdventureItem {
	
	
	public AdventureNPC violett;

	[System.Serializable]
	public class LadderIds
	{
		public int[] id;
	}
	
	private int[] ladderState;
	public LadderIds[] ladder;
    public override int OnBeforeEnter(bool play)
    {
		ladderState=new int[5];
        return -1;
    }

	public void RecalculateLayers(string s, int violett_poz)
	{
		for(int i=0;i<ladderState.Length;i++)
		{
			ladderState[i]=AdventureManager.Instance.GetVariable(3018+i);
		}
		
		for(int i=1;i<7;i++)
		{
			violett.NPCController.DisableLayer(UnityEngine.NavMesh.GetNavMeshLayerFromName("Layer"+i));
		}
		violett.NPCController.EnableLayer(UnityEngine.NavMesh.GetNavMeshLayerFromName("Layer"+(violett_poz+1)));
		
		//0 to 0
		//1 to -1 ale tylko 1 do(wlacznie) 4 
		switch(violett_poz)
		{
			case 0:
				if(CheckLayer(0,true) && CheckLayer(1,true) && CheckLayer(2,true) && CheckLayer(3,true))
					CheckLayer(4,true);
				break;
			case 1:
				CheckLayer(0,false);
				if(CheckLayer(1,true) && CheckLayer(2,true) && CheckLayer(3,true))
					CheckLayer(4,true);
				break;
			case 2:
				if(CheckLayer(1,false))
					CheckLayer(0,false);
				if(CheckLayer(2,true)&& CheckLayer(3,true))
					CheckLayer(4,true);
				break;
			case 3:
				if(CheckLayer(2,false)&& CheckLayer(1,false))
					CheckLayer(0,false);
				if(CheckLayer(3,true))
					CheckLayer(4,true);
				break;
			case 4:
				if(CheckLayer(3,false)&& CheckLayer(2,false)&& CheckLayer(1,false))
					CheckLayer(0,false);
				CheckLayer(4,true);
				break;
		}
		
	}

	/// <summary>
	/// Returns true if any ladder listed for this layer has a stored state equal to the layer
	/// index. Ids in ladder[layer].id count from 1 into ladderState. With setUp true layer 2 opens
	/// Layer4, and with false it opens Layer3. A match on layer 4 also opens Layer6 and Layer7.
	/// </summary>
	private bool CheckLayer(int layer,bool setUp)
	{
		for(int i=0;i<ladder[layer].id.Length;i++)
		{
			if(ladderState[ladder[layer].id[i]-1]==layer)
			{
				string s;
				if(setUp==true)
					s="Layer"+(layer+2);
				else
					s="Layer"+(layer+1);
				violett.NPCController.EnableLayer(UnityEngine.NavMesh.GetNavMeshLayerFromName(s));
				if(layer==4)
                {
                    Debug.Log("TUTAJ JESTESMY I TERTMIY !");
					violett.NPCController.EnableLayer(UnityEngine.NavMesh.GetNavMeshLayerFromName("Layer6"));
                    violett.NPCController.EnableLayer(UnityEngine.NavMesh.GetNavMeshLayerFromName("Layer7"));
                }
				return true;
			}
		}
		return false;
	}
}
