// Stand-in for Spine's Event: named by a using alias in src/FadeIn.cs only; the game calls no member.
namespace Spine
{
	public class Event
	{
	}
}
