// Stand-in for the Facebook SDK's InitDelegate: called when FB.Init is done.
namespace Facebook.Unity
{
	public delegate void InitDelegate();
}
