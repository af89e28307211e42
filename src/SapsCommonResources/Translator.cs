/*
 * Static front end for translating text and looking up images. String lookups search a fixed chain
 * of resource managers and then the UnifiedTranslation service, and fall back to the key itself.
 * Image lookups try the key directly and then an alias table. registerLanguage, called directly or
 * through setCultureInfoFromStartArgs, sets the calling thread's UI culture, SelectedCulture and,
 * the first time only, DrugAliasLocation; later lookups read that thread culture. localData is a
 * single shared object whose LookupLanguage each call to the unified service sets just before it
 * uses it. The system default language ID decides whether the user is asked to change the system
 * locale.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;
using System.Linq;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SapsCommonResources
{
    public class Translator
    {
        /// <summary>
        /// Resource sources for gettextTranslateSpecific, which uses them in this order: gui, misc,
        /// legacy drug (four key forms), then server. drugImageResource and guiImages serve the
        /// image lookups.
        /// </summary>
        static private ResourceManager serverResource = ServerStringTranslations.ResourceManager;
        static private ResourceManager miscRes = MiscResources.ResourceManager;
        static private ResourceManager drugImageResource = DrugImageResources.ResourceManager;
        static private ResourceManager guiResource = GUITranslations.ResourceManager;
        static private ResourceManager guiImages = GUIImages.ResourceManager;
        static private ResourceManager legacyDrug = LegacyDrugResources.ResourceManager;

        /// <summary>
        /// Aliases from a route name to a drug image key. They are used only when the route name
        /// itself is not an image key. Some routes share an image; for example, ENDOTRACHEAL and
        /// ORAL both give RouteOralButton.
        /// </summary>
        static protected Dictionary<string, string> routeToImage = new Dictionary<string, string>()
        {
             {"ORAL","RouteOralButton"},
             {"GASTRIC_TUBE","RouteGastricButton"},
             {"BOLUS","RouteIVBolusButton"},
             {"MEDICINE_INFUSION","RouteIVDripButton"},
             {"RECTAL","RouteRectalButton"},
             {"INTRAMUSCULAR","RouteIMuscularButton"},
             {"ENDOTRACHEAL","RouteOralButton"},
             {"AUTO_INJECTION","RouteAutoInjectorButton"},
             {"NEBULIZED","RouteNebulizedButton"},
             {"BOLUS_ALTERNATE_CONCENTRATION","RouteIVBolusButton"},
             {"SUBCUTAN","RouteSubcutaneousButton"},
             {"FLUID","RouteDrinkButton"},
             {"SPRAY","RouteSprayButton"},
             {"DERMAL","RouteDermalPaste"},
             {"BOLUS_LARGE","RouteIVBolusButton"},
        };

        /// <summary>
        /// Aliases from a device or event name to a GUI image key, used after a direct lookup
        /// misses. All five Venturi mask sizes map to the same MaskVenturi image.
        /// </summary>
        static protected Dictionary<string, string> guiToImage = new Dictionary<string, string>()
        {
            {"Endotracheal","TubeEndotracheal.Image"},
            {"Combitube","TubeCombitube.Image"},
            {"LMA","TubeLMA.Image"},
            {"LMA Fastrach","TubeLMAFastrach.Image"},
            {"Zalrevel.Event.Cricothyrotomy","TubeCrico.Image"},

            {"Simple mask" ,"MaskNormal.Image"},
            {"Venturi 24% mask","MaskVenturi.Image"},
            {"Venturi 28% mask","MaskVenturi.Image"},
            {"Venturi 36% mask","MaskVenturi.Image"},
            {"Venturi 40% mask","MaskVenturi.Image"},
            {"Venturi 60% mask","MaskVenturi.Image"},
            {"Partial rebreather mask","MaskPartialRebreathing.Image"},
            {"Non-rebreathing mask","MaskReservoir.Image"},
            {"Nebulizer mask","MaskNebulizer.Image"},
            {"CPAP mask","MaskCPAP.Image"}, 
            {"BiPAP", "MaskBiPAP.Image"},
            {"Nasal cannula","MaskNasal.Image"},
            {"Mouth to mouth", "MaskMouthToMouth.Image"},
            {"Pocket mask", "MaskPocketmask.Image"},
            {"Bag valve mask", "MaskBag.Image"},
            {"Zalrevel.Event.Extubate","TubeNoTube.Image"},
            {"Zalrevel.Event.Remove oxygen device","MaskNoMask.Image"},

        };

        /// <summary>
        /// Becomes true only in setCultureInfoFromStartArgs when a "lang=" argument is found, even
        /// if its value is empty; nothing here resets it.
        /// </summary>
        public static bool LanguageSetThroughCommandLine = false;
        public static bool IsBridgeEnabled = false;
        /// <summary>
        /// Starts as the neutral "en" culture; registerLanguage replaces it with the thread UI
        /// culture it has just set, and Locale and SpecificLocale read it.
        /// </summary>
        public static CultureInfo SelectedCulture = new CultureInfo("en");

        /// <summary>
        /// Windows API call that returns the system default language identifier; GetSystemLocale
        /// and QueryAboutChangingSystemLocale map it to a two-letter code.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultLangID")]
        private static extern ushort GetSystemDefaultLangID();
       
        /// <summary>
        /// One session object shared by all the unified-service calls below; each one sets
        /// LookupLanguage right before it calls.
        /// </summary>
        static UnifiedTranslation.SessionTranslationData localData = new UnifiedTranslation.SessionTranslationData();
        /// <summary>
        /// Prefix for manikin-specific keys; while it is empty, gettextTranslateManikinDependent
        /// skips the prefixed lookup.
        /// </summary>
        public static string ManikinUsed = "";

        protected static List<string> missingTranslations = null;

        /// <summary>
        /// Two-letter lower-case language of SelectedCulture; for example, "zh-CN" gives "zh".
        /// </summary>
        public static string Locale
        {
            get
            {
                return SelectedCulture.TwoLetterISOLanguageName.ToLower();
            }
        }

        /// <summary>
        /// Full culture name of SelectedCulture, such as "zh-CN" or "en-US"; SetDrugCulture uses it
        /// as a default.
        /// </summary>
        public static string SpecificLocale
        {
            get
            {
                return SelectedCulture.Name;
            }
        }

        /// <summary>
        /// Culture used for drug aliases. registerLanguage fills it only while it is still null,
        /// and SetDrugCulture overwrites it every time.
        /// </summary>
        public static CultureInfo DrugAliasLocation
        {
            get;
            set;

        }


        /// <summary>
        /// Uses the calling thread's UI culture and allows missing keys to be logged.
        /// </summary>
        public static string gettextTranslate(string key, bool ignoreUnified=false) {
            return gettextTranslateSpecific(key, System.Threading.Thread.CurrentThread.CurrentUICulture, ignoreUnified,true);
        }

        /// <summary>
        /// Returns null only for a null key. Otherwise a result is always returned: if no source
        /// has text, the key comes back, and this may be the rewritten key from the steps below
        /// rather than the one passed in.
        /// </summary>
        public static string gettextTranslateSpecific(string key, CultureInfo culture, bool ignoreUnified, bool allowLoggingAsMissing)
        {
            if (key == null)
            {
                return null;
            }
            #region Very dirty solution to american heart Association
            // A key naming the guideline body is swapped for one of two fixed resource keys,
            // chosen by the guideline edition it mentions; text that names neither edition keeps
            // its full key.
            if (key.Contains("American Heart Association"))
            {
                if (key.Contains("Guidelines 2005"))
                {
                    key = "AmericanHeartAssociation2005Guidlines";
                }
                else if (key.Contains("Guidelines 2010"))
                {
                    key = "AmericanHeartAssociation2010Guidlines";
                }
            }
            #endregion

            #region even more dirtier solution to the midnight bug
            // 68 is the length of this note. Longer keys that end with the note are split, each
            // part is translated on its own, and the parts are joined with "\r\n"; for example,
            // "Rate. NOTE: These settings..." becomes translate("Rate. ") + "\r\n" +
            // translate(note). The strict > keeps the note alone from recursing forever. The
            // recursive calls always pass true for logging.
            if (key.Length > 68 && key.EndsWith("NOTE: These settings are only valid for physiological patient cases."))
            {
                return gettextTranslateSpecific(key.Substring(0, key.Length - 68), culture, ignoreUnified, true) + "\r\n" +
                    gettextTranslateSpecific("NOTE: These settings are only valid for physiological patient cases.", culture, ignoreUnified, true);
            }
            // The same split for the "This settings" wording, which is one character shorter,
            // hence 67.
            if (key.Length > 67 && key.EndsWith("NOTE: This settings are only valid for physiological patient cases."))
            {
                return gettextTranslateSpecific(key.Substring(0, key.Length - 67), culture, ignoreUnified, true) + "\r\n" +
                    gettextTranslateSpecific("NOTE: This settings are only valid for physiological patient cases.", culture, ignoreUnified, true);
            }
            #endregion
            #region solution for the windows install / vista + drug name bug
            // A key that starts with "¤" drops that character and gains the "Model_" prefix; for
            // example, "¤Foo" becomes "Model_Foo".
            if (key.StartsWith("¤"))
                key = "Model_" + key.Substring(1);

            // key.Length > 2 means the UTF-8 buffer has at least three bytes, so the byte checks
            // below stay in range.
            if (key.Length > 2 && char.IsSymbol(key[0]))
            {
                // Being a symbol is a necessary but not sufficient condition
                // for causing this crash. The substring has to be ≤ 3 chars so
                // we'll check it's the drug prefix too to be sure.
                byte[] sourceBuffer = Encoding.UTF8.GetBytes(key);
                // 0xEFBFBD is equivalent to System.Text.Encoding.UnicodeReplacementChar
                // http://unicode.org/cldr/utility/character.jsp?a=FFFD
                if (sourceBuffer[0] == 0xEF && sourceBuffer[1] == 0xBF && sourceBuffer[2] == 0xBD)
                {
                    // The same rewrite as the "¤" case: the leading replacement character is
                    // dropped and "Model_" is added.
                    key = "Model_" + key.Substring(1);
                }
            }
            #endregion

            string retVal;

            // These flags are set again on every call. guiResource is never set to ignore case
            // here, so the first lookup is case-sensitive.
            serverResource.IgnoreCase = true;
            miscRes.IgnoreCase = true;
            legacyDrug.IgnoreCase = true;
            
            
            // The first source that returns non-null text wins, and the later sources are skipped.
            retVal = guiResource.GetString(key,culture);
            if (retVal == null)
            {
                retVal = miscRes.GetString(key,culture);
            }
            if (retVal == null)
            {
                // Legacy drug resources are tried under three prefixes before the bare key; for
                // example, "Foo" is looked up as "DrugName_Foo", then "DrugCategory_Foo", then
                // "AdminType_Foo", then "Foo".
                retVal = legacyDrug.GetString("DrugName_" + key, culture);
            }
            if (retVal == null)
            {
                retVal = legacyDrug.GetString("DrugCategory_" + key, culture);
            }
            if (retVal == null)
            {
                retVal = legacyDrug.GetString("AdminType_" + key, culture);
            }
            if (retVal == null)
            {
                retVal = legacyDrug.GetString(key, culture);
            }
            // legacy lookup

            if (retVal == null)
            {
                retVal = serverResource.GetString(key, culture);
            }

            // A resource that returns the key unchanged counts as untranslated, so the unified
            // service gets a chance. It is reported as missing only when no resource had the key
            // at all and the caller allows logging.
            if (retVal == null || retVal==key)
            {
                // ignoreUnified=true limits the lookup to the local resources.
                if (!ignoreUnified)
                {
                    localData.LookupLanguage = culture;
                    retVal = UnifiedTranslation.Translator.Translate(key, false, null, localData,allowLoggingAsMissing && retVal==null);
                }
            }

            // Empty text from any source is treated like a missing translation.
            if (retVal == null || retVal == "")
            {
                retVal = key;
            }

            return retVal;
            
        }

        /// <summary>
        /// Tries "&lt;ManikinUsed&gt;_&lt;key&gt;" first without logging it as missing; for
        /// example, ManikinUsed "M" and key "Pulse" give "M_Pulse". If that lookup only echoes
        /// "M_Pulse" back, or ManikinUsed is empty so retVal stays "", the plain key is translated
        /// with logging allowed.
        /// </summary>
        public static string gettextTranslateManikinDependent(string key, bool ignoreUnified = false)
        {
            string retVal = "";
            string manikinKey = ManikinUsed + "_" + key;
            if (ManikinUsed.Length > 0)
            {
                retVal = gettextTranslateSpecific(manikinKey, System.Threading.Thread.CurrentThread.CurrentUICulture, ignoreUnified, false);
            }
            if (retVal.Length == 0 || retVal == manikinKey)
            {
                retVal = gettextTranslateSpecific(key, System.Threading.Thread.CurrentThread.CurrentUICulture, ignoreUnified, true);
            }
            return retVal;
        }


        /// <summary>
        /// The normalized name from the last registerLanguage call; it is reused when the next call
        /// passes null or "".
        /// </summary>
        static string lastRegisteredLanguage = "";

        /// <summary>
        /// Normalizes the name, sets the UI culture of the calling thread, records the culture and
        /// returns the normalized name. For example, "US" gives "en-us", "zh" gives "zh-CN", and an
        /// empty name on the first call gives "en-us". Other names are passed to CultureInfo in
        /// lower case.
        /// </summary>
        public static string registerLanguage(string languageToUse)
        {
            try
            {
                if (languageToUse == null || languageToUse == "")
                {
                    languageToUse = lastRegisteredLanguage;
                }

                languageToUse = languageToUse.ToLower();
                switch (languageToUse)
                {
                    case "us":
                    case "en-us":
                    // Reached only when both the argument and lastRegisteredLanguage are empty.
                    case "":
                        languageToUse = "en-us";
                        break;
                    case "zh":
                    case "zh-cn":
                        languageToUse = "zh-CN";
                        break;
                }

                lastRegisteredLanguage = languageToUse;

                Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageToUse);
            }
            catch (Exception)
            {
                // If the culture name is rejected, the thread keeps its current UI culture,
                // because CultureInfo.CurrentUICulture reads that same thread value.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            }

            // Only the first registration sets the drug alias culture; later language changes
            // leave it alone unless SetDrugCulture is called.
            if (DrugAliasLocation == null)
            {
                DrugAliasLocation = Thread.CurrentThread.CurrentUICulture;
            }

            SelectedCulture = Thread.CurrentThread.CurrentUICulture;
            Console.WriteLine("Locale: " + Locale);

            // Formatting and parsing on this thread become culture-invariant whatever the UI
            // language is, so numbers use "." as the decimal point even under a language such as
            // "de".
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            return languageToUse;
        }


        /// <summary>
        /// Chooses the drug alias culture from a setting, compared case-insensitively. A null
        /// setting uses SpecificLocale. "current" uses the registry value, or SpecificLocale if
        /// that is empty or null. "install" uses the OS installed UI culture. Any other value is
        /// used as a culture name with its original casing, and a name CultureInfo rejects throws
        /// out of this method.
        /// </summary>
        public static void SetDrugCulture(string appSetting, string registrySetting)
        {
            switch (appSetting == null ? null : appSetting.ToLower())
            {
                case null:
                    DrugAliasLocation = new CultureInfo(SpecificLocale);
                    break;
                case "current":
                    string culture = registrySetting;
                    if (culture == "" || culture == null)
                    {
                        culture = SpecificLocale;
                    }
                    DrugAliasLocation = new CultureInfo(culture);
                    break;

                case "install":
                    DrugAliasLocation = CultureInfo.InstalledUICulture;
                    break;
                default:
                    DrugAliasLocation = new CultureInfo(appSetting);
                    break;

            }
        }

        protected static void storeMissingTranslation(string key)
        {
        }

        /// <summary>
        /// This and the next two methods default to the thread UI culture, store it in the shared
        /// localData and then call the unified service.
        /// </summary>
        public static string responseTranslate(string responseId, CultureInfo lang = null)
        {
            if (lang == null)
            {
                    lang = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            localData.LookupLanguage = lang;
            return UnifiedTranslation.Translator.TranslateResponse(responseId, false, localData);
        }

        public static string responseValueTranslate(string responseId,string value,CultureInfo lang =null)
        {
            if (lang == null)
            {
                lang = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            localData.LookupLanguage = lang;
            return UnifiedTranslation.Translator.TranslateResponseValue(responseId, value, false, localData);
        }

        public static string responseMappingEnumTranslate(string responseId, string mappingEnum, CultureInfo lang = null)
        {
            if (lang == null)
            {
                lang = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            localData.LookupLanguage = lang;
            return UnifiedTranslation.Translator.TranslateResponseMappingEnum(responseId, mappingEnum, false, localData);
        }

        /// <summary>
        /// This and the patient lookups below pass straight through to the unified service, with no
        /// local resource step and no culture argument.
        /// </summary>
        public static string patientNameTranslate(string name)
        {
            return UnifiedTranslation.Translator.TranslatePatientName(name);
        }

        
        
        public static string patientNameByIdTranslate(string id)
        {
            return UnifiedTranslation.Translator.TranslatePatientNameById(id);
        }

        /// <summary>
        /// Checks the server resources first, under the thread's current UI culture; only a null
        /// result goes to the unified service.
        /// </summary>
        public static string patientShortDescriptionTranslate(string description)
        {
            // The key may be one of the special non-SAPS descriptions in ServerStringTranslations.resx:
            //<data name="BasicLifeSupport" xml:space="preserve">
            //<data name="BasicLifeSupportAED" xml:space="preserve">
            //<data name="BasicLifeSupportZP1145" xml:space="preserve">
            //<data name="ComputerBased" xml:space="preserve">
            //<data name="RecordedPatient" xml:space="preserve">
            //<data name="RecordedPatientRetro" xml:space="preserve">
            string text = serverResource.GetString(description);
            if (text != null) return text;
            return UnifiedTranslation.Translator.TranslatePatientShortDescription(description);
        }
        /// <summary>
        /// Same two-step order as patientShortDescriptionTranslate: server resources first, then
        /// the unified service.
        /// </summary>
        public static string patientGroupTranslate(string group)
        {
            string text = serverResource.GetString(group);
            if (text != null) return text;

            return UnifiedTranslation.Translator.TranslatePatientGroup(group);
        }

        public static string patientIntroductionTranslate(string id)
        {
            return UnifiedTranslation.Translator.TranslatePatientIntroduction(id);
        }

        public static string patientGeneralLearningObjectivesTranslate(string id)
        {
            return UnifiedTranslation.Translator.TranslatePatientGeneralLearningObjectives(id);
        }

        public static string patientSpecificLearningObjectivesTranslate(string id)
        {
            return UnifiedTranslation.Translator.TranslatePatientSpecificLearningObjectives(id);
        }

        // the drug administration route (source guitranslations.resx): 
        //"AdminType_INTRAMUSCULAR"
        public static string drugAdminTypeTranslate(string drugRoute)
        {
            // Returns null when there is no "AdminType_" entry, with no fallback to the route
            // name. Case-insensitive matching applies only after gettextTranslateSpecific has set
            // IgnoreCase on legacyDrug.
            return legacyDrug.GetString("AdminType_" + drugRoute);
        }


        // the drug category (source drugDefLibrary.cs): 
        //"Sedative/Selective Control Agent"
        //"DrugCategory_Sedative/Selective Control Agent"
        //"Simulation Support"
        //"DrugCategory_Simulation Support"
        //"Anti-arrhythmic - Class I"
        //"DrugCategory_Anti-arrhythmic - Class I"
        //"Misc."
        //"Analgesic"
        //"DrugCategory_Analgesic"

        public static string drugCategoryTranslate(string drugCategory)
        {
            // Like drugAdminTypeTranslate, but with the "DrugCategory_" prefix; it returns null
            // when the category is absent.
            return legacyDrug.GetString("DrugCategory_"+drugCategory);
        }

        /// <summary>
        /// Tries the key as an image name first, then its route alias; for example, "BOLUS_LARGE"
        /// resolves to "RouteIVBolusButton". Returns null when both lookups miss.
        /// </summary>
        public static System.Drawing.Image drugImageTranslate(string key)
        {
            System.Drawing.Image retVal;
            retVal = (System.Drawing.Image)drugImageResource.GetObject(key);
            if (retVal == null && routeToImage.ContainsKey(key))
            {
                retVal = (System.Drawing.Image)drugImageResource.GetObject(routeToImage[key]);
            }

            if (retVal == null)
            {
                storeMissingTranslation(key);
            }
            return retVal;

        }

        /// <summary>
        /// Direct lookup first, then the guiToImage alias; for example, "Venturi 40% mask" resolves
        /// to "MaskVenturi.Image". Returns null when both lookups miss.
        /// </summary>
        public static System.Drawing.Image guiImageTranslate(string key)
        {

            string imageKey = key;

            System.Drawing.Image retVal;
            retVal = (System.Drawing.Image)guiImages.GetObject(imageKey);
            if (retVal == null && guiToImage.ContainsKey(key))
            {
                imageKey = guiToImage[key];
                retVal = (System.Drawing.Image)guiImages.GetObject(imageKey);
            }

            if (retVal == null)
            {
                storeMissingTranslation(key);
            }

            return retVal;
        }

        /// <summary>
        /// Names with the namespaced drug prefix go to the unified drug-name lookup, and all other
        /// names go through the general chain.
        /// </summary>
        public static string drugNameTranslate(string drugName)
        {
            if (drugName.StartsWith("Zalrevel.Drug"))
            {
                return UnifiedTranslation.Translator.TranslateDrugName(drugName);
            }
            else
            {
                return gettextTranslate(drugName);
            }
        }

        public static string drugStringTranslate(string drugString)
        {
            return UnifiedTranslation.Translator.TranslateDrug(drugString);
        }


        /// <summary>
        /// A missing name falls back to itself. The two-character sequences backslash-n and
        /// backslash-t in the text become a newline and a tab; for example, "A\nB" written with a
        /// literal backslash becomes "A", a line break, then "B".
        /// </summary>
        public static string serverStringTranslate(string name)
        {
            string retVal = serverResource.GetString(name);
            if (retVal == null)
            {
                storeMissingTranslation(name);
                retVal = name;
            }
            return retVal.Replace("\\n", Environment.NewLine).Replace("\\t","\t");
        }

        /// <summary>
        /// Round-trips the text through ASCII. Characters outside ASCII turn into '?', so the
        /// result no longer matches; for example, "café" becomes "caf?" and gives false.
        /// </summary>
        public static bool isAscii(string testString)
        {
            Encoding asciiEncoding = Encoding.ASCII;
            
            byte[] encodedBytes = asciiEncoding.GetBytes(testString);
            char[] decodedChars = new char[asciiEncoding.GetCharCount(encodedBytes, 0, encodedBytes.Length)];
            asciiEncoding.GetChars(encodedBytes, 0, encodedBytes.Length, decodedChars, 0);
            string result = new string(decodedChars);

            if (result == testString)
                return true;
            else
                return false;
        } 

        /// <summary>
        /// The first argument that starts with "lang=" in any case supplies the language; for
        /// example, "LANG=de" gives "de". An empty value such as "lang=" still marks the command
        /// line as used, but the registry setting then applies. A null registry setting gives "en",
        /// and an empty one leads registerLanguage to reuse its last language.
        /// </summary>
        public static string setCultureInfoFromStartArgs(string[] args,string registryLanguageSetting="en")
        {
            string languageToUse = "";

            foreach (string arg in args)
            {
                if (arg.ToLower().StartsWith("lang="))
                {
                    languageToUse = arg.Substring(5);
                    LanguageSetThroughCommandLine = true;
                    break;
                }


            }

            if (languageToUse == "")
            {
                languageToUse = registryLanguageSetting;
                if (registryLanguageSetting == null)
                    languageToUse = "en";
            }

            return registerLanguage(languageToUse);

         
  
        }


        /// <summary>
        /// Only flips IsBridgeEnabled; nothing in this class reads the flag.
        /// </summary>
        public static void SapsCommonResourcesBridge_disableBridge()
        {
            IsBridgeEnabled = false;
        
        }
        public static void SapsCommonResourcesBridge_enableBridge()
        {
            IsBridgeEnabled = true;
        }

        /// <summary>
        /// Delegates to the session resources object.
        /// </summary>
        public static bool translatePatientFile(string fileIn, string fileOut)
        {
            return SessionResources.Get().TranslatePatientFile(fileIn,fileOut);
        }

        /// <summary>
        /// Maps the system default language ID to a two-letter code: both Chinese IDs give "zh",
        /// four other IDs give their own codes, and everything else gives "en".
        /// </summary>
        public static string GetSystemLocale()
        {
            ushort lcid = Translator.GetSystemDefaultLangID();
            String loc = "en";
            // This is not the fastest way to do it, but simplicity is more important than speed!
            switch (lcid)
            {
                case 0x0404: // Chinese (Taiwan)

                    loc = "zh"; break;
                case 0x0804: // Chinese (PRC)
                    loc = "zh"; break;
                case 0x0411: // Japanese
                    loc = "ja"; break;
                case 0x0412: // Korean
                    loc = "ko"; break;
                case 0x0419: // Russian
                    loc = "ru"; break;
                default:
                    loc = "en"; break; // Default
            }
            return loc;
        }


        /// <summary>
        /// First registers gcLocale, which changes this thread's cultures. A prompt appears only
        /// when the system code differs from the new Locale and that Locale is ru, ja, ko or starts
        /// with zh. For example, an English system with gcLocale "ja" prompts, while gcLocale "de"
        /// or a Japanese system with "ja" returns false without asking.
        /// </summary>
        public static bool QueryAboutChangingSystemLocale(string gcLocale, Form parentForm=null)
        {
            ushort lcid = Translator.GetSystemDefaultLangID();
            String loc = "en";
            // This is not the fastest way to do it, but simplicity is more important than speed!
            switch (lcid)
            {
                case 0x0404: // Chinese (Taiwan)

                    loc = "zh"; break;
                case 0x0804: // Chinese (PRC)
                    loc = "zh"; break;
                case 0x0411: // Japanese
                    loc = "ja"; break;
                case 0x0412: // Korean
                    loc = "ko"; break;
                case 0x0419: // Russian
                    loc = "ru"; break;
                default:
                    loc = "en"; break; // Default
            }
            registerLanguage(gcLocale);
            if (loc != Translator.Locale)
            {
                if (Translator.Locale == "ru" 
                    || Translator.Locale == "ja"
                    || Translator.Locale == "ko" ||
                    Translator.Locale.StartsWith("zh"))
                {
                    if (Translator.Locale != "zu") // Don't ask, this is a special case
                    {
                        MessageBoxWithCheckbox mbox = new MessageBoxWithCheckbox(parentForm, "QueryAboutChangingSystemLocale");
                        mbox.set(
                            gettextTranslate("QueryAboutChangingSystemLocaleTitle"),
                            gettextTranslate("QueryAboutChangingSystemLocaleText"),
                            gettextTranslate("QuitAndChangeLocale"),
                            gettextTranslate("UseEnglishInstead"),
                            gettextTranslate("RememberSettingTest"),
                            SystemIcons.Exclamation);
                        // OK opens the regional settings control panel and ends the process with
                        // exit code 1. Any other answer returns false and keeps the registered
                        // language.
                        if (mbox.showMeModal() == DialogResult.OK)
                        {
                            System.Diagnostics.Process.Start(Environment.SystemDirectory + "\\control.exe", "intl.cpl,,3");
                            Environment.Exit(1);
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
            }

            return false;
        }

        public static void ClearQueryAboutChangingSystemLocaleMessageSaved()
        {
            MessageBoxWithCheckbox.clearAllRegKeys();
        }

    }
}
