/*
 * Pins the language choices expected from SapsCommonResources.Translator. A LANG= start argument
 * wins over the registry value, and with neither the result is "en". Short names map to full
 * cultures, and an unknown name keeps the current language. Test parallelization is turned off for
 * the assembly because these tests change shared state: the thread cultures, Translator's static
 * locales and environment variables.
 */
using System;
using System.Globalization;
using System.Threading;
using SapsCommonResources;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SapsCommonResources.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void StartArgumentChoosesTheLanguageElseTheRegistrySetting()
        {
            Assert.Equal("de", Translator.setCultureInfoFromStartArgs(new[] { "scenario.zip", "LANG=de" }, "fr"));
            Assert.Equal("de", Translator.Locale);
            Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Same(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentCulture);

            // The returned name is lowercase ("fr-fr"), while SpecificLocale keeps the culture's
            // own casing.
            Assert.Equal("fr-fr", Translator.setCultureInfoFromStartArgs(new[] { "scenario.zip" }, "fr-FR"));
            Assert.Equal("fr-FR", Translator.SpecificLocale);
            Assert.Equal("en", Translator.setCultureInfoFromStartArgs(new string[0], null));
        }

        [Fact]
        public void RegisterLanguageMapsAliasesAndKeepsTheLanguageOnAnUnknownName()
        {
            // "us" alone maps to en-US, and "zh" maps to zh-CN while Locale stays "zh". An empty
            // name returns the culture registered last, here zh-CN.
            Assert.Equal("en-us", Translator.registerLanguage("us"));
            Assert.Equal("en-US", Translator.SpecificLocale);
            Assert.Equal("zh-CN", Translator.registerLanguage("zh"));
            Assert.Equal("zh", Translator.Locale);
            Assert.Equal("zh-CN", Translator.registerLanguage(""));

            Translator.registerLanguage("de");
            // An unknown culture name must not throw and leaves de in place.
            Translator.registerLanguage("no-such-culture");
            Assert.Equal("de", Translator.SpecificLocale);
        }

        [Fact]
        public void SetDrugCultureTakesSessionRegistryInstalledOrNamedCulture()
        {
            Translator.registerLanguage("de-AT");
            // A null session value gives the registered language. "Current", in any casing, gives
            // the second argument, or the registered language when that argument is empty.
            // "install" gives the installed UI culture, and any other name gives that culture.
            Translator.SetDrugCulture(null, "fr-FR");
            Assert.Equal("de-AT", Translator.DrugAliasLocation.Name);
            Translator.SetDrugCulture("Current", "fr-FR");
            Assert.Equal("fr-FR", Translator.DrugAliasLocation.Name);
            Translator.SetDrugCulture("current", "");
            Assert.Equal("de-AT", Translator.DrugAliasLocation.Name);
            Translator.SetDrugCulture("install", null);
            Assert.Equal(CultureInfo.InstalledUICulture, Translator.DrugAliasLocation);
            Translator.SetDrugCulture("sv-SE", null);
            Assert.Equal("sv-SE", Translator.DrugAliasLocation.Name);
        }

        [Fact]
        public void SystemLocaleComesFromTheSystemLanguage()
        {
            // LC_ALL is cleared so that LANG decides, and only its language part is expected:
            // "ja_JP.UTF-8" gives "ja".
            Environment.SetEnvironmentVariable("LC_ALL", "");
            Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
            Assert.Equal("ja", Translator.GetSystemLocale());
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            Assert.Equal("en", Translator.GetSystemLocale());
        }
    }
}
