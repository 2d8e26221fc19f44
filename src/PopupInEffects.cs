/// <summary>
/// Gives the side from which UIPopup.ComeIn slides a popup toward the centre.
/// </summary>
public enum PopupInEffects
{
	Left,
	Right,
	Top,
	Bottom
}
