/*
 * Offers a set of input forms that each send one grant request through WebPacketManager, covering
 * items, equipment, heroes, units, several resource amounts and mission events. OnEnable shows
 * only the chooser button group. Each OnButton_Open method hides the chooser and activates one
 * form group. The matching submit handler rejects empty inputs with a message box, parses the text
 * with Convert.ToInt32, sends the packet, blanks the fields it names and closes the panel.
 */
using UnityEngine;
using System;

public class UIPanel_AddItem : UI_Panel
{
	/// <summary>
	/// Form groups switched with SetActive. m_Group_Button holds the chooser that is visible when
	/// the panel opens.
	/// </summary>
	public GameObject m_Group_Equip;
	public GameObject m_Group_Item;
	public GameObject m_Group_Hero;
    public GameObject m_Group_Unit;
    public GameObject m_Group_Resource;
	public GameObject m_Group_Button;
	public GameObject m_Group_Exp;
    public GameObject m_Group_Elixir;
    public GameObject m_Group_Gold;
	public GameObject m_Group_Dia;
	public GameObject m_Group_Stamina;
	public GameObject m_Group_Honor;
	public GameObject m_Group_Token;
	public GameObject m_Group_AddEvent;

    /// <summary>
    /// Text inputs whose value strings the submit handlers parse as decimal ints.
    /// </summary>
    public UIInput m_Input_EquipCode;
    public UIInput m_Input_EquipTotalCount;
    public UIInput m_Input_ItemCode;
	public UIInput m_Input_ItemCount;
	public UIInput m_Input_ItemTotalCount;
	public UIInput m_Input_Hero;
    public UIInput m_Input_Unit;
    public UIInput m_Input_Exp;
    public UIInput m_Input_Elixir;
    public UIInput m_Input_Gold;
	public UIInput m_Input_Dia;
	public UIInput m_Input_Stamina;
	public UIInput m_Input_Honor;
	public UIInput m_Input_Token;
	public UIInput m_Input_AddEventType;
	public UIInput m_Input_AddEventCode;

