// Stand-in for Spine's AnimationState: named by a using alias in src/FadeIn.cs only; the game calls no member.
namespace Spine
{
	public class AnimationState
	{
	}
}
