// Stand-in for the Facebook SDK's Facebook namespace: the callback delegates and HttpMethod.
namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST
	}
}
