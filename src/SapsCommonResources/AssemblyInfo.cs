using System;
using System.IO;
using System.Reflection;

namespace SapsCommonResources
{
    public enum AssemblyInfoEnum
    {
        ProgramName,
        Description,
        Copyright,
        InternalName,
        Version,
        BuildDate,
    }

    public static class AssemblyInfo
    {
        private const string Unknown = "Unknown";

        private static bool initialized = false;

        private static string programName = Unknown;
        private static string description = Unknown;
        private static string copyright = Unknown;
        private static string internalName = "saps";
        private static string version = Unknown;
        private static string buildDate = Unknown;

        public static string GetAssemblyInfo(AssemblyInfoEnum info)
        {
            if (!initialized)
            {
                throw new System.ApplicationException("AssemblyInfo has not been initialized");
            }

            switch (info)
            {
                case AssemblyInfoEnum.ProgramName:
                    return programName;

                case AssemblyInfoEnum.Description:
                    return description;

                case AssemblyInfoEnum.Copyright:
                    return copyright;

                case AssemblyInfoEnum.InternalName:
                    return internalName;

                case AssemblyInfoEnum.Version:
                    return version;

                case AssemblyInfoEnum.BuildDate:
                    return buildDate;
            }

            throw new System.ApplicationException("Unable to get information about " + info.ToString());
        }

        public static void Initialize()
        {
            Assembly currentAssembly = System.Reflection.Assembly.GetEntryAssembly();
            object[] attributes = currentAssembly.GetCustomAttributes(true);

            foreach (object attribute in attributes)
            {
                if (attribute is AssemblyTitleAttribute)
                {
                    programName = (attribute as AssemblyTitleAttribute).Title;
                }
                else if (attribute is AssemblyDescriptionAttribute)
                {
                    description = (attribute as AssemblyDescriptionAttribute).Description;
                }
                else if (attribute is AssemblyCopyrightAttribute)
                {
                    copyright = (attribute as AssemblyCopyrightAttribute).Copyright;
                }
            }

            Version currentVersion = currentAssembly.GetName().Version;

            var fileInfo = new FileInfo(currentAssembly.Location);
            var creationDate = fileInfo.CreationTime;
            buildDate = creationDate.ToShortDateString() + " " + creationDate.ToShortTimeString();

            var assemblyLoc = Path.GetDirectoryName(currentAssembly.Location);
            string versionFile = assemblyLoc + Path.DirectorySeparatorChar + "ver.txt";
            if (File.Exists(versionFile))
            {
                using (var sr = new StreamReader(versionFile))
                {
                    version = sr.ReadLine();
                }
            }
            else
            {
                version = currentVersion.Major.ToString() + "." + currentVersion.Minor.ToString();
            }

            initialized = true;
        }
    }
}
