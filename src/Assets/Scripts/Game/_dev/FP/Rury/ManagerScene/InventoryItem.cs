// Ids of the inventory items used by the scripts (item ids of AdventureItems).
public enum InventoryItem
{
	LINA2 = 3603	// LinaRury_Rury: the rope taken in Rury ("kabel")
}
