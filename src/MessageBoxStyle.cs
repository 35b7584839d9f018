
/// <summary>
/// Button style of a message box (UI.OpenMessageBox_UseGold); the use-gold box itself falls back
/// to one button when the player cannot pay.
/// </summary>
public enum MessageBoxStyle
{
	eMESSAGE_BOX_STYLE_TYPE_YESNO,
}
