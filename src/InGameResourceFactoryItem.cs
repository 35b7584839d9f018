using UnityEngine;

/// <summary>
/// A pooled object of an InGameResourceFactory (effect, damage text, HP bar). ReturnResource hands
/// it back to its pool; subclasses reset themselves first.
/// </summary>
public class InGameResourceFactoryItem : MonoBehaviour
{
	[System.NonSerialized]
	public int nResourceID = -1;
	[System.NonSerialized]
	public InGameResourceFactory factoryOwner;

	public virtual void ReturnResource()
	{
		if (factoryOwner != null)
			factoryOwner.ReturnToPoolGameObject(this);
	}
}
