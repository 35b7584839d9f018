/*
 * Shows one server name in a reusable list. When tapped, it records that server's list index as
 * the selected server in DataManager, requests meta info for the client version and hides the
 * server-select panel.
 */
using UnityEngine;

public class UIListItem_Server : UIReuseScrollViewCell
{
	public UILabel m_Label_ServerName;

	private UIListItem_ServerCellData item = null;

	// 데이터를 변경하도록 한다.
	// [인자] CellData : UpdateCell()에서 인자로 넘어오는 데이터
	public override void UpdateData( IReuseCellData CellData )
	{
		// 타입이 맞는지 검사
		item = CellData as UIListItem_ServerCellData;

		// The cast result is kept in item, so OnButton_Server depends on matching cell data having
		// arrived first.
		if ( null == item )
			return;

		m_Label_ServerName.text = item.m_ServerInfo.name;
	}	

	public void OnButton_Server()
	{		
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, true);
		bool isChange = false;
		// A value of -1 means no server has been chosen yet. The index is stored on the first
		// choice or when it differs from the current one, and the meta-info request is sent either
		// way, even when the same server is tapped again.
		if (DataManager.Instance.m_Select_Server.Equals(-1))
		{
			DataManager.Instance.m_Select_Server = item.m_Index;
			isChange = false;
		}
		else
		{
			if(DataManager.Instance.m_Select_Server != item.m_Index)
			{
				DataManager.Instance.m_Select_Server = item.m_Index;			
				isChange = true;
			}
		}

		string appVersion = OptionManager.ClientVersion;
		WebPacketManager.Instance.Send_Packet_MetaInfo ("android", appVersion);

		UI.SetVisiblePanel<UIPanel_SelectServer>(false, null);
	}
}

/// <summary>
/// ReuseScrollView에서 Cell에 넘겨주는 데이터 UIListItem_GameServerCellData 구현부
/// </summary>
public class UIListItem_ServerCellData : IReuseCellData
{
	public int m_Index = -1;
	public Server_Info m_ServerInfo = null;

	public UIListItem_ServerCellData( int index, Server_Info data )
	{
		this.m_Index = index;
		this.m_ServerInfo = data;
	}

	public int Index
	{
		get
		{
			return this.m_Index;
		}

		set
		{
			this.m_Index = value;
		}
	}
}
