// Stand-in for the Facebook SDK's IGraphResult.
using UnityEngine;

namespace Facebook.Unity
{
	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}
}
