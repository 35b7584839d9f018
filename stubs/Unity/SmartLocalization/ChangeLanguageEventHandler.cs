// Stand-in for Smart Localization's ChangeLanguageEventHandler: told after a language is loaded.
namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
}
