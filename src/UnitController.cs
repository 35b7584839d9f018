using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shown side of an Entity: its model object follows the entity's position and facing each
/// frame and leaves when the entity leaves the world. Effect points (m_listBaseEffectPosition) are
/// where damage text and effects appear.
/// </summary>
public class UnitController : MonoBehaviour
{
	[System.NonSerialized]
	public Entity ettEntity;
	public List<Transform> m_listBaseEffectPosition = new List<Transform>();

	bool m_bPauseAnimation;
	long m_lStateEffectCode;

	public void SetEntity(Entity ett)
	{
		ettEntity = ett;
		if (m_listBaseEffectPosition.Count == 0)
			m_listBaseEffectPosition.Add(transform);
		SyncTransform();
	}

	public void PauseAnimation()
	{
		m_bPauseAnimation = true;
	}

	public void ResumeAnimation()
	{
		m_bPauseAnimation = false;
	}

	public bool bPauseAnimation
	{
		get { return m_bPauseAnimation; }
	}

	/// <summary>The state effect (stun mark, ...) the entity carries this frame.</summary>
	public void SetStateEffect(long lStateEffectCode)
	{
		m_lStateEffectCode = lStateEffectCode;
	}

	/// <summary>The entity left the world: its model goes too.</summary>
	public void OnEntityRemoved()
	{
		ettEntity = null;
		Destroy(gameObject);
	}

	void SyncTransform()
	{
		if (ettEntity == null)
			return;
		transform.position = ettEntity.Position.vec3Position;
		Vector3 vecLook = ettEntity.LookPosition.vec3Position - transform.position;
		if (vecLook.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(vecLook, Vector3.up);
	}

	void Update()
	{
		SyncTransform();
	}
}
