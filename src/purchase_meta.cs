/// <summary>
/// A serializable item count and price, as the store tiers use.
/// </summary>
[System.Serializable]
public class purchase_meta {

	public int number_of_items;
	public int price;
}
