// Stand-in for Spine's Animation: named by a using alias in src/FadeIn.cs only; the game calls no member.
namespace Spine
{
	public class Animation
	{
	}
}
