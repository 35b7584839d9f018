/*
 * Holds named UI effect definitions shaped for XmlSerializer and plays them. UIEffAllSaveData is a
 * lazily made singleton holding the loaded list, and each entry pairs a name with effect objects
 * that carry lists of timed actions. UIEffPlayerManager.play finds an entry by name, feeds its
 * effect list to a new UIEffEditorPlayer and keeps that player until its Compute returns false.
 * Button hooks tie an object name and function name to an effect name, which is played the first
 * time the hook is checked.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class UIEffAllSaveData
{
    public List<UIEffSaveList> _Save_list = new List<UIEffSaveList>();

    /// <summary>
    /// Created on the first Get call and kept for the process lifetime.
    /// </summary>
    static UIEffAllSaveData		instance = null;

    public static UIEffAllSaveData Get()
    {
        if (instance == null)
        {
            instance = new UIEffAllSaveData();
        }

        return instance;
    }

    public void Copy(List<UIEffSaveList> _list)
    {
        // Only references are copied, and the list is cleared first, so passing _Save_list itself
        // leaves it empty.
        _Save_list.Clear();

        for (int i = 0; i < _list.Count; i++)
        {
            _Save_list.Add(_list[i]);
        }
    }
};

public class UIEffSaveList
{
    public string name;
    public List<EffListData> eff_list = new List<EffListData>();

    public UIEffSaveList()
    {
        name = string.Empty;
    }
};

public class EffPlayInfo
{
    public int		action;
    public float	f_value1;
    public float	f_value2;
    public float	f_value3;
    public float	f_value4;
    public float	f_value5;
    public float	f_value6;
    public float	f_value7;
    public float	f_value8;
    public float	f_value9;

    public string	funtion_name;
    public string	funtion_name2;

    public AnimationCurve	curve;

    public EffPlayInfo()
    {
        action = 0;
        f_value1 = 0.0f;
        f_value2 = 0.0f;
        f_value3 = 0.0f;
        f_value4 = 0.0f;
        f_value5 = 0.0f;
        f_value6 = 0.0f;
        f_value7 = 0.0f;
        f_value8 = 0.0f;
        f_value9 = 0.0f;

        funtion_name = string.Empty;
        funtion_name2 = string.Empty;

        curve = new AnimationCurve();
    }

    public EffPlayInfo Clone()
    {
        // A shallow copy: the new object shares the same AnimationCurve instance, so editing keys
        // on either changes both.
        return new EffPlayInfo
        {
            action = this.action,
            f_value1 = this.f_value1,
            f_value2 = this.f_value2,
            f_value3 = this.f_value3,
            f_value4 = this.f_value4,
            f_value5 = this.f_value5,
            f_value6 = this.f_value6,
            f_value7 = this.f_value7,
            f_value8 = this.f_value8,
            f_value9 = this.f_value9,
            funtion_name = this.funtion_name,
            funtion_name2 = this.funtion_name2,
            curve = this.curve
        };
    }
};

public class EffListData
{
    /// <summary>
    /// Excluded from XML, so after loading obj is null and only obj_path survives.
    /// </summary>
    [XmlIgnore]
    public GameObject		obj = null;

    public List<EffPlayInfo>	action_list = new List<EffPlayInfo>();

    public string	obj_path = string.Empty;
    public string	name = string.Empty;

    public EffListData()
    {
        obj = null;

        obj_path = string.Empty;

        // The constructor runs after the field initializers, so this fixed default text replaces
        // the empty name. XmlSerializer calls this constructor, so an element missing from the XML
        // keeps the default.
        name = "이펙트 없음";
    }

    /// <summary>
    /// Actions are cloned one by one, but obj is shared between copies and each action still shares
    /// its curve.
    /// </summary>
    public EffListData Clone()
    {
        EffListData		temp_clone = new EffListData();

        for (int i = 0; i < this.action_list.Count; i++)
        {
            temp_clone.action_list.Add(this.action_list[i].Clone());
        }

        temp_clone.obj = this.obj;
        temp_clone.obj_path = this.obj_path;
        temp_clone.name = this.name;

        return temp_clone;
    }
};

public class EffPlay : EffPlayInfo
{
    /// <summary>
    /// Adds destination values, start and end vectors and progress flags to the base action fields;
    /// all start at zero or false.
    /// </summary>
    public float	f_dest_value1;
    public float	f_dest_value2;
    public float	f_dest_value3;
    public float	f_dest_value4;
    public float	f_dest_value5;
    public float	f_dest_value6;
    public float	f_dest_value7;
    public float	f_dest_value8;
    public float	f_dest_value9;

    public Vector3	start;
    public Vector3	end;

    public int		is_done;
    public bool		init;

    public EffPlay()
    {
        f_dest_value1 = 0.0f;
        f_dest_value2 = 0.0f;
        f_dest_value3 = 0.0f;
        f_dest_value4 = 0.0f;
        f_dest_value5 = 0.0f;
        f_dest_value6 = 0.0f;
        f_dest_value7 = 0.0f;
        f_dest_value8 = 0.0f;
        f_dest_value9 = 0.0f;

        start = Vector3.zero;
        end = Vector3.zero;

        is_done = 0;

        init = false;
    }
};

public class EffPlayListData
{
    public List<EffPlay>	action_list = new List<EffPlay>();

    public int		action_num = 0;
    public GameObject	obj = null;
    public string	obj_path = null;
    public int		is_del = 0;

    public EffPlayListData(GameObject link_obj, string link_path)
    {
        action_num = 0;
        obj = link_obj;
        obj_path = link_path;
        is_del = 0;
    }
};

public class UIEffPlayerManager
{
    List<UIEffEditorPlayer>     player = new List<UIEffEditorPlayer>();
    List<ButtonHookData>		hookList = new List<ButtonHookData>();

    static UIEffPlayerManager	instance = null;

    public UIEffPlayerManager()
    {
    }

    public static UIEffPlayerManager Get()
    {
        if (instance == null)
        {
            instance = new UIEffPlayerManager();
        }

        return instance;
    }

    public void Init()
    {
        hookList.Clear();

        Clear();
    }

    /// <summary>
    /// 다회차 숙제 끝나고 또 실행하기 위함
    /// </summary>
    public void Clear()
    {
        hookList.Clear();
        player.Clear();
    }

    public void Compute()
    {
        // Every player is ticked on each pass, and the player at the last index whose Compute
        // returned false is removed.
        int		count = player.Count;

        int		temp_del_index = -1;

        for (int i = 0; i < count; i++)
        {
            if (player[i].Compute() == false)
            {
                temp_del_index = i;
            }
        }

        if (temp_del_index != -1)
        {
            player.RemoveAt(temp_del_index);
        }
    }

    public void play(string eff_name)
    {
        int		temp_value = -1;

        UIEffEditorPlayer temp_player = new UIEffEditorPlayer();

        // Exact, case-sensitive match on name, taking the first hit; an unknown name returns
        // without adding a player.
        for (int i = 0; i < UIEffAllSaveData.Get()._Save_list.Count; i++)
        {
            if (UIEffAllSaveData.Get()._Save_list[i].name.Equals(eff_name))
            {
                temp_value = i;
                break;
            }
        }

        if (temp_value < 0)
        {
            return;
        }

        temp_player.Clear();
        temp_player.Add(UIEffAllSaveData.Get()._Save_list[temp_value].eff_list);
        temp_player.Play();

        player.Add(temp_player);
    }

    /// <summary>
    /// isClick goes from 0 to 1 on the first successful check, so each hook fires its effect at
    /// most once until it is removed.
    /// </summary>
    public class ButtonHookData
    {
        public int			isClick = 0;
        public int			isDel = 0;
        public string		objName = string.Empty;
        public string		funName = string.Empty;
        public string		eventName = string.Empty;
    }

    /// <summary>
    /// Only the first hook matching objName and funName is considered. It returns true on every
    /// later call too, so the caller can tell that the button is hooked even after the effect has
    /// played.
    /// </summary>
    public bool CheckButtonHooking(string objName, string funName)
    {
        for (int i = 0; i < hookList.Count; i++)
        {
            if (hookList[i].objName == objName && hookList[i].funName == funName)
            {
                if (hookList[i].isClick == 0)
                {
                    // The event name is trimmed here, while RemoveButtonHook compares it
                    // untrimmed.
                    UIEffPlayerManager.Get().play(hookList[i].eventName.Trim());
                    hookList[i].isClick = 1;
                }

                return true;
            }
        }

        return false;
    }

    public void RemoveButtonHook(string objName, string funName, string eventName)
    {
        // Matches are gathered first and removed afterwards, so the list is not changed while
        // being iterated. RemoveAll then drops every gathered entry, duplicates included.
        List<ButtonHookData> temp_data = new List<ButtonHookData>();

        for (int i = 0; i < hookList.Count; i++)
        {
            if (hookList[i].objName == objName && hookList[i].funName == funName && hookList[i].eventName == eventName)
            {
                temp_data.Add(hookList[i]);
            }
        }

        hookList.RemoveAll(temp_data.Contains);
    }

    public void SetButtonHook(string objName, string funName, string eventName)
    {
        // Appends without checking for an existing hook, and CheckButtonHooking only ever reaches
        // the first of any duplicates.
        ButtonHookData temp_data = new ButtonHookData();

        temp_data.isClick = 0;
        temp_data.objName = objName;
        temp_data.funName = funName;
        temp_data.eventName = eventName;

        hookList.Add(temp_data);
    }
};
