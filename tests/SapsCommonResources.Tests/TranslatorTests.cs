/*
 * Checks Translator's lookups against the bundled resources: general gettext keys, drug, response,
 * patient, image and server strings, and the Translation markup extension. Each test that needs a
 * language sets it first with registerLanguage, because the registered language is static state
 * shared by all tests.
 */
using System;
using SapsCommonResources;
using Xunit;

namespace SapsCommonResources.Tests
{
    public class TranslatorTests
    {
        /// <summary>
        /// The suffix that gettextTranslate splits off and keeps untranslated.
        /// </summary>
        private const string Note = "NOTE: These settings are only valid for physiological patient cases.";

        [Fact]
        public void GettextTranslateFollowsTheResourceChain()
        {
            Translator.registerLanguage("en");
            Assert.Equal("Add comment", Translator.gettextTranslate("AddCommentButtonText"));
            Assert.Equal("Quit and change locale", Translator.gettextTranslate("QuitAndChangeLocale"));
            Assert.Equal("Intramuscular", Translator.gettextTranslate("intramuscular"));
            // gettextTranslate leaves a backslash-n escape as two literal characters, while
            // serverStringTranslate below turns the same key's escape into a real line break.
            Assert.Equal("Zero\\npressures", Translator.gettextTranslate("ZeroPressTwoLine"));
            // A key with no entry comes back unchanged, and a null key gives null.
            Assert.Equal("Nonsense", Translator.gettextTranslate("Nonsense"));
            Assert.Null(Translator.gettextTranslate(null));
        }

        [Fact]
        public void GettextTranslateFallsBackToTheUnifiedDatabase()
        {
            Translator.registerLanguage("de");
            Assert.Equal("Alarmeinstellungen", Translator.gettextTranslate("Alarm settings"));
            // Passing true returns the English text instead of the German entry from the unified
            // database.
            Assert.Equal("Alarm settings", Translator.gettextTranslate("Alarm settings", true));
        }

        [Fact]
        public void GettextTranslateRewritesItsSpecialKeys()
        {
            Translator.registerLanguage("de");
            // The "CPR: " prefix is stripped before the key is translated.
            Assert.Equal("American Heart Association Guidelines 2010", Translator.gettextTranslate("CPR: American Heart Association Guidelines 2010"));
            // The Note suffix is removed, the rest is translated, and the two are rejoined with
            // CRLF. For example, "Alarm settings"+Note becomes "Alarmeinstellungen\r\n"+Note.
            Assert.Equal("Alarmeinstellungen\r\n" + Note, Translator.gettextTranslate("Alarm settings" + Note));
            Assert.Equal("Adrenalin (Modell)", Translator.gettextTranslate("¤Adrenaline"));
            // A leading U+FFFD marker is treated the same as the one on the line above.
            Assert.Equal("Adrenalin (Modell)", Translator.gettextTranslate("\uFFFDAdrenaline"));
        }

        [Fact]
        public void ManikinDependentTextPrefersTheManikinsEntry()
        {
            Translator.registerLanguage("de");
            try
            {
                // ManikinUsed is static, so the finally block resets it to empty for the other
                // tests.
                Translator.ManikinUsed = "SimMan3G";
                Assert.Equal("Puls am SimMan 3G geprüft", Translator.gettextTranslateManikinDependent("Pulse checked"));
                Translator.ManikinUsed = "SimJunior";
                // SimJunior has no entry of its own, so the general text is used.
                Assert.Equal("Puls geprüft", Translator.gettextTranslateManikinDependent("Pulse checked"));
            }
            finally
            {
                Translator.ManikinUsed = "";
            }
        }

