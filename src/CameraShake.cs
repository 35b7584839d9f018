/*
 * Plays the entries of listShakeData in order as random jitters of the camera's local position,
 * each entry waiting its own start delay before shaking for its duration. Enabling the component
 * restarts from the first entry, and it disables itself after the last entry.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	[System.Serializable]
	public struct ShakeData
	{
		public float ShakeDuration;
		public float shakeStartDelay;
		public float shakeAmount;
	}

	public ShakeData[] listShakeData;
	int                CurShakeIndex;

	public Transform	camTransform;
	private float shakeStartDelay = 0.5f;
	
	private float shakeAmount = 0.7f;
	private float shakeDuration;
		
	private float ProcessTime;
	private bool bSaveOrigin;
	private Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		CurShakeIndex = 0;
		bSaveOrigin = false;
		ProcessTime = 0;

		// listShakeData needs at least one entry, because index zero is read on every enable.
		SetData(listShakeData[CurShakeIndex]);		
	}

	void SetData(ShakeData data)
	{
		shakeDuration = data.ShakeDuration;
		shakeStartDelay = data.shakeStartDelay;
		shakeAmount = data.shakeAmount;
	}

	void Update() 
	{
		ProcessTime += Time.deltaTime;
		if (ProcessTime < shakeStartDelay)
			return;

		if (shakeDuration > 0) 
		{	
			// The rest position is captured once per enable, so all entries jitter around, and
			// return to, the same point.
			if(!bSaveOrigin)
			{
				originalPos = camTransform.localPosition;
				bSaveOrigin = true;
			}
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= Time.deltaTime;
		} 
		else 
		{
			if (CurShakeIndex < (listShakeData.Length - 1))
			{
				CurShakeIndex++;
			}
			else
			{
				enabled = false;
			}
			
			camTransform.localPosition = originalPos;
			SetData(listShakeData[CurShakeIndex]);
			ProcessTime = 0;
		}
	}
	
		   

}
