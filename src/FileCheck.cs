using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Logs an MD5 hash for each table file at Start, so FileManager.Get() must already return an
/// instance by then.
/// </summary>
public class FileCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Test();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// These names go straight to FileManager.GetTablePath, so they must match the table names
    /// exactly, including case.
    /// </summary>
    public List<string> DownloadTableList()
    {

        // A new list is built on every call, so callers may change the result freely.
        List<string> fileList = new List<string>();
        fileList.Clear();

        
        fileList.Add("skillInfo");
        fileList.Add("equipInfo");
        fileList.Add("equipExpInfo");
        fileList.Add("heroInfo");
        fileList.Add("unitInfo");
        fileList.Add("structureInfo");
        fileList.Add("skillActiveInfo");
        fileList.Add("skillContInfo");
        fileList.Add("skillPassiveInfo");
        fileList.Add("skillConditionInfo");
        fileList.Add("skillFeatureInfo");
        fileList.Add("runeTableInfo");
        fileList.Add("commonInfo");
        fileList.Add("playerExpInfo");
        fileList.Add("modelInfo");
        fileList.Add("defInfo");
        fileList.Add("mapRscInfo");
        fileList.Add("objectRscInfo");
        fileList.Add("effectRscInfo");
        fileList.Add("makingInfo");
        fileList.Add("equipCommonInfo");
        fileList.Add("dailyMissionInfo");
        fileList.Add("seasonMissionInfo");
        fileList.Add("achievementMissionInfo");
        fileList.Add("soundRscInfo");
        fileList.Add("UISoundRscInfo");
        fileList.Add("attackRangeInfo");
        fileList.Add("attackSpeedInfo");
        fileList.Add("moveSpeedInfo");
        fileList.Add("cShopInfo");
        fileList.Add("hShopInfo");
        fileList.Add("dShopInfo");
        fileList.Add("shopConditionInfo");
        fileList.Add("normalListInfo");
        fileList.Add("heroListInfo");
        fileList.Add("sShopInfo");
        fileList.Add("tipInfo");
        fileList.Add("tipTypeInfo");
        fileList.Add("helpInfo");
        fileList.Add("helpCategoryInfo");
        fileList.Add("uiInfo");
        fileList.Add("gachaInfo");
        fileList.Add("profileInfo");
        fileList.Add("countryInfo");
        fileList.Add("pvpInfo");
        fileList.Add("aiInfo");
        fileList.Add("aiDeckInfo");
        fileList.Add("actInfo");
        fileList.Add("chapterInfo");
        fileList.Add("stageInfo");
        fileList.Add("stepInfo");
        fileList.Add("monsterPresetInfo");
        fileList.Add("monsterInfo");
        fileList.Add("dropInfo");
        fileList.Add("mapInfo");
        fileList.Add("eventInfo");
        fileList.Add("scriptInfo");
        fileList.Add("mailTemplateInfo");
        fileList.Add("attendanceInfo");
        fileList.Add("attendanceRewardInfo");
        fileList.Add("volumeInfo");
        fileList.Add("categoryConditioninfo");
        fileList.Add("sShopInfo");
        fileList.Add("cinemaInfo");
        fileList.Add("rewardInfo");
        fileList.Add("uiUnitInfo");
        fileList.Add("errorInfo");

        return fileList;
    }
    /// <summary>
    /// Returns the digest as 32 lowercase hex characters with the dashes removed; for example,
    /// bytes 0A-FF become "0aff". Throws if the file does not exist.
    /// </summary>
    public string GetMD5Hash(string path)
    {
        MD5 m_md5 = MD5.Create();
        FileStream m_fileStream = File.OpenRead(path);

        return System.BitConverter.ToString(m_md5.ComputeHash(m_fileStream)).Replace("-", string.Empty).ToLower();
    }



    public void Test()
    {
        List<string> fileList = DownloadTableList();
        
        string path = string.Empty;
        for (int i=0; i< fileList.Count; i++)
        {
            path = FileManager.Get().GetTablePath(fileList[i]);
            // Every line carries the same label, so only the order of the list ties each hash to
            // its table.
            Debug.Log(":fileList[index]"+GetMD5Hash(path));
        }
    }

}
