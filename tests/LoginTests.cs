using Xunit;

public class LoginTests
{
	[Fact]
	public void GuestLoginEndsOnTheMainMenu()
	{
		using (Session s = new Session())
		{
			s.LoginToMainMenu("guest-1");
			Assert.False(string.IsNullOrEmpty(DataManager.Instance.m_RecvLoginData.m_strSessionID));
		}
	}
}
