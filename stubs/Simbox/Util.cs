// Stand-in for the Simbox SDK's Util, which can't be had: the password of scenario zips
// that hold simstore.xml.cy8 is this stand-in's own constant.
namespace Simbox
{
    public static class Util
    {
        private const string ZipPassword = "SapsCommonResources stand-in zip password";

        public static string GetZipPassword()
        {
            return ZipPassword;
        }
    }
}
