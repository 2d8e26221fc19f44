/// <summary>
/// Says how an item is paid: with cash, with gold, or by in-app purchase.
/// </summary>
public enum PurchaseType
{
	Cash,
	Gold,
	IAP
}
