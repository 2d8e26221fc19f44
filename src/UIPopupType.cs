/// <summary>
/// A popup shows its value plus one buttons, as UIPopup.Show reads it.
/// </summary>
public enum UIPopupType
{
	OneButtonPopup,
	TwoButtonPopup,
	ThreeButtonPopup
}
