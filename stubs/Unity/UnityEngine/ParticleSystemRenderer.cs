// Stand-in for Unity's ParticleSystemRenderer: a Renderer (material kept); draws nothing.
namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer
	{
	}
}