        [Fact]
        public void DrugStrings()
        {
            Translator.registerLanguage("de");
            Assert.Equal("Oral", Translator.drugAdminTypeTranslate("ORAL"));
            Assert.Equal("Anti-arrhythmic - Class I", Translator.drugCategoryTranslate("Anti-arrhythmic - Class I"));
            Assert.Equal("Adrenalin", Translator.drugNameTranslate("Zalrevel.Drug.Adrenaline"));
            // An unknown drug id gives null rather than the key.
            Assert.Null(Translator.drugNameTranslate("Zalrevel.Drug.Unknown"));
            // drugNameTranslate also resolves route keys such as INTRAMUSCULAR.
            Assert.Equal("Intramuscular", Translator.drugNameTranslate("INTRAMUSCULAR"));
            Assert.Equal("Adrenalin 1 mg", Translator.drugStringTranslate("Adrenaline 1 mg"));
        }

        [Fact]
        public void ImagesAreFoundByNameOrThroughTheirMap()
        {
            Assert.NotNull(Translator.drugImageTranslate("RouteOralButton"));
            // An image is found either by its resource name or by a route key through the image
            // map.
            Assert.NotNull(Translator.drugImageTranslate("ENDOTRACHEAL"));
            Assert.NotNull(Translator.guiImageTranslate("Venturi 28% mask"));
            // A device with no image gives null.
            Assert.Null(Translator.guiImageTranslate("No such device"));
        }

        [Fact]
        public void ServerStringsTurnEscapesIntoLineBreaks()
        {
            Assert.Equal("Zero" + Environment.NewLine + "pressures", Translator.serverStringTranslate("ZeroPressTwoLine"));
            // The lowercase key still yields the capitalised text.
            Assert.Equal("Zero ABP", Translator.serverStringTranslate("zero abp"));
            Assert.Equal("No such string", Translator.serverStringTranslate("No such string"));
        }

        [Fact]
        public void ResponseStrings()
        {
            Translator.registerLanguage("de");
            Assert.Equal("Atemweg", Translator.responseTranslate("Zalrevel.Response.Airway"));
            Assert.Equal("Frei", Translator.responseValueTranslate("Zalrevel.Response.Airway", "Clear"));
            Assert.Equal("Verlegt", Translator.responseMappingEnumTranslate("Zalrevel.Response.Airway", "OBSTRUCTED"));
            // An explicit culture takes the place of the registered language, and with no French
            // entry the result is null.
            Assert.Null(Translator.responseTranslate("Zalrevel.Response.Airway", new System.Globalization.CultureInfo("fr")));
        }

        [Fact]
        public void PatientStrings()
        {
            Translator.registerLanguage("de");
            Assert.Equal("Traumapatient", Translator.patientNameTranslate("Trauma patient"));
            Assert.Equal("Herr Müller", Translator.patientNameByIdTranslate("P1"));
            Assert.Equal("Brustschmerz", Translator.patientShortDescriptionTranslate("Chest pain"));
            // This key yields the English text even while German is registered.
            Assert.Equal("Basic life support", Translator.patientShortDescriptionTranslate("BasicLifeSupport"));
            Assert.Equal("Unfälle", Translator.patientGroupTranslate("Trauma"));
            Assert.Equal("Herr Müller ist gestürzt.", Translator.patientIntroductionTranslate("P1"));
            Assert.Equal("Allgemeine Lernziele", Translator.patientGeneralLearningObjectivesTranslate("P1"));
            Assert.Equal("Spezifische Lernziele", Translator.patientSpecificLearningObjectivesTranslate("P1"));
        }

        [Fact]
        public void IsAscii()
        {
            Assert.True(Translator.isAscii("Blood loss: 10 ml"));
            // A single non-ASCII character makes the result false.
            Assert.False(Translator.isAscii("Blutverlust: 10 ml ä"));
        }

        [Fact]
        public void TranslationMarkupExtensionProvidesTheTranslatedText()
        {
            Translator.registerLanguage("de");
            // ProvideValue is called with a null service provider and still returns the text for
            // the registered language.
            Assert.Equal("Schließen", new Translation { Text = "Close" }.ProvideValue(null));
        }

        [Fact]
        public void GUITranslationsProperties()
        {
            Translator.registerLanguage("en");
            Assert.Equal("not supported", GUITranslations.LocaleNotSupported);
            // The format string must keep its placeholder for string.Format.
            Assert.Contains("{0}", GUITranslations.EFMEdit_ReallyDeletePatternFormat);
        }
    }
}
