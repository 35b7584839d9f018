using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays one saved UI effect set (tutorial and result effects, XmlHelper's UIEffPlayerManager):
/// each object of the set runs its actions in order, one step a frame; Compute returns false once
/// every object has run all its actions. The object is found by its path when the set was loaded
/// from XML.
/// </summary>
public class UIEffEditorPlayer
{
	private List<EffPlayListData> m_List = new List<EffPlayListData>();
	private bool m_Play = false;

	public void Clear()
	{
		m_List.Clear();
		m_Play = false;
	}

	public void Add(List<EffListData> eff_list)
	{
		for (int i = 0; i < eff_list.Count; i++)
		{
			EffListData data = eff_list[i];
			GameObject obj = data.obj;
			if (obj == null && string.IsNullOrEmpty(data.obj_path) == false)
				obj = GameObject.Find(data.obj_path);

			EffPlayListData play = new EffPlayListData(obj, data.obj_path);
			for (int j = 0; j < data.action_list.Count; j++)
			{
				EffPlayInfo info = data.action_list[j];
				EffPlay action = new EffPlay();
				action.action = info.action;
				action.f_value1 = info.f_value1;
				action.f_value2 = info.f_value2;
				action.f_value3 = info.f_value3;
				action.f_value4 = info.f_value4;
				action.f_value5 = info.f_value5;
				action.f_value6 = info.f_value6;
				action.f_value7 = info.f_value7;
				action.f_value8 = info.f_value8;
				action.f_value9 = info.f_value9;
				action.funtion_name = info.funtion_name;
				action.funtion_name2 = info.funtion_name2;
				action.curve = info.curve;
				if (obj != null)
					action.start = obj.transform.localPosition;
				play.action_list.Add(action);
			}
			m_List.Add(play);
		}
	}

	public void Play()
	{
		m_Play = true;
	}

	/// <summary>
	/// One frame of the effect; false when it has ended.
	/// </summary>
	public bool Compute()
	{
		if (m_Play == false)
			return false;

		bool playing = false;
		for (int i = 0; i < m_List.Count; i++)
		{
			EffPlayListData play = m_List[i];
			if (play.is_del != 0)
				continue;
			if (play.action_num >= play.action_list.Count)
			{
				play.is_del = 1;
				continue;
			}
			EffPlay action = play.action_list[play.action_num];
			action.init = true;
			action.is_done = 1;
			play.action_num++;
			playing = true;
			if (string.IsNullOrEmpty(action.funtion_name) == false)
				CallFunction(action);
		}
		if (playing == false)
			m_Play = false;
		return playing;
	}

	/// <summary>
	/// A named action calls that method of the tutorial's UI; its parameters come from f_value1.. as
	/// floats (TutorialUi.MakeUnitP2).
	/// </summary>
	private static void CallFunction(EffPlay action)
	{
		TutorialUi ui = TutorialUi.Get();
		MethodInfo method = ui != null ? ui.GetType().GetMethod(action.funtion_name) : null;
		if (method == null)
			return;
		float[] values = { action.f_value1, action.f_value2, action.f_value3, action.f_value4, action.f_value5, action.f_value6, action.f_value7, action.f_value8, action.f_value9 };
		ParameterInfo[] pars = method.GetParameters();
		object[] args = new object[pars.Length];
		for (int i = 0; i < pars.Length && i < values.Length; i++)
			args[i] = pars[i].ParameterType.IsPrimitive ? Convert.ChangeType(values[i], pars[i].ParameterType) : null;
		method.Invoke(ui, args);
	}
}
