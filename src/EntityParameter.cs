using System.Collections.Generic;
using System.IO;

/// <summary>
/// The base stats of one entity (hero, unit, monster or tower), read from its table row by code.
/// Values keep the table's units: HP and attack as numbers, times in ms, ranges and speeds in
/// world units (GameWorldPosition), chances and mods as ratios of 100000.
/// </summary>
public class EntityParameter
{
	public enum NAME
	{
		MaxHealthPoint = 0,
		Attack,
		AttackDelay,
		AttackSpeed,
		Defence,
		DefenceType,
		MoveSpeed,
		Cost,
		Quantity,
		CriticalChance,
		CriticalMod,
		CollisionSize,
		MinAttackRange,
		MaxAttackRange,
		DeployTime,
		MAX
	}

	/// <summary>A (code, count) pair of a deck list.</summary>
	public class longint
	{
		public long lValue;
		public int nValue;

		public longint()
		{
		}

		public longint(long lValue, int nValue)
		{
			this.lValue = lValue;
			this.nValue = nValue;
		}
	}

	/// <summary>Defaults for rows that leave a stat out.</summary>
	public const int DEFAULT_ATTACK_DELAY = 1000;
	public const int DEFAULT_MOVE_SPEED = 3000;
	public const int DEFAULT_COLLISION_SIZE = 500;
	public const int DEFAULT_ATTACK_RANGE = 1500;

	long[] m_lValues = new long[(int)NAME.MAX];

	public long EntityCode { get; private set; }
	public long ModelCode { get; private set; }
	public int nLevel { get; private set; }

	/// <summary>The model's code name (modelInfo row of ModelCode), as icons are named.</summary>
	public string strModelName
	{
		get
		{
			modelInfo info;
			if (TableManager.Get() != null && TableManager.Get().m_ModelInfoTable != null && TableManager.Get().m_ModelInfoTable.GetData(ModelCode, out info))
				return info.modelCodeName;
			return string.Empty;
		}
	}

	public EntityParameter(long lCode)
	{
		EntityCode = lCode;
		nLevel = 1;
		ReadTableRow(GetTableRow(lCode));
	}

	public EntityParameter(RecvHeroInfo heroData)
	{
		EntityCode = heroData.m_TableData.code;
		nLevel = heroData.GetData_Level();
		ReadTableRow(heroData.m_TableData);
	}

	public EntityParameter(RecvUnitInfo unitData)
	{
		EntityCode = unitData.m_TableData.code;
		nLevel = unitData.GetData_Level();
		ReadTableRow(unitData.m_TableData);
	}

	/// <summary>Reads what WriteBinary wrote: code, level, model, then every stat.</summary>
	public EntityParameter(BinaryReader br)
	{
		EntityCode = br.ReadInt64();
		nLevel = br.ReadInt32();
		ModelCode = br.ReadInt64();
		int nCount = br.ReadInt32();
		for (int i = 0; i < nCount; i++)
		{
			long lValue = br.ReadInt64();
			if (i < m_lValues.Length)
				m_lValues[i] = lValue;
		}
	}

	public void WriteBinary(BinaryWriter bw)
	{
		bw.Write(EntityCode);
		bw.Write(nLevel);
		bw.Write(ModelCode);
		bw.Write(m_lValues.Length);
		for (int i = 0; i < m_lValues.Length; i++)
		{
			bw.Write(m_lValues[i]);
		}
	}

	public long GetData(NAME eName)
	{
		return m_lValues[(int)eName];
	}

	public void SetData(NAME eName, long lValue)
	{
		m_lValues[(int)eName] = lValue;
	}

	/// <summary>The row of the code in the hero, unit, monster or tower table (null if none).</summary>
	public static object GetTableRow(long lCode)
	{
		TableManager table = TableManager.Get();
		if (table == null)
			return null;

		switch (GameWorldUtil.GetUnitTypeByCode(lCode))
		{
			case ENTITY_TYPE.HERO:
				{
					heroInfo data;
					if (table.m_HeroInfoTable != null && table.m_HeroInfoTable.GetData(lCode, out data)) return data;
				}
				break;
			case ENTITY_TYPE.UNIT:
				{
					unitInfo data;
					if (table.m_UnitInfoTable != null && table.m_UnitInfoTable.GetData(lCode, out data)) return data;
				}
				break;
			case ENTITY_TYPE.MONSTER:
				{
					monsterInfo data;
					if (table.m_MonsterInfoTable != null && table.m_MonsterInfoTable.GetData(lCode, out data)) return data;
				}
				break;
			case ENTITY_TYPE.STRUCTURE_TOWER:
				{
					structureInfo data;
					if (table.m_StructureInfoTable != null && table.m_StructureInfoTable.GetData(lCode, out data)) return data;
				}
				break;
		}
		return null;
	}

	void ReadTableRow(object row)
	{
		ModelCode = GameWorldUtil.GetRowLong(row, "modelCode");

		SetData(NAME.MaxHealthPoint, GameWorldUtil.GetRowLong(row, "hp", 1000));
		SetData(NAME.Attack, GameWorldUtil.GetRowLong(row, "atk", 0));
		SetData(NAME.AttackDelay, GameWorldUtil.GetRowLong(row, "atkDelay", DEFAULT_ATTACK_DELAY));
		SetData(NAME.AttackSpeed, GameWorldUtil.GetRowLong(row, "atkSpd", GameWorldUtil.RATIO_BASE));
		SetData(NAME.Defence, GameWorldUtil.GetRowLong(row, "def", 0));
		SetData(NAME.DefenceType, GetDefenceType(GameWorldUtil.GetRowString(row, "defType")));
		SetData(NAME.MoveSpeed, GameWorldUtil.GetRowLong(row, "moveSpd", DEFAULT_MOVE_SPEED));
		SetData(NAME.Cost, GameWorldUtil.GetRowLong(row, "cost", 0));
		SetData(NAME.Quantity, GameWorldUtil.GetRowLong(row, "quantity", 1));
		SetData(NAME.CriticalChance, GameWorldUtil.GetRowLong(row, "critChance", 0));
		SetData(NAME.CriticalMod, GameWorldUtil.GetRowLong(row, "critMod", 0));
		SetData(NAME.CollisionSize, GameWorldUtil.GetRowLong(row, "collisionSize", DEFAULT_COLLISION_SIZE));
		SetData(NAME.MinAttackRange, GameWorldUtil.GetRowLong(row, "minAtkRange", 0));
		SetData(NAME.MaxAttackRange, GameWorldUtil.GetRowLong(row, "maxAtkRange", DEFAULT_ATTACK_RANGE));
		SetData(NAME.DeployTime, GameWorldUtil.GetRowLong(row, "deployTime", 0));

		if (GetData(NAME.AttackDelay) <= 0) SetData(NAME.AttackDelay, DEFAULT_ATTACK_DELAY);
		if (GetData(NAME.Quantity) <= 0) SetData(NAME.Quantity, 1);
		if (GetData(NAME.MaxHealthPoint) <= 0) SetData(NAME.MaxHealthPoint, 1);
	}

	/// <summary>Defence types as numbers: light 0, heavy 1, anything else (e.g. a tower) 2.</summary>
	static long GetDefenceType(string strType)
	{
		if (strType == "light") return 0;
		if (strType == "heavy") return 1;
		return 2;
	}
}
