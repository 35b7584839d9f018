/*
 * Keeps one player side's summon points and a selected index, and for the local player shows an
 * arrow effect at the selected point. The constructor fills the list with one default point, whose
 * x is mirrored by side, then creates the arrow. The arrow comes either from an asset bundle
 * callback or from Resources. ChangePos cycles the selection, and SetPosIndex moves and rotates
 * the arrow to match. Each point also carries a lock counter that is lowered when a registered
 * entity reaches the deploy state.
 */
using System.Collections.Generic;
using UnityEngine;

public class SummonPositionManager
{
	/// <summary>
	/// A point counts as free while syncTick is 0.
	/// </summary>
	public class SummonPosition
	{
        public GameWorldPosition pos;
		public int index;

		public int syncTick;
		public SummonPosition(float x, float y)
		{
			pos = new GameWorldPosition(x,y);
		}

		/// <summary>
		/// One Lock followed by one Release returns the point to free. Two Locks need two Releases.
		/// </summary>
		public bool Check()
		{
			if (syncTick == 0)
			{
				return true;
			}
			return false;
		}

		public void Lock()
		{
			++syncTick;
		}

		public void Release()
		{
			--syncTick;
		}
        public void SetEntityEventListener(Entity ettU)
        {
            ettU.RegisterNotifyEventCallback(NotifyEvent);
        }
        /// <summary>
        /// For STATE_CHANGED, param2 is cast to Entity.STATE, so a value of another type throws.
        /// </summary>
        private void NotifyEvent(Entity.ENTITY_EVENT eEventName, object param1, object param2)
        {
            switch (eEventName)
            {
            case Entity.ENTITY_EVENT.STATE_CHANGED:
                {
                    Entity.STATE eState = (Entity.STATE)param2;
                    if (eState == Entity.STATE.DEPLOY)
                        Release();
                }
                break;
            }
        }
	};

	/// <summary>
	/// Next index that Add hands out. Clear resets it to 0.
	/// </summary>
	private int m_MakeIndex;
	private List<SummonPosition> m_summonPos = new List<SummonPosition>();
	/// <summary>
	/// -1 means nothing is selected. DefaultMake sets it to 0.
	/// </summary>
	private int m_selectIndex = -1;
	/// <summary>
	/// The arrow starts hidden until ArrowDisable(false) is followed by SetPosIndex.
	/// </summary>
	private bool m_bDisableArrow = true;
    private GameObject SpawnArrow;

    public class MakeCommandQueueData
    {
    }

    
    public SummonPositionManager(ZALRANEXPlayerType _ePlayerType)
    {
		DefaultMake(_ePlayerType);

        if(_ePlayerType == GameWorld.Get().eUserPlayerType)
            MakeArrow();
    }

	public void MakeArrow()
	{
		// In the asset bundle path the setup runs inside the callback. Until then SpawnArrow is
		// null and SetPosIndex skips the arrow.
		if (GetSummonPosCount() <= 0)
			return;
        if (ResourceManager.Get().m_UseAssetBundle)
        {
            AssetBundleManager.LoadGameObject("effect/", "Effect_unit_gate", delegate (GameObject objResource)
            {
                SpawnArrow = (GameObject)GameObject.Instantiate(objResource);
                SpawnArrow.name = "SummonPosArrow";
                SetPosIndex(0);
                SummonPosition pos = GetSummonPosition();
                SpawnArrow.transform.localPosition = pos.pos.vec3Position;
                SpawnArrow.gameObject.SetActive(!m_bDisableArrow);
                GameObject Container = GameObject.Find("EffectSystem");
                if (Container != null)
                {
                    SpawnArrow.transform.parent = Container.transform;
                }
            });
        }
        else
        {
            GameObject objPrefabGameObject = (GameObject)Resources.Load("Effect/Effect_unit_gate") as GameObject;

            SpawnArrow = (GameObject)GameObject.Instantiate(objPrefabGameObject);
            SpawnArrow.name = "SummonPosArrow";
            SetPosIndex(0);
            SummonPosition pos = GetSummonPosition();
            SpawnArrow.transform.localPosition = pos.pos.vec3Position;
			SpawnArrow.gameObject.SetActive(!m_bDisableArrow);
			GameObject Container = GameObject.Find("EffectSystem");
			if (Container != null)
			{
				SpawnArrow.transform.parent = Container.transform;
			}
        }
	}

	public SummonPosition GetSummonPosition()
	{
		// Returns null while nothing is selected.
		if (GetPosIndex() == -1)
			return null;
		return m_summonPos[GetPosIndex()];
	}
	
	public SummonPosition GetSummonPosition(int index)
	{
		if (index <0 || index >= m_summonPos.Count)
			return null;
		return m_summonPos[index];
	}

	public void ChangePos()
	{
		// Wraps around: with 3 points, index 2 goes back to 0.
		if (GetPosIndex()+1 < GetSummonPosCount())
			SetPosIndex(GetPosIndex()+1);
		else
			SetPosIndex(0);
	}

	public int GetPosIndex()
	{
		return m_selectIndex;
	}

	public void SetPosIndex(int index)
	{
		// Indices at or above the count are ignored and leave the selection unchanged.
		if (GetSummonPosCount() > 0 && index < GetSummonPosCount())
		{
			m_selectIndex = index;
			if (SpawnArrow != null)
			{
                SpawnArrow.transform.localPosition = m_summonPos[index].pos.vec3Position;

                // The arrow's yaw depends only on the local player's side: -90 for Player1, +90
                // otherwise.
                if (GameWorld.Get().eUserPlayerType == ZALRANEXPlayerType.Player1)
				{
					Quaternion rot = new Quaternion();
                    rot = Quaternion.identity;
					rot.eulerAngles = new Vector3(0, -90, 0);
					SpawnArrow.transform.rotation = rot;
				}
				else
				{
					Quaternion rot = new Quaternion();
					rot = Quaternion.identity;
					rot.eulerAngles = new Vector3(0, 90, 0);
					SpawnArrow.transform.rotation = rot;
				}
				SpawnArrow.gameObject.SetActive(!m_bDisableArrow);
			}
		}
	}

	public void ArrowDisable(bool how)
	{
		// Only stores the flag. Visibility changes on the next SetPosIndex or arrow creation.
		m_bDisableArrow = how;
	}

	public void DefaultMake(ZALRANEXPlayerType _ePlayerType)
	{
		Clear();

		// The local player's side gets x = -32.5 and the other side +32.5, both at y = -7.
		if (_ePlayerType == GameWorld.Get().eUserPlayerType)
		{
			Add(-32.5f, -7.0f);
        }
		else
		{
			Add(32.5f, -7.0f);
		}
		SetPosIndex(0);
    }

	public void Add(float x, float y)
	{
		SummonPosition summon = new SummonPosition(x, y);
		summon.index = m_MakeIndex;
		++m_MakeIndex;
		m_summonPos.Add(summon);
	}

	public void Clear()
	{
		m_MakeIndex = 0;
		m_summonPos.Clear();
	}

	public int GetSummonPosCount()
	{
		return m_summonPos.Count;
	}
}
