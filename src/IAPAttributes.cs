/// <summary>
/// Holds a store product SKU and its display price, for weapons and goods.
/// </summary>
[System.Serializable]
public class IAPAttributes
{
	public string itemSKU;
	public string itemIAPPrice;
}
