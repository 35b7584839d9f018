/*
 * Scrolls texture offsets on the particle renderer's material every frame, one AnimationData entry
 * per texture, wrapping each axis back to its minimum once it passes its maximum.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemMaterialScroll : MonoBehaviour
{
	[System.Serializable]
	public struct OffsetAnimationData
	{
		public bool UseMainTexture;
		public string TextureName;
		public float HorizSpeed;
		public float VertSpeed;
		public float HorizUVMin;
		public float HorizUVMax;
		public float VertUVMin;
		public float VertUVMax;
	}

	[Tooltip("UseMainTexture 체크시 메인텍스처 이용. 텍스처 이름은 사용되지 않음.\n Horiz => 가로,  Vert => 세로")]
	public OffsetAnimationData[] AnimationData;


	ParticleSystemRenderer PSRenderer;
	
	// Use this for initialization
	void Awake()
	{
		PSRenderer = GetComponent(typeof(ParticleSystemRenderer)) as ParticleSystemRenderer;
	}

	void Start()
	{
		for(int i = 0; i < AnimationData.Length; ++i)
		{
			if(AnimationData[i].UseMainTexture)
			{
				// Main-texture entries get the _MainTex name so the entry names the property it
				// animates.
				AnimationData[i].TextureName = "_MainTex";
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		for(int i = 0; i < AnimationData.Length; ++i)
		{
            Vector2 vecOffset = Vector2.zero;
			if(AnimationData[i].UseMainTexture)
			{
				vecOffset = PSRenderer.material.mainTextureOffset;
			}
			else
			{
				vecOffset = PSRenderer.material.GetTextureOffset(AnimationData[i].TextureName);
			}
			float horiz = vecOffset.x;
			float vert = vecOffset.y;

			// Each axis wraps only after the stored offset exceeds its maximum, so it can
			// overshoot for one frame: with max 1, min 0 and speed 0.5, 0.99 becomes about 1.007
			// at 30 frames per second, then 0 on the next frame.
			Vector2 moveOffset = new Vector2(horiz > AnimationData[i].HorizUVMax ? AnimationData[i].HorizUVMin : horiz + Time.deltaTime*AnimationData[i].HorizSpeed, 
											 vert > AnimationData[i].VertUVMax ? AnimationData[i].VertUVMin : vert + Time.deltaTime*AnimationData[i].VertSpeed);
			if(AnimationData[i].UseMainTexture)
			{
				PSRenderer.material.mainTextureOffset = moveOffset;	
			}
			else
			{
				PSRenderer.material.SetTextureOffset(AnimationData[i].TextureName, moveOffset);	
			}

		}
	}
}
