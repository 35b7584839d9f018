using System;

/// <summary>
/// One cost sent with a request: the resource code (101 gold, 102 elixir, 103 diamond, 104 honour,
/// or an item code such as a ticket) and the amount the client expects to pay.
/// </summary>
[Serializable]
public class Fee
{
	public int type;
	public int value;

	/// <summary>
	/// The resource codes the callers name.
	/// </summary>
	public class Type
	{
		public static readonly Type GOLD = new Type(101);
		public static readonly Type ELIXIR = new Type(102);

		private readonly int m_Code;

		private Type(int code)
		{
			m_Code = code;
		}

		public int ToInt()
		{
			return m_Code;
		}
	}

	public static Fee Create(int type, int value)
	{
		Fee fee = new Fee();
		fee.type = type;
		fee.value = value;
		return fee;
	}

	public static Fee Create(EnumPayType type, int value)
	{
		return Create((int)type, value);
	}
}
