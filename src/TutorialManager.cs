/*
 * Drives the scripted tutorial from a scene singleton. Awake loads effect data from XML, and
 * Update steps the effect player every frame. LoadTuto starts a step named "tuto" followed by a
 * number, records that number, derives the next name as the number plus one, shows or hides the
 * skip button, and sends analytics events at certain steps. CheckTutorial chooses where a scene
 * starts, DialogFinish chooses the step after a dialog, and AutoPlayTutorial plays the derived
 * next step. SetTutorialStart pushes a coarse stage into the data manager's user, deck, hero and
 * unit data.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;






public class TutorialManager : MonoBehaviour
{
	[HideInInspector]
	public string MyHero = "0,0,0";
	[HideInInspector]
	public string MyUnit = "";
	[HideInInspector]
	public string UserName = "NONE";
	
	[HideInInspector]
	public string EnemyHero = "0,0,0";	
	[HideInInspector]
	public string EnemyUnit = "";	
	[HideInInspector]
	public string EnemyName = "NONE";	
	
	[HideInInspector]
	public string MyTowerCode = "0";
	[HideInInspector]
	public string EnemyTowerCode = "0";
	
	/// <summary>
	/// Set in Awake, so Get returns null until a TutorialManager has awoken.
	/// </summary>
	static TutorialManager instance = null;

	private bool isPlayTuto = false;

	string lastTutoName = "";
	string nextTutoName = "";
	int nowTutoIndex = 0;
	public bool okpop = false;
	
	bool skipButtonOff = false;
	
	public bool skipTuto = false;
	public bool skipTutoDirect = false;
	public static TutorialManager Get ()
	{
		return instance;
	}

	public bool isPlay ()
	{
		return isPlayTuto;
	}
	
	public void EndTuto(){
		 isPlayTuto = false;
		if(GpgButton.Get()!=null)
			GpgButton.Get().ButtonSetActive(true);
		if(UIEffPlayerManager.Get()!=null)
			UIEffPlayerManager.Get().Clear();
		if(TutorialUi.Get()!=null)
			TutorialUi.Get().m_skip.SetActive(false);
	}
	
	public void init()
	{
		isPlayTuto = false;
		lastTutoName = "";
		nextTutoName = "";
		nowTutoIndex = 0;
	}

	void Awake ()
	{
		instance = this;

		UIEffPlayerManager.Get ().Clear ();
		
		UIEffAllSaveData _UIEffSave = new UIEffAllSaveData ();
	    ResourcesReadXml<UIEffAllSaveData> (ref _UIEffSave);

		UIEffAllSaveData.Get().Copy (_UIEffSave._Save_list);
	}
	

	/// <summary>
	/// Leaves data unchanged if the resource is missing. The target type comes from data.GetType(),
	/// so data must already be an instance.
	/// </summary>
	public void ResourcesReadXml<T> (ref T data)
	{
		TextAsset myData = (TextAsset)Resources.Load ("Data/tutorialData");// 텍스트 불러오기

		if (myData == null)
			return;

        StringReader stream = new StringReader(myData.ToString());// 스트림 리더로 불러옴
        if (stream == null) return;
        XmlSerializer serializer = new XmlSerializer(data.GetType());// 시리얼라이저
        data = (T)serializer.Deserialize(stream); // data 값을 받아옴.
        stream.Close();
        
		
	}

	void Update ()
	{
		UIEffPlayerManager.Get ().Compute ();
	}

	public void LoadTuto (string name)
	{
		UIEffPlayerManager.Get ().play (name);
		lastTutoName = name;
		isPlayTuto = true;
		
		if(GpgButton.Get()!=null)
			GpgButton.Get().ButtonSetActive(false);
			
		if (name.Contains ("tuto"))
		{
			int index = 0;
			
			// For example, "tuto12" gives index 12 and next name "tuto13". A name whose remainder
			// is not a number leaves both unchanged.
			if (int.TryParse (name.Replace ("tuto", ""), out index))
			{
				nowTutoIndex = index;
				nextTutoName = "tuto" + (nowTutoIndex + 1);
			}
		}

		if (name.Equals ("tuto8"))		// 기본인터페이스 완료
		{
			if(AdJustManager.Get()!=null)
				AdJustManager.Get().SetEvent("YOUR_ADJUST_EVENT_TOKEN_1",0);
		}
		else if (name.Equals ("tuto19"))	// 디펜스1 완료
		{
			if(AdJustManager.Get()!=null)
				AdJustManager.Get().SetEvent("YOUR_ADJUST_EVENT_TOKEN_2",0);

		}
		else if (name.Equals ("tuto38") || name.Equals ("tuto39"))	// 디펜스3 완료
		{
			if(AdJustManager.Get()!=null)
				AdJustManager.Get().SetEvent("YOUR_ADJUST_EVENT_TOKEN_3",0);
		}

		// The skip button is shown on every load unless skipButtonOff is set. Steps 38 and 39 hide
		// it and set that flag, and it stays set until CheckTutorial resets it.
		if(TutorialUi.Get()!= null && skipButtonOff == false){
			TutorialUi.Get().m_skip.SetActive(true);
			
		
		}
		if(name.Equals ("tuto38") || name.Equals ("tuto39")){
			if(TutorialUi.Get()!= null){
				TutorialUi.Get().m_skip.SetActive(false);
				skipButtonOff = true;
				
			}
		}
		okpop = true;
	}

	/// <summary>
	/// Does the same index bookkeeping as LoadTuto without playing anything or changing the UI.
	/// </summary>
	public void SetNext (string name)
	{
		lastTutoName = name;
		isPlayTuto = true;
		
		if (name.Contains ("tuto"))
		{
			int index = 0;
			
			if (int.TryParse (name.Replace ("tuto", ""), out index))
			{
				nowTutoIndex = index;
				nextTutoName = "tuto" + (nowTutoIndex + 1);
			}
		}
	}

	public string GetNextTutoName ()
	{
		string name = "";
		return name;
	}

	public int GetNowTutoIndex ()
	{
		return nowTutoIndex;
	}

	/// <summary>
	/// Unlike LoadTuto, this sets the next name to the given index itself, not the index plus one.
	/// </summary>
	public int SetNowTutoIndex (int index)
	{
		nextTutoName = "tuto" + index;
		return nowTutoIndex = index;
	}

	public string CheckTutorial (int num)
	{
		Debug.Log("[name]="+Application.loadedLevelName+"[index]="+num);
		
		string name = "tuto0";
		
		// Skipping jumps to the next checkpoint after the current index and sets the stage to
		// match. For example, index 12 loads tuto19 and calls SetTutorialStart(18), which gives
		// stage 0. An index above 99 keeps tuto0. The flag is cleared, so it applies only once.
		if(skipTuto){
			if(nowTutoIndex < 8){
				name = "tuto8";
				SetTutorialStart(8);
				skipButtonOff = false;
			}else if(nowTutoIndex < 18){
				name = "tuto19";
				SetTutorialStart(18);
				skipButtonOff = false;
			}else if(nowTutoIndex < 34){
				name = "tuto34";
				SetTutorialStart(34);
				skipButtonOff = false;
			}else if(nowTutoIndex < 36){
				name = "tuto38";
				SetTutorialStart(38);
			}else if(nowTutoIndex <= 99){
				name = "tuto39";
				SetTutorialStart(39);
			}
			skipTuto = false;
			LoadTuto (name);
			return name;
		}
		
		if(skipTutoDirect){
			skipTutoDirect = false;
			name = "tuto39";
			LoadTuto (name);
			return name;
		}
		
		
		// 100 returns "none" without loading. 7 and 18 load the step after the current index. 34
		// overrides the tuto35 that LoadTuto derived with tuto36. Any number not listed loads
		// tuto0.
		switch (num)
		{
			case 100:
				return "none";
			case 0:
				name = "tuto" + num;
				skipButtonOff = false;
				break;
			case 8:
			case 19:
				name = "tuto" + num;
				skipButtonOff = false;
				break;
			case 7:
			case 18:
				name = "tuto" + (nowTutoIndex + 1);
				skipButtonOff = false;
			    break;
			case 34:
				name = "tuto" + num;
			    LoadTuto (name);
				nextTutoName = "tuto36";
				skipButtonOff = false;
			    return name;
			case 37:
				name = "tuto" + (num+1);
				break;
			case 99:
				name = "tuto38";
				break;
		}
		LoadTuto (name);
		return name;
	}
	
	/// <summary>
	/// Does nothing unless a tutorial is in progress.
	/// </summary>
	public void AutoPlayTutorial(){
		if (isPlay ()){
			LoadTuto(nextTutoName);
		}
	}
	
	
	public void DialogFinish (long key)
	{
		
		string name = "tuto0";
		
		// Certain keys jump to fixed steps, for example 12 to tuto13 and 29 to tuto30. Other keys,
		// including the ones inside these ranges that are not listed, play the derived next step.
		if(key >= 12 && key <= 21){
			switch(key){
			case 12:		//12,14,16,17,21
					LoadTuto("tuto13");
				break;
			case 14:
					LoadTuto("tuto15");
				break;
			case 16:
					LoadTuto("tuto17");
				break;
			case 17:
					LoadTuto("tuto18");
				break;
			case 21:
					LoadTuto("tuto22");
				break;
			default:
				AutoPlayTutorial();
				break;
			}
		}else if(key >= 6 && key <= 8){
			switch(key){
			case 6:
				LoadTuto("tuto7");
				break;
			default:
				AutoPlayTutorial();
				break;
			}
		}else if(key == 2){
			AutoPlayTutorial();
		}else if(key == 29){
			LoadTuto("tuto30");
		}else if(key == 69){
			LoadTuto("tuto39");
		}else if(key == 1000){
			name = "tuto1";
			LoadTuto (name);
		}else{
			AutoPlayTutorial();
		}
	}
	
	/// <summary>
	/// Maps a step to a stage: 19 or less gives 0, and 20 to 99 gives 1. For example, 18 gives 0,
	/// 36 gives 1, and 120 is passed through as 120.
	/// </summary>
	public void SetTutorialStart (int step)
	{
		int curStep = step;
		
		if(step <= 19) curStep = 0;
		else if(step >= 34 && step <= 37) curStep = 1;
		else if(step <= 99) curStep = 1;
		
		DataManager.Instance.m_RecvUserData.SetTutorialData(curStep);
		DataManager.Instance.m_RecvDeckData.SetTutorialData(curStep);
		DataManager.Instance.m_RecvHeroData.SetTutorialData(curStep);
		DataManager.Instance.m_RecvUnitData.SetTutorialData(curStep);
		
	}
}
