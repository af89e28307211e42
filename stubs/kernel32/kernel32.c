/*
 * Stand-in for Windows' kernel32.dll under Mono on Linux: only GetSystemDefaultLangID,
 * which Translator.GetSystemLocale and QueryAboutChangingSystemLocale call.
 * It answers the Windows language id of the system locale read from LC_ALL, else LANG.
 */
#include <stdlib.h>
#include <string.h>

unsigned short GetSystemDefaultLangID(void)
{
    const char *locale = getenv("LC_ALL");
    if (locale == NULL || *locale == '\0')
    {
        locale = getenv("LANG");
    }
    if (locale == NULL)
    {
        return 0x0409;
    }
    if (strncmp(locale, "zh_TW", 5) == 0)
    {
        return 0x0404;
    }
    if (strncmp(locale, "zh", 2) == 0)
    {
        return 0x0804;
    }
    if (strncmp(locale, "ja", 2) == 0)
    {
        return 0x0411;
    }
    if (strncmp(locale, "ko", 2) == 0)
    {
        return 0x0412;
    }
    if (strncmp(locale, "ru", 2) == 0)
    {
        return 0x0419;
    }
    return 0x0409;
}
