/* Shared by the native stand-ins: the UTF-16 strings Mono passes for CharSet.Unicode, as UTF-8.
   For a local path (localPath != 0) backslashes become '/', as Mono's MONO_IOMAP does for the
   managed file calls. The caller frees the result. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static char *utf8_from_utf16(const uint16_t *s, int localPath)
{
    size_t n = 0, o = 0;
    char *out;

    if (!s)
        return strdup("");
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    if (!out)
        return NULL;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];

        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;

        if (c == '\\' && localPath)
            out[o++] = '/';
        else if (c < 0x80)
            out[o++] = (char)c;
        else if (c < 0x800)
        {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}
