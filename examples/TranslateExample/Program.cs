/*
 * Sets up assembly info and the culture from the start arguments, prints name and version, then
 * shows each argument beside its translation.
 */
using System;
using SapsCommonResources;

namespace TranslateExample
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            AssemblyInfo.Initialize();
            var lang = Translator.setCultureInfoFromStartArgs(args);
            Translator.QueryAboutChangingSystemLocale(lang);

            Console.WriteLine(AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.ProgramName) + " " + AssemblyInfo.GetAssemblyInfo(AssemblyInfoEnum.Version));
            foreach (string arg in args)
            {
                // Case-insensitive check, so arguments starting with lang= are skipped rather than
                // translated.
                if (!arg.ToLower().StartsWith("lang="))
                {
                    Console.WriteLine(arg + " -> " + Translator.gettextTranslate(arg));
                }
            }
        }
    }
}
