/*
 * Routes trigger entries to WorkingAntNPC by the name of the object hit. The four needle colliders
 * map to stalk indices 0–3. The Ant1Collider reference and two named colliders map to locking-ant
 * indices 0–2. The two cork colliders map to cork ids 5 and 6. The stalk checks and the ant/cork
 * checks are separate chains.
 */
using UnityEngine;

public class WorkingAntCollision : MonoBehaviour {
	public Collider Ant1Collider;
	public WorkingAntNPC WorkingAnt;

	void OnTriggerEnter(Collider kolizja){
	
		GameObject other = kolizja.gameObject;
		string otherName = other.name;

		if (otherName == "ColliderIgla1")
		{
			WorkingAnt.OnStalkEncountered (0);
		}
		else if (otherName == "ColliderIgla2")
		{
			WorkingAnt.OnStalkEncountered (1);
		}
		else if (otherName == "ColliderIgla3")
		{
			WorkingAnt.OnStalkEncountered (2);
		}
		else if (otherName == "ColliderIgla4")
		{
			WorkingAnt.OnStalkEncountered (3);
		}

		if (kolizja == Ant1Collider)
		{
			WorkingAnt.OnLockingAntEncountered (0);
		}
		else if (otherName == "ColliderAnt2")
		{
			WorkingAnt.OnLockingAntEncountered (1);
		}
		else if (otherName == "ColliderAnt3")
		{
			WorkingAnt.OnLockingAntEncountered (2);
		}

		else if (otherName == "ColliderKorek5")
		{
			WorkingAnt.OnCorkEncountered (5);
		}
		else if (otherName == "ColliderKorek6")
		{
			WorkingAnt.OnCorkEncountered (6);
		}


	}
}
