// Stand-in for NGUI's UIButtonColor: the base of UIButton (its colour states are not drawn).
public class UIButtonColor : UIWidgetContainer
{
}
