using UnityEngine;


#if UNITY_EDITOR
using UnityEditor;
#else
#endif

public enum AssetType
{
	GameObject,
	Texture,
	Audio,
}
