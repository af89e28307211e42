// Stand-in for the maker's UnifiedTranslation library (Translator), which can't be had.
// Every lookup tries the session data first, then the unified database: the translation files
// (<name>.<culture>.resx) in the application's folder and below, loaded once on first use;
// in the lookup language, then in its parent cultures. Not found: null, or the alias where one is passed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnifiedTranslation
{
    public static class Translator
    {
        private static readonly Lazy<SessionTranslationData> unified = new Lazy<SessionTranslationData>(LoadUnifiedDatabase);

        public static string Translate(string key, bool shortTranslation, string alias, SessionTranslationData data, bool logMissing)
        {
            return Lookup(key, data) ?? alias;
        }

        public static string TranslateSession(string key, bool shortTranslation, string alias, SessionTranslationData data, Dictionary<string, string> arguments)
        {
            return ReplaceArguments(Lookup(key, data) ?? alias, arguments);
        }

        public static string TranslateSessionWithArgs(string key, Dictionary<string, string> arguments, SessionTranslationData data)
        {
            return ReplaceArguments(Lookup(key, data), arguments);
        }

        public static string TranslateInstructorFeedback(string key, Dictionary<string, string> arguments, SessionTranslationData data)
        {
            return ReplaceArguments(Lookup(key, data), arguments);
        }

        public static string TranslateEvent(string id, bool shortTranslation, string alias, SessionTranslationData data)
        {
            return Lookup(id, data) ?? (data == null ? null : data.EventName(id)) ?? alias;
        }

        public static string TranslateEventValue(string id, string value, bool shortTranslation, SessionTranslationData data)
        {
            return Lookup(id + "." + value, data);
        }

        public static string TranslateEventValueUnit(string id, SessionTranslationData data)
        {
            return TranslateUnit(data == null ? null : data.EventValueUnit(id), data);
        }

        public static string TranslateResponseValueUnit(string id, SessionTranslationData data)
        {
            return TranslateUnit(data == null ? null : data.ResponseValueUnit(id), data);
        }

        public static string TranslateResponse(string id, bool shortTranslation, SessionTranslationData data)
        {
            return (shortTranslation ? Lookup(id + ".Short", data) : null) ?? Lookup(id, data);
        }

        public static string TranslateResponseValue(string id, string value, bool shortTranslation, SessionTranslationData data)
        {
            return Lookup(id + "." + value, data);
        }

        public static string TranslateResponseMappingEnum(string id, string mappingEnum, bool shortTranslation, SessionTranslationData data)
        {
            return Lookup(id + "." + mappingEnum, data);
        }

        public static string TranslatePatientName(string name)
        {
            return Lookup(name, null);
        }

        public static string TranslatePatientNameById(string id)
        {
            return Lookup(id + ".Name", null);
        }

        public static string TranslatePatientShortDescription(string description)
        {
            return Lookup(description, null);
        }

        public static string TranslatePatientGroup(string group)
        {
            return Lookup(group, null);
        }

        public static string TranslatePatientIntroduction(string id)
        {
            return Lookup(id + ".Introduction", null);
        }

        public static string TranslatePatientGeneralLearningObjectives(string id)
        {
            return Lookup(id + ".GeneralLearningObjectives", null);
        }

        public static string TranslatePatientSpecificLearningObjectives(string id)
        {
            return Lookup(id + ".SpecificLearningObjectives", null);
        }

        public static string TranslateDrugName(string name)
        {
            return Lookup(name, null);
        }

        public static string TranslateDrug(string drugString)
        {
            return Lookup(drugString, null);
        }

        public static string TranslateDrug(string id, bool shortTranslation, string alias, SessionTranslationData data)
        {
            return Lookup(id, data) ?? alias;
        }

        public static string TranslateDrugRoute(string route, SessionTranslationData data)
        {
            return Lookup(route, data);
        }

        public static string TranslateFormattedDrugRouteWithValue(string route, string concentration, string dividend, string divisor,
            bool shortTranslation, SessionTranslationData data)
        {
            return (Lookup(route, data) ?? route) + " " + concentration + " " + dividend + "/" + divisor;
        }

        public static string TranslateFormattedDrugRouteWithFixedDose(string route, string dose, string dividend,
            bool shortTranslation, SessionTranslationData data)
        {
            return (Lookup(route, data) ?? route) + " " + dose + " " + dividend;
        }

        public static string TranslateFormattedDrugWithValue(string drugId, string routeId, string dose, string concentration,
            bool isStartedValid, bool hasStarted, int capTotalSeconds, bool shortTranslation, string alias, SessionTranslationData data)
        {
            string drug = Lookup(drugId, data) ?? alias;
            if (drug == null)
            {
                return null;
            }
            string text = drug + " " + dose + " (" + concentration + ") " + (Lookup(routeId, data) ?? routeId);
            if (isStartedValid)
            {
                string startedKey = hasStarted ? "Started" : "NotStarted";
                text += " " + (Lookup(startedKey, data) ?? startedKey);
            }
            if (capTotalSeconds > 0)
            {
                text += " " + (capTotalSeconds / 60) + ":" + (capTotalSeconds % 60).ToString("00");
            }
            return text;
        }

        public static string TranslatePresentation(string key, CultureInfo culture)
        {
            return Lookup(key, null, culture);
        }

        public static void SetWantedCulture(SessionTranslationData data, CultureInfo culture)
        {
            data.LookupLanguage = culture;
        }

        public static string TranslateXml(string xml, CultureInfo culture, SessionTranslationData data, List<string> elementNames)
        {
            XDocument document = XDocument.Parse(xml);
            foreach (XElement element in document.Descendants().Where(e => elementNames.Contains(e.Name.LocalName) && !e.HasElements))
            {
                string translated = Lookup(element.Value, data, culture);
                if (translated != null)
                {
                    element.Value = translated;
                }
            }
            return (document.Declaration == null ? "" : document.Declaration + Environment.NewLine) + document.ToString();
        }

        private static string Lookup(string key, SessionTranslationData data, CultureInfo culture = null)
        {
            if (key == null)
            {
                return null;
            }
            culture = culture ?? (data == null ? null : data.LookupLanguage) ?? CultureInfo.CurrentUICulture;
            for (CultureInfo lookup = culture; lookup.Name != ""; lookup = lookup.Parent)
            {
                string text = (data == null ? null : data.Find(key, lookup)) ?? unified.Value.Find(key, lookup);
                if (text != null)
                {
                    return text;
                }
            }
            return null;
        }

        private static string TranslateUnit(string unit, SessionTranslationData data)
        {
            if (unit == null)
            {
                return "";
            }
            return Lookup(unit, data) ?? unit;
        }

        private static string ReplaceArguments(string text, Dictionary<string, string> arguments)
        {
            if (text != null && arguments != null)
            {
                foreach (KeyValuePair<string, string> argument in arguments)
                {
                    text = text.Replace("{" + argument.Key + "}", argument.Value);
                }
            }
            return text;
        }

        private static SessionTranslationData LoadUnifiedDatabase()
        {
            var database = new SessionTranslationData();
            string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.resx", SearchOption.AllDirectories);
            foreach (string file in SessionTranslationData.FindTranslationFiles(files))
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    database.AddTranslationResource(file, stream);
                }
            }
            return database;
        }
    }
}
