/// <summary>
/// A guide message to show: its text code and how long it stays (-1 = until dismissed).
/// </summary>
public class NotiData
{
	public int textCode;
	public long textTime;

	public NotiData(int textCode, long textTime)
	{
		this.textCode = textCode;
		this.textTime = textTime;
	}
}
