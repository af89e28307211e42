/*
 * Provides one shared session object that loads scenario resources, keeps the session language and
 * forwards text lookups to the translation library. Static helpers open a scenario zip with
 * SharpZipLib, find one entry by its name or by its name plus .cy8, decrypt .cy8 entries through
 * Simbox.Crypt, and return the content as text or bytes. The instance side keeps icon images,
 * comment scales and a SessionTranslationData object. LoadScenarioResources and
 * LoadScenarioResourcesFromDir fill these, and each raises a Resources change so bound UI re-reads
 * them. Every Translate method works from the translation data that SetSessionLanguage and the
 * last load left behind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Serialization;

using System.Linq;
using UnifiedTranslation;
using ICSharpCode.SharpZipLib.Zip;
using Simbox;


namespace SapsCommonResources
{
    public class SessionResources : INotifyPropertyChanged
    {
        /// <summary>
        /// Protected, so instances come from Get or a subclass; the starting session language is
        /// Translator.SpecificLocale.
        /// </summary>
        protected SessionResources()
        {
            SetSessionLanguage(new CultureInfo(Translator.SpecificLocale));
        }

        private static SessionResources instance;
        /// <summary>
        /// The first call creates the instance and later calls reuse it, so all callers share the
        /// images, comment scales and translation data.
        /// </summary>
        public static SessionResources Get()
        {
            if(instance == null)
            {
                instance = new SessionResources();
            }
            return instance;
        }

        /// <summary>
        /// Filled only by LoadScenarioResourcesFromDir from commentScale.txt; it is public, so
        /// callers read it directly.
        /// </summary>
        public Dictionary<string, string> CommentScales = new Dictionary<string, string>();
        /// <summary>
        /// Maps a file name to an image. Both load methods fill it, and each clears it first.
        /// </summary>
        private Dictionary<string, BitmapImage> images_ = new Dictionary<string, BitmapImage>();
        /// <summary>
        /// Holds the wanted culture and the loaded translation resources, and is passed to the
        /// Translator calls below.
        /// </summary>
        private SessionTranslationData sessionTranslationData = new SessionTranslationData();

        /// <summary>
        /// Zipfile should contain name.scenario.md and simstore.xml
        /// </summary>
        /// <param name="zipfile">File with md and simstore.xml, ScenarioPatient.xml</param>
        /// <returns></returns>
        public static string GetScenarioInfo(string zipfile)
        {
            // Null means no entry named ScenarioInfo.xml or ScenarioInfo.xml.cy8 was found;
            // otherwise leading and trailing whitespace is trimmed.
            string scenarioInfo = GetScenarioFileAsString(zipfile, "ScenarioInfo.xml");
            if (scenarioInfo != null)
                return scenarioInfo.Trim();
            else
                return null;
        }

        /// <summary>
        /// Zipfile should contain name.scenario.md and simstore.xml
        /// </summary>
        /// <param name="zipfile">File with md and simstore.xml, ScenarioPatient.xml</param>
        /// <returns></returns>
        public static string GetScenarioFileAsString(string zipfile)
        {
            // This calls the two-argument overload. For an encrypted Scenario.xml,
            // GetScenarioFileData has already dropped a 16-byte header before the text is trimmed
            // here.
            string scenarioFile = GetScenarioFileAsString(zipfile, "Scenario.xml");
            if (scenarioFile != null)
                return scenarioFile.Trim();
            else
                return null;
        }

        /// <summary>
        /// Zipfile should contain name.scenario.md and simstore.xml
        /// </summary>
        /// <param name="zipfile">File with md and simstore.xml, ScenarioPatient.xml</param>
        /// <returns></returns>
        public static string GetPatientFileAsString(string zipfile)
        {
            string scenarioPatientFile = GetScenarioFileAsString(zipfile, "ScenarioPatient.xml");
            if (scenarioPatientFile != null)
                return scenarioPatientFile.Trim();
            else
                return null;
        }

        /// <summary>
        /// Returns the entry at imagePath as raw bytes, decrypting it when it is stored with a .cy8
        /// suffix; returns null when no entry matches.
        /// </summary>
        public static byte[] GetScenarioImage(string zipFile, string imagePath)
        {
            return GetScenarioFileAsBytes(zipFile, imagePath);
        }

        /// <summary>
        /// Unlike GetPatientFileAsString, this returns the text untrimmed.
        /// </summary>
        public static string GetScenarioPatient(string zipfile)
        {
            return GetScenarioFileAsString(zipfile, "ScenarioPatient.xml");
        }

        public static string GetScenarioFileAsString(string zipfile, string filename)
        {
            // The type test guards the cast; a missing entry gives null.
            object data = SessionResources.GetScenarioFileData(zipfile, filename, true);
            if (data != null && data is string)
                return (string)data;
            else
                return null;
        }

        /// <summary>
        /// Reads the stream to its end into input and returns the count of real bytes. After each
        /// read, input is resized to hold iBufferMax bytes past the data. Example with 256: reading
        /// 256 gives a total of 256 and a size of 512; reading 100 more gives 356 and 612; a read
        /// of 0 stops and 356 is returned.
        /// </summary>
        private static int ReadAllBytesFromStream(Simbox.Crypt crypt, long iBufferMax, ref byte[] input)
        {
            int nTotalByte = 0;
            int nBytes;  // Number of bytes read from the current read operation
            byte[] tempBuffer = new byte[iBufferMax];  // Temporary evaluation buffer
            do
            {  // While we can read from the stream

               // Read bytes up to the end of the buffer or until the stream says to stop
                nBytes = crypt.Read(tempBuffer, 0, (int)iBufferMax);
                if (nBytes > 0)
                {
                    // Copy the read bytes to the destination buffer
                    Array.Copy(tempBuffer, 0, input, nTotalByte, nBytes);
                    nTotalByte += nBytes;
                    // Make sure we always have a reasonable amount of room to read the file
                    Array.Resize<byte>(ref input, nTotalByte + (int)iBufferMax);
                }
            } while (nBytes > 0);

            return nTotalByte;  // Total bytes read to the destination buffer
        }

        /// <summary>
        /// Returns null when no entry matches; otherwise returns the decrypted or stored bytes.
        /// </summary>
        public static byte[] GetScenarioFileAsBytes(string zipfile, string filename)
        {
            object data = SessionResources.GetScenarioFileData(zipfile, filename, false);
            if (data != null && data is byte[])
                return (byte[])data;
            else
                return null;
        }



        /// <summary>
        /// Opens the archive, reads the first entry that matches fileName or fileName.cy8 (ignoring
        /// case), and returns a string or a byte array depending on returnAsString.
        /// </summary>
        private static object GetScenarioFileData(string zipFile, string fileName, bool returnAsString)
        {
            // The using block disposes the archive even when a return inside the loop ends the
            // method early.
            using (ZipFile zf = new ZipFile(zipFile))
            {
                // An entry named simstore.xml.cy8 anywhere in the archive (ignoring case) marks it
                // as password-protected, so the password is set before any entry stream is opened.
                if (zf.FindEntry("simstore.xml.cy8", true) >= 0)
                    zf.Password = Util.GetZipPassword();

                // Only the first matching entry is read, because each branch returns from inside
                // the loop.
                foreach (ZipEntry entry in zf)
                {
                    // Match "ScenarioInfo.xml" or "LELearner.md.cy8".
                    if (entry.Name.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) ||
                        entry.Name.Equals(fileName + ".cy8", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A match on the .cy8 name goes through decryption; a plain name match is
                        // read as stored.
                        if (entry.Name.EndsWith(".cy8", StringComparison.InvariantCultureIgnoreCase)) // Is this an encrypted file?
                        {
                            object scenarioData = null;
                            using (Stream filestream = zf.GetInputStream(entry))
                            {
                                // Rewinds the entry stream to its start if it reports a nonzero
                                // position before decryption begins.
                                if (filestream.Position != 0)
                                    filestream.Position = 0;

                                // The output container is chosen up front: a StringBuilder for
                                // text, a MemoryStream for bytes.
                                if (returnAsString)
                                    scenarioData = new StringBuilder();
                                else
                                    scenarioData = new MemoryStream();

                                // DECODE
                                using (Crypt decodeStream = new Crypt(filestream, Crypt.Direction.Decrypt))
                                {
                                    // If the file is what I think it is, we need to toss it's first 16 bytes after it is decrypted
                                    if (fileName.ToLower().StartsWith("scenario.xml"))
                                    {
                                        // The first 16 decrypted bytes are discarded only when the
                                        // requested name starts with scenario.xml in lower case.
                                        // ScenarioInfo.xml and ScenarioPatient.xml lower to
                                        // scenarioinfo.xml and scenariopatient.xml, so they keep
                                        // those bytes. The loop repeats because Read may return
                                        // fewer bytes than asked for.
                                        byte[] tossedHeader = new byte[16];
                                        int accumulatedBytesSoFar = 0;
                                        while (accumulatedBytesSoFar < tossedHeader.Length)
                                        {
                                            int bytesThisRead = decodeStream.Read(tossedHeader, accumulatedBytesSoFar, tossedHeader.Length - accumulatedBytesSoFar);
                                            accumulatedBytesSoFar += bytesThisRead;
                                        }
                                    }

                                    if (returnAsString)
                                    {
                                        byte[] buffer = new byte[256];
                                        // ReadAllBytesFromStream grows the buffer beyond its
                                        // starting 256 bytes as needed and returns the count of
                                        // real bytes, so only that prefix is decoded as UTF-8.
                                        int read = ReadAllBytesFromStream(decodeStream, 256, ref buffer);
                                        (scenarioData as StringBuilder).Append(Encoding.UTF8.GetString(buffer, 0, read));
                                    }
                                    // On the text path FlushFinal runs after all reading. On the
                                    // byte path it runs before CopyTo drains the decrypted stream
                                    // into the MemoryStream.
                                    decodeStream.FlushFinal();
                                    if (!returnAsString)
                                        decodeStream.CopyTo(scenarioData as MemoryStream);
                                }
                            }
                            // END DECODE
                            if (returnAsString)
                                return (scenarioData as StringBuilder).ToString();
                            else
                            {
                                // ToArray copies only the written length of the MemoryStream.
                                return ((MemoryStream)scenarioData).ToArray();
                            }
                        }
                        else
                        {
                            // An unencrypted entry is first copied whole into memory, so text and
                            // byte results come from the same array.
                            using (Stream filestream = zf.GetInputStream(entry))
                            {
                                MemoryStream eventTranslationData = new MemoryStream();
                                filestream.CopyTo(eventTranslationData);

                                byte[] asBytes = eventTranslationData.ToArray();
                                if (returnAsString)
                                {
                                    // A leading EF BB BF is the UTF-8 byte order mark and is
                                    // dropped from text results. A file of exactly those three
                                    // bytes is not stripped, because the test needs more than
                                    // three bytes. Byte results keep the mark.
                                    if (asBytes.Length > 3 && asBytes[0] == 0xEF && asBytes[1] == 0xBB && asBytes[2] == 0xBF)
                                    {
                                        return Encoding.UTF8.GetString(asBytes, 3, asBytes.Length - 3);
                                    }
                                    else
                                    {
                                        return Encoding.UTF8.GetString(asBytes, 0, asBytes.Length);
                                    }
                                }
                                else
                                    return asBytes;
                            }
                        }
                    }
                }

                // Reached when no entry matched either name.
                return null;
            }
           
        }

        /// <summary>
        /// Looks an image up by file name only, as the load methods store it; an unknown name gives
        /// null instead of throwing.
        /// </summary>
        public BitmapImage GetImage(string name)
        {
            BitmapImage image = null;
            images_.TryGetValue(name, out image);
            return image;
        }

        /// <summary>
        /// The getter returns the shared singleton. Binding to Resources, together with the
        /// Resources change notifications, lets UI re-evaluate its lookups after a reload.
        /// </summary>
        public SessionResources Resources
        {
            get { return SessionResources.Get(); }
            // The assigned value is not stored; setting the property only raises the Resources
            // notification.
            set
            {
                NotifyPropertyChanged("Resources");
            }
        }

        /// <summary>
        /// Opens a zip and gets all the images in it signlines themselves.
        /// </summary>
        /// <param name="zipFile"></param>
        public void LoadScenarioResources(string zipFile)
        {
            // Images from any earlier load are dropped before the archive is read.
            images_.Clear();
            
            using (ZipFile zf = new ZipFile(zipFile))
            {
                List<ZipEntry> zipEntries = new List<ZipEntry>();
                // All entries are gathered into a list before any entry stream is opened.
                zipEntries.AddRange(zf.OfType<ZipEntry>());
                foreach (ZipEntry entry in zipEntries)
                {
                    // Backslashes are turned into slashes so both separator styles match the
                    // Icons/ prefix, compared ignoring case. Directory entries are skipped.
                    if (entry.Name.Replace("\\", "/").StartsWith("Icons/", StringComparison.InvariantCultureIgnoreCase) && !entry.IsDirectory)
                    {
                        using (var zStream = zf.GetInputStream(entry))
                        {
                            BitmapImage bi = new BitmapImage();
                            bi.BeginInit();
                            // OnLoad makes the image decode during EndInit, so it stays usable
                            // after the using block disposes the entry stream.
                            bi.CacheOption = BitmapCacheOption.OnLoad;
                            bi.StreamSource = zStream;
                            bi.EndInit();
                            // Keyed by file name without its folder, so Icons/a/x.png and
                            // Icons/b/x.png both map to x.png and the later one wins.
                            images_[Path.GetFileName(entry.Name)] = bi;
                        }
                    }
                }
            }
            // Raised once after all icons are read, so bound UI refreshes once.
            NotifyPropertyChanged("Resources");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with none attached the call does
        /// nothing.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Lets us force an update of the UI elements by the resource loader.
        /// </summary>
        public void ForceUpdate()
        {
            this.NotifyPropertyChanged("Resources");
        }

        /// <summary>
        /// Sets the session wants
        /// </summary>
        /// <param name="language"></param>
        public void SetSessionLanguage(CultureInfo language)
        {
            // Translator stores the wanted culture in the session translation data, which the
            // Translate methods below read.
            UnifiedTranslation.Translator.SetWantedCulture(this.sessionTranslationData, language);
        }

        public CultureInfo GetSessionLanguage()
        {
            return this.sessionTranslationData.LookupLanguage;
        }

        /// <summary>
        /// Builds the language menu and returns the index to preselect. Entries come in this order:
        /// the scenario default, then the alternatives, then languages named by translation files
        /// in the zip that are not already listed. The index is the first exact match with
        /// CurrentUICulture, else the first with the same two-letter code, else the
        /// Translator.DrugAliasLocation entry. When the UI culture did not match, a placeholder for
        /// Translator.SpecificLocale is inserted at 0 and the index moves up by one, or becomes 1
        /// if nothing matched at all.
        /// </summary>
        public int GetLanguageMenuItems(string scenarioDefaultLanguage, IEnumerable<string> scenarioAlternativeLanguages,
            string zipFile,
            ref List<KeyValuePair<string, string>> items)
        {
            int lookupItemIndex = -1;
            // items is cleared here and later replaced by a new list, so a caller still holding
            // the old list reference sees it empty.
            items.Clear();

            // Always translated into the default language of the session, expressed from the user's perspective
            var cultures = new List<KeyValuePair<string, string>>();
            {
                // This is how default locale is set. The local has the first shot.
                var locale = scenarioDefaultLanguage;
                // The default language goes first. A name that is not a valid culture throws from
                // the CultureInfo constructor, since only the translation-file loop catches
                // exceptions.
                cultures.Add(new KeyValuePair<string, string>(locale, new CultureInfo(locale).NativeName));
            }

            if (scenarioAlternativeLanguages != null)
            {
                foreach (string nameOfLanguage in scenarioAlternativeLanguages)
                {
                    var lang = new KeyValuePair<string, string>(nameOfLanguage, new CultureInfo(nameOfLanguage).NativeName);
                    cultures.Add(lang);
                }
            }

            // Find the translation files available in the data
            List<string> translationFiles;
            using (ZipFile zf = new ZipFile(zipFile))
            {
                var entryNames = new List<string>();
                foreach (ZipEntry entry in zf)
                {
                    entryNames.Add(entry.Name);
                }
                // Only the entry names are read from the archive; SessionTranslationData picks the
                // translation files among them.
                translationFiles = SessionTranslationData.FindTranslationFiles(entryNames.ToArray());
            }
            foreach (var file in translationFiles)
            {
                try
                {
                    var fname = Path.GetFileNameWithoutExtension(file);
                    // The language is the text after the last dot of the name without its
                    // extension. For example, strings.de-DE.po gives strings.de-DE and then de-DE.
                    // A name with no dot is used whole.
                    var lang = fname.Substring(fname.LastIndexOf(".") + 1);
                    // Skips languages already listed, ignoring case. A suffix that is not a known
                    // culture makes CultureInfo throw, and the empty catch skips that file.
                    if (cultures.Where(l => l.Key.ToLowerInvariant().Equals(lang.ToLowerInvariant())).Count() == 0)
                    {
                        cultures.Add(new KeyValuePair<string, string>(lang, new CultureInfo(lang).NativeName));
                    }
                }
                catch (Exception) { }
            }

            items = cultures;

            bool hasMatch = false;
            // Look for exact matches, which may include country specific ones
            lookupItemIndex = -1;
            hasMatch = false;
            // First pass uses full culture equality, so en-US matches only en-US.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                CultureInfo locale = new CultureInfo(item.Key); // Is country specific

                if (CultureInfo.CurrentUICulture.Equals(locale))
                {
                    lookupItemIndex = i;
                    hasMatch = true;
                    break;
                }
            }

            // If a wanted match was not found, match only use the two letter identifier from the CurrentUICulture. This is to get anything but regional before the fallback language is applied.
            if (lookupItemIndex == -1)
            {
                // Second pass compares two-letter codes, so a UI culture of en-GB matches an en-US
                // or en item.
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    CultureInfo locale = new CultureInfo(item.Key); // Is country specific
                    if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals(locale.TwoLetterISOLanguageName))
                    {
                        lookupItemIndex = i;
                        hasMatch = true;
                        break;
                    }
                }
            }

            // Unless the context of the UI is set, we default to the fallback language of the presentation at this point (for example Turkish).
            // If none of the above matched, we end up with fallback-fallback English for the tool-tips and menues.
            if (lookupItemIndex == -1)
            {
                // Third pass picks the Translator.DrugAliasLocation culture but leaves hasMatch
                // false, so the placeholder is still inserted.
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    CultureInfo locale = new CultureInfo(item.Key); // Is country specific
                    if (Translator.DrugAliasLocation.Equals(locale))
                    {
                        lookupItemIndex = i;
                        // hasMatch is NOT set to true
                        break;
                    }
                }
            }

            // Negative index means exactly what we wanted, when zero or more means something else is was used..
            // and extra entry must be inserted to make it very clear in the UI

            if (!hasMatch)
            {
                // Add the current preset culture as the first item
                items.Insert(0, new KeyValuePair<string, string>(Translator.SpecificLocale, new CultureInfo(Translator.Locale).NativeName + " (" + Translator.gettextTranslate("LocaleNotSupported", false) + ")"));
                // If o-indexed item was selected, a zero and onde to the index is not the menu.
                if (lookupItemIndex != -1)
                {
                    // Example: items are [nb-NO, tr-TR], the UI culture is de-DE and
                    // DrugAliasLocation is tr-TR. The first two passes fail and the third finds 1;
                    // the placeholder goes to 0 and the index becomes 2, still pointing at tr-TR.
                    lookupItemIndex++;
                }
            }

            // Reached only when nothing matched. The placeholder is then at 0, so index 1 is the
            // scenario default language.
            if (lookupItemIndex == -1)
            {
                lookupItemIndex = 1;
            }

            return lookupItemIndex;
        }

        /// <summary>
        /// Returns false when fileIn is missing or any later step throws; otherwise writes the
        /// translated XML to fileOut and returns true.
        /// </summary>
        public bool TranslatePatientFile(string fileIn, string fileOut)
        {
            if (!File.Exists(fileIn))
            {
                return false;
            }

            try
            {
                // An existing output file is deleted first, so a failure while reading or
                // translating leaves no output file.
                if (File.Exists(fileOut))
                {
                    File.Delete(fileOut);
                }

                string xmlContent = File.ReadAllText(fileIn);
                // The element names LearnerBrief and Name are passed to TranslateXml as a list,
                // together with the session translation data.
                xmlContent = UnifiedTranslation.Translator.TranslateXml(xmlContent, null, sessionTranslationData,
                    new List<string>(new string[] { "LearnerBrief", "Name" }));

                StreamWriter newFile = File.CreateText(fileOut);
                newFile.Write(xmlContent);
                newFile.Close();

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This wrapper and most of those below report success as a non-null result and pass the
        /// session translation data, so the text follows the session language; translated is null
        /// on failure.
        /// </summary>
        public bool TranslateEvent(string orig, string alias, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateEvent(orig, false, alias, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Formats drugadmin with formatted concentration from the drug label
        /// </summary>
        /// <param name="drugId"></param>
        /// <param name="routeId"></param>
        /// <param name="dose"></param>
        /// <param name="concentration"></param>
        /// <param name="isStartedValid"></param>
        /// <param name="hasStarted"></param>
        /// <param name="capTotalSeconds"></param>
        /// <param name="alias"></param>
        /// <param name="translated"></param>
        /// <returns></returns>
        public bool TranslateFormattedDrug(string drugId, string routeId, string dose, string concentration,
            bool isStartedValid, bool hasStarted, int capTotalSeconds,
            string alias, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateFormattedDrugWithValue(drugId, routeId, dose, concentration,
                isStartedValid, hasStarted, capTotalSeconds, false,
                alias, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateDrug(string orig, string alias, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateDrug(orig, false, alias, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateDrugRoute(string route, string conc, string dividend, string divisor, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateFormattedDrugRouteWithValue(route, conc, dividend, divisor, false, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateDrugRoute(string route, string dose, string dividend, out string translated)
        {

            translated = UnifiedTranslation.Translator.TranslateFormattedDrugRouteWithFixedDose(route, dose, dividend, false, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateDrugRoute(string route, out string translated)
        {

            translated = UnifiedTranslation.Translator.TranslateDrugRoute(route, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike most wrappers, an empty string also returns false, so a missing unit and an empty
        /// unit look the same to the caller.
        /// </summary>
        public bool TranslateEventValueUnit(string eventName, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateEventValueUnit(eventName, this.sessionTranslationData);
            if (translated != null && translated != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateEventValue(string eventName, string eventValue, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateEventValue(eventName, eventValue, false, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateResponseValue(string responseName, string responseValue, bool shortTranslation, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateResponseValue(responseName, responseValue, shortTranslation, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the unit for the response.
        /// Returns empty if it has no unit.
        /// </summary>
        /// <param name="responseId">The id of the response</param>
        /// <returns></returns>
        public bool TranslateResponseValueUnit(string responseId, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateResponseValueUnit(responseId,this.sessionTranslationData);
            // As with event units, an empty unit counts as failure here.
            if (translated != null && translated != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool TranslateResponse(string paramId, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateResponse(paramId, false, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateResponse(string paramId, bool shortTranslation, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateResponse(paramId, shortTranslation, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Translate(string orig, string alias, out string translated)
        {
            translated = UnifiedTranslation.Translator.Translate(orig, false, alias, this.sessionTranslationData, true);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateSessionWithArgs(string orig, Dictionary<string, string> arguments, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateSessionWithArgs(orig, arguments, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateInstructorFeedback(string orig, Dictionary<string, string> arguments, out string translated)
        {
            translated = UnifiedTranslation.Translator.TranslateInstructorFeedback(orig, arguments, this.sessionTranslationData);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslatePresentation(string key, out string translated)
        {
            // Only the lookup language is passed here, not the loaded session translation data.
            translated = UnifiedTranslation.Translator.TranslatePresentation(key, this.sessionTranslationData.LookupLanguage);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool TranslateSession(string key, out string translated)
        {
            // Passes false and two nulls along with the session data, where Translate passes an
            // alias and true.
            translated = UnifiedTranslation.Translator.TranslateSession(key, false, null, this.sessionTranslationData, null);
            if (translated != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Forwards the units to the session translation data that the Translate calls use.
        /// </summary>
        public void SetResponseValueUnits(Dictionary<string, string> units)
        {
            this.sessionTranslationData.SetResponseValueUnits(units);
        }

        public void SetEventValueUnits(Dictionary<string, string> units)
        {
            this.sessionTranslationData.SetEventValueUnits(units);
        }

        public void AddCustomEventValueUnit(string eventId, string unit)
        {
            this.sessionTranslationData.AddCustomEventValueUnit(eventId, unit);
        }

        /// <summary>
        /// If a scenarioDir is provied, this directory is scanned for resources
        /// </summary>
        /// <param name="scenarioDir"></param>
        public void LoadScenarioResourcesFromDir(string scenarioDir)
        {
            // commentScale.txt holds semicolon-separated key;value pairs. For example,
            // 1;Poor;2;Good gives {1: Poor, 2: Good}.
            var file = System.IO.Path.Combine(scenarioDir, "commentScale.txt");
            this.CommentScales.Clear();
            if (File.Exists(file))
            {
                var commentScale = File.ReadAllText(file);
                string[] scales = commentScale.Split(new char[] { ';' });
                // Integer division drops an unpaired trailing item, so 1;Poor;2 gives only {1:
                // Poor}. A repeated key makes Dictionary.Add throw.
                for (var i = 0; i < scales.Length / 2; i++)
                {
                    CommentScales.Add(scales[i * 2], scales[i * 2 + 1]);
                }
            }

            // Images are replaced as in LoadScenarioResources, but from the Icons folder on disk,
            // keyed by file name.
            images_.Clear();
            var iconsDir = System.IO.Path.Combine(scenarioDir, "Icons");
            if (Directory.Exists(iconsDir))
            {
                foreach (var iconFile in Directory.GetFiles(iconsDir))
                {
                    if (File.Exists(iconFile))
                    {
                        try
                        {
                            MemoryStream ms;
                            using (FileStream fs = File.OpenRead(iconFile))
                            {
                                ms = new MemoryStream();
                                ms.SetLength(fs.Length);
                                // SetLength sizes the MemoryStream so that GetBuffer exposes a
                                // buffer of the file's length to read into. The stream stays at
                                // position 0 for the image.
                                fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                            }
                            BitmapImage bi = new BitmapImage();
                            bi.BeginInit();
                            // The MemoryStream is not disposed, so it stays available to the
                            // image. An icon that fails to read or decode is skipped by the empty
                            // catch, and the loop continues.
                            bi.StreamSource = ms;
                            bi.EndInit();
                            images_[Path.GetFileName(iconFile)] = bi;
                        }
                        catch { }
                    }
                }
            }

            // The translation data is emptied before reloading, so resources from a previous
            // scenario do not mix with this one.
            this.sessionTranslationData.Clear();
            // Searches every subfolder. The same file list feeds the searches for event standards,
            // their translations and general translations.
            var all_files = Directory.GetFiles(scenarioDir, "*", SearchOption.AllDirectories);
            var ses_files = SessionTranslationData.FindEventStandardFiles(all_files);
            foreach (string event_standard_file in ses_files) // Typically one..
            {
                if (File.Exists(event_standard_file))
                {
                    MemoryStream ms;
                    using (FileStream fs = File.OpenRead(event_standard_file))
                    {
                        ms = new MemoryStream();
                        ms.SetLength(fs.Length);
                        fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                    }
                    // Each event standard is added before its own translations, which are then
                    // found by matching them against that standard file.
                    this.sessionTranslationData.AddEventStandardFromStream(event_standard_file, ms);

                    // Translation are loaded mainly for surveys. This will translate most events.
                    var ses_translations = SessionTranslationData.FindEventStandardTranslations(all_files, event_standard_file);
                    foreach (string session_translation in ses_translations)
                    {
                        if (File.Exists(session_translation))
                        {
                            using (FileStream fs = File.OpenRead(session_translation))
                            {
                                ms = new MemoryStream();
                                ms.SetLength(fs.Length);
                                fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                            }
                            this.sessionTranslationData.AddEventStandardTranslationResource(session_translation, ms);
                        }
                    }
                }
            }

            // Read all translations, then event standard (and translations for this). This way, we can use the event standard translations if they are there
            var trans_files = SessionTranslationData.FindTranslationFiles(all_files);
            foreach (string translation_file in trans_files)
            {
                if (File.Exists(translation_file))
                {
                    MemoryStream ms;
                    using (FileStream fs = File.OpenRead(translation_file))
                    {
                        ms = new MemoryStream();
                        ms.SetLength(fs.Length);
                        fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
                    }
                    // Each translation file is buffered in memory and handed over together with
                    // its path.
                    this.sessionTranslationData.AddTranslationResource(translation_file, ms);
                }
            }

            // One notification after all resource kinds are loaded lets bound UI refresh once.
            this.NotifyPropertyChanged("Resources");
        }

        /// <summary>
        /// Downloads an file from the given url and stores it into in the given local file
        /// </summary>
        /// <param name="url">Url of the file to be downloaded</param>
        /// <param name="file">Local file where the file will be stored</param>
        public static void GetURLFile(string url, string file)
        {
            // Create a new WebClient using which the downloading can be done
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                // Use for downloading this method DownloadFile() which takes the Url and a filepath as parameter
                client.DownloadFile(url, file);
            }
        }
    }


}
