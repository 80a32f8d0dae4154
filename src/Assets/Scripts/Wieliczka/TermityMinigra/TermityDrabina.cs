/*
 * An AdventureItem that holds a ladderId and returns -1 from OnBeforeEnter.
 */
using UnityEngine;

public class TermityDrabina : AdventureItem {
	
	//0 1 2 3 4 orientacyjnie
	public int ladderId;
	
    public override int OnBeforeEnter(bool play)
    {
        return -1;
    }
	
	public void PullUp()
	{
		
	}

	public void DropDown()
	{
		
	}

}
