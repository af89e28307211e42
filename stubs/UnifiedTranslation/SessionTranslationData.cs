// Stand-in for the maker's UnifiedTranslation library (SessionTranslationData), which can't be had.
// It holds the translations of a session, read from .resx files named <name>.<culture>.resx,
// the event names and units of an event standard (<name>.EventStandard.xml) and the unit tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnifiedTranslation
{
    public class SessionTranslationData
    {
        private readonly Dictionary<string, Dictionary<string, string>> translations =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> eventNames = new Dictionary<string, string>();
        private readonly Dictionary<string, string> eventStandardUnits = new Dictionary<string, string>();
        private Dictionary<string, string> responseValueUnits = new Dictionary<string, string>();
        private Dictionary<string, string> eventValueUnits = new Dictionary<string, string>();

        public CultureInfo LookupLanguage
        {
            get;
            set;
        }

        public static List<string> FindTranslationFiles(string[] files)
        {
            return files.Where(file => file.EndsWith(".resx", StringComparison.OrdinalIgnoreCase) && CultureOf(file) != null).ToList();
        }

        public static List<string> FindEventStandardFiles(string[] files)
        {
            return files.Where(file => file.EndsWith(".EventStandard.xml", StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public static List<string> FindEventStandardTranslations(string[] files, string eventStandardFile)
        {
            string prefix = Path.GetFileNameWithoutExtension(eventStandardFile) + ".";
            return FindTranslationFiles(files).Where(file => Path.GetFileName(file).StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        public void Clear()
        {
            this.translations.Clear();
            this.eventNames.Clear();
            this.eventStandardUnits.Clear();
        }

        public void AddTranslationResource(string name, Stream stream)
        {
            string culture = CultureOf(name).Name;
            Dictionary<string, string> strings;
            if (!this.translations.TryGetValue(culture, out strings))
            {
                strings = new Dictionary<string, string>();
                this.translations[culture] = strings;
            }
            foreach (XElement data in XDocument.Load(stream).Root.Elements("data"))
            {
                if (data.Attribute("type") == null && data.Element("value") != null)
                {
                    strings[(string)data.Attribute("name")] = data.Element("value").Value;
                }
            }
        }

        public void AddEventStandardTranslationResource(string name, Stream stream)
        {
            this.AddTranslationResource(name, stream);
        }

        public void AddEventStandardFromStream(string name, Stream stream)
        {
            foreach (XElement evt in XDocument.Load(stream).Root.Elements("Event"))
            {
                string id = (string)evt.Attribute("Id");
                this.eventNames[id] = (string)evt.Attribute("Name");
                if (evt.Attribute("Unit") != null)
                {
                    this.eventStandardUnits[id] = (string)evt.Attribute("Unit");
                }
            }
        }

        public void SetResponseValueUnits(Dictionary<string, string> units)
        {
            this.responseValueUnits = new Dictionary<string, string>(units);
        }

        public void SetEventValueUnits(Dictionary<string, string> units)
        {
            this.eventValueUnits = new Dictionary<string, string>(units);
        }

        public void AddCustomEventValueUnit(string eventId, string unit)
        {
            this.eventValueUnits[eventId] = unit;
        }

        internal string Find(string key, CultureInfo culture)
        {
            Dictionary<string, string> strings;
            string text;
            if (this.translations.TryGetValue(culture.Name, out strings) && strings.TryGetValue(key, out text))
            {
                return text;
            }
            return null;
        }

        internal string EventName(string id)
        {
            string name;
            return this.eventNames.TryGetValue(id, out name) ? name : null;
        }

        internal string EventValueUnit(string id)
        {
            string unit;
            if (this.eventValueUnits.TryGetValue(id, out unit) || this.eventStandardUnits.TryGetValue(id, out unit))
            {
                return unit;
            }
            return null;
        }

        internal string ResponseValueUnit(string id)
        {
            string unit;
            return this.responseValueUnits.TryGetValue(id, out unit) ? unit : null;
        }

        private static CultureInfo CultureOf(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            int dot = name.LastIndexOf('.');
            if (dot < 0 || dot == name.Length - 1)
            {
                return null;
            }
            try
            {
                return new CultureInfo(name.Substring(dot + 1));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
