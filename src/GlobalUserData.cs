/*
 * Keeps one lazily created instance of game state and reads a build number from a bundled binary
 * resource; strVersion stays null until InitData runs.
 */
using UnityEngine;

using System.IO;

public class GlobalUserData
{
    static private GlobalUserData m_Instance = null;

    public long aiCode = -1;

    public int nBuildNum;
    public string strVersion;


    public const int nMaxHeroNum = 3;
    public long nDoingStage = 3111;
    public bool dAI = false;
    public long nDoCompleteStage = 0;
    public bool bSpecial = false;
    
    
    

    static public GlobalUserData Get()
    {
        if (m_Instance == null)
            m_Instance = new GlobalUserData();
        return m_Instance;
    }

    public void InitData()
    {
        InitVersion();
    }


    private void InitVersion()
    {
        nBuildNum = 0;
        TextAsset buildInfoBytes = Resources.Load("BuildInfo") as TextAsset;
        if (buildInfoBytes == null)
        {
            // No BuildInfo TextAsset was found, so the version text becomes "0".
            strVersion = nBuildNum.ToString();
            return;
        }

        MemoryStream stream = new MemoryStream(buildInfoBytes.bytes);
        if (stream == null)
        {
            strVersion = nBuildNum.ToString();
            return;
        }

        BinaryReader br = new BinaryReader(stream);
        // Reads the first four bytes as a little-endian Int32; an asset shorter than four bytes
        // makes ReadInt32 throw, leaving strVersion unset.
        nBuildNum = br.ReadInt32();
        br.Close();
        stream.Close();

        strVersion = nBuildNum.ToString();
    }
}
