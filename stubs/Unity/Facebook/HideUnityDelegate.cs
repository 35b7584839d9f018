// Stand-in for the Facebook SDK's HideUnityDelegate: told when the game is hidden or shown.
namespace Facebook.Unity
{
	public delegate void HideUnityDelegate(bool isUnityShown);
}
