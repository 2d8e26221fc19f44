/// <summary>
/// Holds the total number of videos tied to a purchasable item.
/// </summary>
[System.Serializable]
public class WatchVideoAttributes
{
	public int totalVideosCount;
}
