/*
 * Plain record of an item id, its database row and quantity.
 */
using GoogleFu;

public class InventoryItem {
	public string id;
	public DbInventoryRow details;
	public int quantity = 1;
}
