/// <summary>
/// One crest (rune) the account holds, from a rune table row of the rtable/get reply: the
/// rune-table id, the crest code and whether a deck uses it.
/// </summary>
public class RecvCrestInfo
{
	public long m_nRuneTableID;
	public long m_nCode;
	public bool m_Is_Use;

	public RecvCrestInfo(RuneTableInfo info)
	{
		m_nRuneTableID = info.rtid;
		m_nCode = info.code;
		m_Is_Use = false;
	}
}
