/// <summary>
/// Child paths of the PVE battle screen (ScenePVE layout). PVEInGameUI paths are relative to the
/// PVEInGameUI object; hero item, skill slot and next-step paths are relative to their own object.
/// _herocostlabel serves both the screen's cost label and a hero item's cost label.
/// </summary>
public static class PVEPath
{
	// PVEInGameUI: notice
	public static string _notice						= "Notice";
	public static string _noticelabel					= "Notice/Label";

	// PVEInGameUI: result
	public static string _victoryobject				= "Result/Victory";
	public static string _defeatobject					= "Result/Defeat";
	public static string _victory_reward				= "Result/Victory/Reward";
	public static string _victoryrewardLabel			= "Result/Victory/Reward/Label_Title";
	public static string _victoryrewardLabelNumber		= "Result/Victory/Reward/Label_Count";
	public static string _victory_reward_equip			= "Result/Victory/Reward/Equip";
	public static string _victory_rewad_item			= "Result/Victory/Reward/Item";
	public static string _itemitemsprite				= "Sprite_Icon";
	public static string _victoryButtonNext			= "Result/Victory/Button_Next";
	public static string _victoryButtonCamp			= "Result/Victory/Button_Camp";
	public static string _defeatButtonAgain			= "Result/Defeat/Button_Again";
	public static string _defeatButtonCamp				= "Result/Defeat/Button_Camp";

	// PVEInGameUI: top
	public static string _ingametopsteptitle			= "Top/Label_StepTitle";
	public static string _gamepause					= "Top/Button_Pause";
	public static string _heroitem						= "Top/Hero_";			// + 1..3

	// PVEInGameUI: centre
	public static string _mininotice					= "Centre/MiniNotice";
	public static string _mininoticelabel				= "Centre/MiniNotice/Label";
	public static string _stepnotice					= "Centre/StepNotice";
	public static string _stepnoticelabel				= "Centre/StepNotice/Label";

	// PVEInGameUI: bottom
	public static string _heroskilltween				= "Bottom/Skill";
	public static string _heroskillitem				= "Bottom/Skill/Button_Hero_Skill_";	// + 1..3 (PVEHeroSkill.OnClickSkill reads the index off this name)
	public static string _skilldesc					= "Bottom/SkillDesc";
	public static string _unitgrid						= "Bottom/UnitGrid";
	public static string _unitnone						= "Bottom/UnitNone/Slot_";	// + 0..5

	// unit card prefab (Resources path; the asset bundle path holds exactly one '/')
	public static string _unititemobjectpath			= "UI/PVE/PVEButtonUnitItem";
	public static string _unititemobjectpath_assetbundle = "pveui/PVEButtonUnitItem";

	// PVEButtonHeroItem (and the screen's cost label)
	public static string _herocost						= "Cost";
	public static string _herocostlabel				= "Cost/Label";
	public static string _herotypeobject				= "Type";
	public static string _herotypesprite				= "Type/Sprite";
	public static string _herodeath					= "Death";
	public static string _heroportrait2				= "Portrait";
	public static string _herounableport				= "Portrait_Unable";

	// PVEHeroSkill
	public static string _skillrink					= "Rink";
	public static string _skillchar					= "Sprite_Char";
	public static string _skillcharbg					= "Sprite_CharBG";
	public static string _skillgauge					= "Sprite_Gauge";
	public static string _skillclickeffect				= "ClickEffect";
	public static string _skillcooltime				= "CoolTime";

	// PVEStageNext
	public static string _nextstep						= "Button_NextStep";
}
