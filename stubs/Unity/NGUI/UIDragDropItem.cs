// Stand-in for NGUI's UIDragDropItem: the drag messages (OnDragStart, OnDrag, OnDragEnd) move the item and release it on the hovered object.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public bool interactable = true;

	protected Transform mTrans;
	// The item's collider, switched off while it is dragged (no colliders exist here, so it stays null).
	protected Behaviour mCollider;
	protected UIDragScrollView mDragScrollView;
	protected bool mDragging = false;

	protected virtual void Awake()
	{
		mTrans = transform;
	}

	protected virtual void Start()
	{
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDragStart()
	{
		if (!interactable || !enabled)
			return;
		StartDragging();
	}

	public virtual void StartDragging()
	{
		if (!interactable)
			return;
		if (!mDragging)
		{
			mDragging = true;
			OnDragDropStart();
		}
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!interactable || !mDragging || !enabled)
			return;
		OnDragDropMove(delta);
	}

	protected virtual void OnDragEnd()
	{
		if (!interactable || !enabled)
			return;
		StopDragging(UICamera.hoveredObject);
	}

	public void StopDragging(GameObject go)
	{
		if (mDragging)
		{
			mDragging = false;
			OnDragDropRelease(go);
		}
	}

	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null)
			mDragScrollView.enabled = false;
		if (mCollider != null)
			mCollider.enabled = false;
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		Vector3 pos = mTrans.localPosition;
		mTrans.localPosition = new Vector3(pos.x + delta.x, pos.y + delta.y, pos.z);
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mCollider != null)
			mCollider.enabled = true;
		if (mDragScrollView != null)
			mDragScrollView.enabled = true;
		OnDragDropEnd();
	}

	protected virtual void OnDragDropEnd()
	{
	}
}
