/*
 * Loads the tables and language, then reads hero 1002100 through RecvHeroInfo's accessors; until
 * loading finishes, the name reads as the bare code, hence the wait.
 */
using Xunit;

public class TableTests
{
	[Fact]
	public void HeroRowIsReadThroughTheGameAccessors()
	{
		Frames.Boot();
		TableManager.Get().immediateLoadingTable();
		LocalizationManager.Instance.LoadLanguage();
		RecvHeroInfo hero = new RecvHeroInfo(1002100, true);
		Assert.True(Frames.Until(() => hero.GetData_FullName() != "1002100"));
		Assert.Equal("Aldric", hero.GetData_FullName());
		Assert.Equal("melee", hero.GetData_Type());
		Assert.Equal(1, hero.GetData_Enchant());
		Assert.Equal(3, CommonDefine.Hero.MaxEnchantLevel());
	}
}
