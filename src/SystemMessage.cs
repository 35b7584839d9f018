
/// <summary>
/// Text keys of the message box titles.
/// </summary>
public class SystemMessage
{
	public static class ID
	{
		public const int e_MessageBox_Desc = 10000;
		public const int e_MessageBox_Error = 10001;
	}
}
