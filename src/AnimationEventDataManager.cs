/// <summary>
/// Holder of the animation event data of the models, built by TableManager beside the tables. The
/// game reads no animation events from it, so it holds none.
/// </summary>
public class AnimationEventDataManager
{
}
