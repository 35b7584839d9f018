// Stand-in for the Facebook SDK's HttpMethod.
namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}
}
