// Stand-in for the Facebook SDK's FacebookDelegate: a result callback.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
