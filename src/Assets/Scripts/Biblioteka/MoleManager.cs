/*
 * Places the three boxes from saved variables 1239 to 1241. Value 9 leaves a box at its spawn with
 * a shadow and hand cursor. Any other value is a target slot index, which is marked taken, and the
 * box is moved there with a walk cursor. The stored value must therefore be 0, 1, 2 or 9. GetBoxId
 * hands out the lowest slot still free and marks it taken, or returns -1 when all three are used.
 */
using UnityEngine;

public class MoleManager : MonoBehaviour
{
    public MolusikAgent[] molAgent;
    public MolusikNPC[] molNPC;
    public GameObject[] boxShadow;
    public GameObject[] box;
    public Transform[] boxSpawn;
    public Transform[] boxTarget;

    /// <summary>
    /// klocek[s] is true when target slot s holds a box.
    /// </summary>
    private bool[] klocek = new bool[3];
    public void Initialize()
    {
        for(int i = 0; i < 3; i++)
            klocek[i] = false;
        for(int i = 0; i < 3; i++)
        {
            int id = AdventureManager.Instance.GetVariable(1239 + i);
            if (id != 9)
            {
                klocek[id] = true;
                box[i].transform.position = boxTarget[id].position;
                box[i].transform.rotation = boxTarget[id].rotation;
                box[i].transform.localScale = boxTarget[id].localScale;
                boxShadow[i].SetActive(false);
                box[i].GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Walk;
            }
            else
            {
                box[i].transform.position = boxSpawn[i].position;
                box[i].transform.rotation = boxSpawn[i].rotation;
                box[i].transform.localScale = boxSpawn[i].localScale;
                box[i].GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Hand;
                boxShadow[i].SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Example: with slot 0 already taken, the first call returns 1 and the next returns 2.
    /// </summary>
    public int GetBoxId(int id)
    {
        for(int i = 0; i < 3; i++)
        {
            if(!klocek[i])
            {
                klocek[i] = true;
                return i;
            }
        }
        return -1;
    }
}