	/// <summary>
	/// Registers the panel with UI and enables fading with the two given durations.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	/// <summary>
	/// Runs on every enable, so reopening the panel always returns to the chooser, with every form
	/// group hidden.
	/// </summary>
	void OnEnable()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Resource.SetActive(false);
		m_Group_Button.SetActive(true);
		m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
		m_Group_AddEvent.SetActive(false);
    }

	/// <summary>
	/// Shows the item form. The Token and AddEvent groups are not touched here, so they keep their
	/// current state; after a fresh OnEnable both are already hidden.
	/// </summary>
	public void OnButton_OpenCreateItem()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(true);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
    }

    /// <summary>
    /// Shows the equipment form. Token and AddEvent are left as they are, as in the item opener.
    /// </summary>
    public void OnButton_OpenCreateEquipItem()
    {
        m_Group_Equip.SetActive(true);
        m_Group_Item.SetActive(false);
        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
        m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
        m_Group_Dia.SetActive(false);
        m_Group_Stamina.SetActive(false);
        m_Group_Honor.SetActive(false);
    }

    /// <summary>
    /// Shows the hero form with the same hide list as the item opener.
    /// </summary>
    public void OnButton_OpenAddHero()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(true);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
    }

    /// <summary>
    /// Shows the unit form with the same hide list as the item opener.
    /// </summary>
    public void OnButton_OpenAddUnit()
    {
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(true);
        m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
        m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
        m_Group_Dia.SetActive(false);
        m_Group_Stamina.SetActive(false);
        m_Group_Honor.SetActive(false);
    }

	/// <summary>
	/// Shows the mission event form and hides every other group except Token, which keeps its
	/// state.
	/// </summary>
	public void OnButton_OpenAddEvent()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
		m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
		m_Group_Elixir.SetActive(false);
		m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_AddEvent.SetActive(true);
	}

	/// <summary>
	/// Checks code, then count, then total, and shows a message for the first empty one only.
	/// Nothing is sent unless all three are filled.
	/// </summary>
	public void OnButton_CreateItem()
	{
		if (m_Input_ItemCode.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		if (m_Input_ItemCount.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20043, true);
			return;
		}

		if (m_Input_ItemTotalCount.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20044, true);
			return;
		}

		// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException outside
		// int range. Either one leaves the method before any packet is built.
		int code = System.Convert.ToInt32(m_Input_ItemCode.value);
		int cnt = System.Convert.ToInt32(m_Input_ItemCount.value);
		int totalCount = System.Convert.ToInt32(m_Input_ItemTotalCount.value);

		System.Collections.Generic.List<int> arrCode = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> arrCnt = new System.Collections.Generic.List<int>();

		// Builds two parallel lists of totalCount entries each. For example, code 5001, cnt 3 and
		// total 2 give [5001, 5001] and [3, 3]. A total of zero or less leaves both lists empty,
		// and they are still sent.
		for(int i = 0; i < totalCount; i++)
		{
			arrCode.Add(code);
			arrCnt.Add(cnt);
		}

		WebPacketManager.Instance.Send_Packet_ItemAdds(arrCode, arrCnt);

		// Only the code and count fields are blanked here before the panel closes.
		m_Input_ItemCode.value = string.Empty;
		m_Input_ItemCount.value = string.Empty;
		OnButtonClose();
	}

    /// <summary>
    /// Like CreateItem but with no per-entry count, so a single code list is sent. For example,
    /// code 7 with total 3 sends [7, 7, 7].
    /// </summary>
    public void OnButton_CreateEquipItem()
    {
        if (m_Input_EquipCode.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        if (m_Input_EquipTotalCount.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20044, true);
            return;
        }

        int code = System.Convert.ToInt32(m_Input_EquipCode.value);
        int totalCount = System.Convert.ToInt32(m_Input_EquipTotalCount.value);

        System.Collections.Generic.List<int> arrCode = new System.Collections.Generic.List<int>();

        for (int i = 0; i < totalCount; i++)
        {
            arrCode.Add(code);
        }

        // Sends the list even when it is empty, which happens when the total is zero or negative.
        WebPacketManager.Instance.Send_Packet_EquipAdds(arrCode);

        m_Input_EquipCode.value = string.Empty;
        m_Input_EquipTotalCount.value = string.Empty;
		m_Input_ItemTotalCount.value = string.Empty;
        OnButtonClose();
    }

    /// <summary>
    /// Requires only non-empty text before sending a single hero code.
    /// </summary>
    public void OnButton_AddHero()
	{
        if (m_Input_Hero.value.Equals(string.Empty))
		{
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        // Parsed with ToInt32 and then widened to long, so text above int.MaxValue throws
        // OverflowException before the send.
        long code = Convert.ToInt32(m_Input_Hero.value);

		WebPacketManager.Instance.Send_Packet_Hero_Add(code);

        m_Input_Hero.value = string.Empty;
		OnButtonClose();
	}

    /// <summary>
    /// Same flow as OnButton_AddHero, sending a unit code instead.
    /// </summary>
    public void OnButton_AddUnit()
    {
        if (m_Input_Unit.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        // Same int parse and widening to long as the hero code, with the same overflow limit.
        long code = Convert.ToInt32(m_Input_Unit.value);

        WebPacketManager.Instance.Send_Packet_Unit_Add(code);

        m_Input_Unit.value = string.Empty;
        OnButtonClose();
    }

    /// <summary>
    /// Shows the resource group and hides every other form group listed here, including Token.
    /// AddEvent is left unchanged.
    /// </summary>
    public void OnButton_OpenResource()
    {
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(true);
        m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
        m_Group_Dia.SetActive(false);
        m_Group_Stamina.SetActive(false);
        m_Group_Honor.SetActive(false);
        m_Group_Token.SetActive(false);
    }

    /// <summary>
    /// Shows the exp form. This opener and the ones below use the same hide list as OpenResource
    /// and differ only in which group becomes active.
    /// </summary>
    public void OnButton_OpenExp()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(true);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
    }

    public void OnButton_OpenElixir()
    {
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
        m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(true);
        m_Group_Gold.SetActive(false);
        m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
    }

    public void OnButton_OpenGold()
    {
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
        m_Group_Hero.SetActive(false);
        m_Group_Unit.SetActive(false);
        m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
        m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(true);
        m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
    }

    public void OnButton_OpenDia()
	{
        m_Group_Equip.SetActive(false);
        m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
        m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
        m_Group_Elixir.SetActive(false);
        m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(true);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
    }

	public void OnButton_OpenStamina()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
		m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
		m_Group_Elixir.SetActive(false);
		m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(true);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(false);
	}

	public void OnButton_OpenHonor()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
		m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
		m_Group_Elixir.SetActive(false);
		m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(true);
		m_Group_Token.SetActive(false);
	}

	public void OnButton_OpenToken()
	{
		m_Group_Equip.SetActive(false);
		m_Group_Item.SetActive(false);
		m_Group_Hero.SetActive(false);
		m_Group_Unit.SetActive(false);
		m_Group_Button.SetActive(false);
		m_Group_Resource.SetActive(false);
		m_Group_Exp.SetActive(false);
		m_Group_Elixir.SetActive(false);
		m_Group_Gold.SetActive(false);
		m_Group_Dia.SetActive(false);
		m_Group_Stamina.SetActive(false);
		m_Group_Honor.SetActive(false);
		m_Group_Token.SetActive(true);
	}

	/// <summary>
	/// Only emptiness is checked, so zero or negative numbers such as "-5" are sent exactly as
	/// typed.
	/// </summary>
	public void OnButton_AddExp()
    {
        if (m_Input_Exp.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        int code = Convert.ToInt32(m_Input_Exp.value);

        WebPacketManager.Instance.Send_Packet_AddExp(code);

        m_Input_Exp.value = string.Empty;
        OnButtonClose();
    }

    /// <summary>
    /// Same pattern as the exp handler, sending the parsed amount with Send_Packet_AddElixir.
    /// </summary>
    public void OnButton_AddElixir()
    {
        if (m_Input_Elixir.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        int code = Convert.ToInt32(m_Input_Elixir.value);

        WebPacketManager.Instance.Send_Packet_AddElixir(code);

        m_Input_Elixir.value = string.Empty;
        OnButtonClose();
    }

    /// <summary>
    /// Same pattern, sending the parsed amount with Send_Packet_AddGold.
    /// </summary>
    public void OnButton_AddGold()
    {
        if (m_Input_Gold.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        int code = Convert.ToInt32(m_Input_Gold.value);

        WebPacketManager.Instance.Send_Packet_AddGold(code);

        m_Input_Gold.value = string.Empty;
        OnButtonClose();
    }

    /// <summary>
    /// Same pattern, sending the parsed amount with Send_Packet_AddDia.
    /// </summary>
    public void OnButton_AddDia()
	{
        if (m_Input_Dia.value.Equals(string.Empty))
        {
            UI.OpenMessageBox(10000, 20042, true);
            return;
        }

        int code = Convert.ToInt32(m_Input_Dia.value);

        WebPacketManager.Instance.Send_Packet_AddDia(code);

        m_Input_Dia.value = string.Empty;
        OnButtonClose();
    }

	/// <summary>
	/// Same pattern, sending the parsed amount with Send_Packet_AddStamina.
	/// </summary>
	public void OnButton_AddStamina()
	{
		if (m_Input_Stamina.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		int code = Convert.ToInt32(m_Input_Stamina.value);

		WebPacketManager.Instance.Send_Packet_AddStamina(code);

		m_Input_Stamina.value = string.Empty;
		OnButtonClose();
	}

	/// <summary>
	/// Same pattern, sending the parsed amount with Send_Packet_AddHonor.
	/// </summary>
	public void OnButton_AddHonor()
	{
		if (m_Input_Honor.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		int code = Convert.ToInt32(m_Input_Honor.value);

		WebPacketManager.Instance.Send_Packet_AddHonor(code);

		m_Input_Honor.value = string.Empty;
		OnButtonClose();
	}

	/// <summary>
	/// Same pattern, sending the parsed amount with Send_Packet_AddToken.
	/// </summary>
	public void OnButton_AddToken()
	{
		if (m_Input_Token.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		int code = Convert.ToInt32(m_Input_Token.value);

		WebPacketManager.Instance.Send_Packet_AddToken(code);

		m_Input_Token.value = string.Empty;
		OnButtonClose();
	}

	/// <summary>
	/// The type field is checked first, then the code field, and both empty cases show the same
	/// message id. Both values are needed because the packet takes type and code together.
	/// </summary>
	public void OnButton_AddEvent()
	{
		if (m_Input_AddEventType.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		if (m_Input_AddEventCode.value.Equals(string.Empty))
		{
			UI.OpenMessageBox(10000, 20042, true);
			return;
		}

		// Both fields must parse as ints, or the method throws before the mission packet is sent.
		int type = Convert.ToInt32(m_Input_AddEventType.value);
		int code = Convert.ToInt32(m_Input_AddEventCode.value);

		WebPacketManager.Instance.Send_Packet_Mission_AddEvent(type, code);

		// Both event fields are blanked before closing, so the form is empty the next time it is
		// opened.
		m_Input_AddEventType.value = string.Empty;
		m_Input_AddEventCode.value = string.Empty;
		OnButtonClose();
	}
}
