/*
 * Adds a prefab's baked lightmap to the scene's lightmap table and points the prefab's renderers
 * at it. ApplyLightMap loads one texture through LoadInstantiate and appends slots after the
 * existing scene lightmaps. ApplyRendererInfo then shifts each serialized renderer index past
 * those slots, and the enlarged array is assigned to LightmapSettings. LoadInstantiate picks an
 * asset bundle or Resources by ResourceManager's m_UseAssetBundle flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;


public class PrefabLightMapInfo : MonoBehaviour
{
   
    /// <summary>
    /// One renderer's baked lightmap slot and atlas scale-offset, serialized so they are stored on
    /// the prefab.
    /// </summary>
    [Serializable]
    struct RendererInfo
    {
        public Renderer _renderer;
        public int _lightmapIndex;
        public Vector4 _lightmapOffsetScale;
    }

   

    [SerializeField]
    private  List<RendererInfo> m_RenderInfo;
    [SerializeField]
    private List<Texture2D> m_Lightmaps;

    private void Start()
    {
    }

    public Texture2D LoadInstantiate(string RscPath, string prefabName)
    {
        if (ResourceManager.Get().m_UseAssetBundle)
        {
            Texture2D retObj = AssetBundleManager.LoadGameObjectSyncTex(RscPath, prefabName);
            return retObj;
        }
        else
        {
            print(prefabName);
            // The path is the folder prefix joined directly to the name, so the prefix must end
            // with a slash: "Map/LightMap/" plus "a" gives "Map/LightMap/a".
            string path = RscPath + prefabName;

            UnityEngine.Object obj = (Resources.Load(path) as Texture2D);

            return obj as Texture2D;
        }
    }

    public void LoadInstantiate(string RscPath, string prefabName, UnityEngine.Events.UnityAction<Texture2D> callback)
    {
        if (ResourceManager.Get().m_UseAssetBundle)
        {

            AssetBundleManager.LoadAssetAsync<Texture2D>(RscPath, prefabName, (Texture2D obj) =>
            {
                callback(obj);
            });
        }
        else
        {
            print(prefabName);
            string path = RscPath + prefabName;

            UnityEngine.Texture2D texture = (Resources.Load(path) as Texture2D);
            // On the Resources path the callback runs synchronously, before this method returns.
            callback(texture);
        }
    }


    public  void ApplyLightMap(string lightmapname)
    {
        // With no renderer entries there is nothing to remap, and the scene lightmap table is left
        // untouched.
        if (m_RenderInfo == null || m_RenderInfo.Count == 0)
            return;

        // Get Prev Lightmap
        LightmapData[] prevLightmaps = LightmapSettings.lightmaps;

        // Creat new lightmap
        LightmapData[] newLightmaps = new LightmapData[prevLightmaps.Length + m_Lightmaps.Count];        

        // Copy to new
        prevLightmaps.CopyTo(newLightmaps, 0);


        Texture2D lightmap = null;
        // A failed load returns before any renderer or LightmapSettings change, so a missing
        // texture leaves the scene as it was.
        lightmap = LoadInstantiate(GameString.pveLightMap, lightmapname);
        if (lightmap == null)
        {
            Debug.LogError(" LIGHT MAP ERROR ");
            return;
        }

        // set new lighting colors
        for (int i = 0; i < m_Lightmaps.Count; i++)
        {
            newLightmaps[i + prevLightmaps.Length] = new LightmapData();
            newLightmaps[i + prevLightmaps.Length].lightmapColor = lightmap;
        }
       
        // Apply new renderer info
        ApplyRendererInfo(m_RenderInfo, prevLightmaps.Length);

        // Apply new lightmap
        LightmapSettings.lightmaps = newLightmaps;
    }

    public void ApplyLightMapByte(string mapname)
    {
        if (m_RenderInfo == null || m_RenderInfo.Count == 0)
            return;

        // Get Prev Lightmap
        LightmapData[] prevLightmaps = LightmapSettings.lightmaps;

        // Creat new lightmap
        LightmapData[] newLightmaps = new LightmapData[prevLightmaps.Length + m_Lightmaps.Count];        

        // Copy to new
        prevLightmaps.CopyTo(newLightmaps, 0);


        Texture2D lightmap = null;
        if (lightmap == null)
        {
            return;
        }

        // set new lighting colors
        for (int i = 0; i < m_Lightmaps.Count; i++)
        {
            newLightmaps[i + prevLightmaps.Length] = new LightmapData();
            newLightmaps[i + prevLightmaps.Length].lightmapColor = lightmap;
        }
       
        // Apply new renderer info
        ApplyRendererInfo(m_RenderInfo, prevLightmaps.Length);

        // Apply new lightmap
        LightmapSettings.lightmaps = newLightmaps;
    }


    private void ApplyRendererInfo(List<RendererInfo> infos, int lightmapOffsetIndex)
    {
        for (int i = 0; i < infos.Count; i++)
        {
            var info = infos[i];
            // The new slots sit after the existing ones, so stored indices shift by that count:
            // with 3 scene lightmaps, a stored index 0 becomes 3. info is a struct copy, but
            // _renderer is a reference, so the change reaches the actual renderer.
            info._renderer.lightmapIndex = info._lightmapIndex + lightmapOffsetIndex;
            info._renderer.lightmapScaleOffset = info._lightmapOffsetScale;
        }
    }


    

}
