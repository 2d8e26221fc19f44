/// <summary>
/// A store good: its payment kind, price, key and quantity, plus in-app and video details.
/// </summary>
[System.Serializable]
public class SubCategoryAttributes
{
	public PurchaseType purchaseType;
	public int itemPrice;
	public string itemKey;
	public int itemQuantity;
	public IAPAttributes iAP;
	public WatchVideoAttributes watchVideo;
}
