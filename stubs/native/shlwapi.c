/* Stand-in for shlwapi.dll: PathRelativePathTo (Revision.cs; makes file paths relative to the
 * project folder) and StrCmpLogicalW (API.cs; natural-order compare). Strings are UTF-16
 * (CharSet.Unicode). Paths may use '/' or '\' (MONO_IOMAP); the relative path is written the
 * Windows way, ".\sub\file" or "..\other\file" with backslashes, so the callers can cut the leading
 * ".\" and combine the rest with the project folder. Names compare case-sensitively, as they do on
 * this file system. */
#include <stdint.h>

#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define MAX_PATH 260

typedef struct
{
    const uint16_t *s;
    int len;
} Part;

static int is_sep(uint16_t c)
{
    return c == '/' || c == '\\';
}

/* Splits a path into its non-empty components. */
static int split(const uint16_t *path, Part *parts, int max)
{
    int n = 0;

    while (*path)
    {
        while (is_sep(*path))
            path++;
        if (!*path)
            break;
        if (n == max)
            return -1;
        parts[n].s = path;
        while (*path && !is_sep(*path))
            path++;
        parts[n].len = (int)(path - parts[n].s);
        n++;
    }
    return n;
}

/* The root a path starts from: "/" (or "\"), "X:" with its separator, "\\server\share", or none. */
static int root_length(const uint16_t *p, int *skipParts)
{
    *skipParts = 0;
    if (is_sep(p[0]) && is_sep(p[1]))
    {
        *skipParts = 2;
        return 2;
    }
    if (is_sep(p[0]))
        return 1;
    if (p[0] && p[1] == ':')
    {
        *skipParts = 1;
        return 2;
    }
    return 0;
}

static int same_part(Part a, Part b)
{
    if (a.len != b.len)
        return 0;
    for (int i = 0; i < a.len; i++)
        if (a.s[i] != b.s[i])
            return 0;
    return 1;
}

int PathRelativePathTo(uint16_t *pszPath, const uint16_t *pszFrom, uint32_t dwAttrFrom,
                       const uint16_t *pszTo, uint32_t dwAttrTo)
{
    Part from[MAX_PATH], to[MAX_PATH];
    int nFrom, nTo, skipFrom, skipTo, rootFrom, rootTo, common, o = 0;

    (void)dwAttrTo;
    if (!pszPath || !pszFrom || !pszTo)
        return 0;
    pszPath[0] = 0;

    rootFrom = root_length(pszFrom, &skipFrom);
    rootTo = root_length(pszTo, &skipTo);
    nFrom = split(pszFrom, from, MAX_PATH);
    nTo = split(pszTo, to, MAX_PATH);
    if (nFrom < 0 || nTo < 0)
        return 0;

    /* A file starts from the folder that holds it. */
    if (!(dwAttrFrom & FILE_ATTRIBUTE_DIRECTORY) && nFrom > 0)
        nFrom--;

    /* Both paths must start from the same root (the same drive, share or '/'). */
    if (rootFrom == 0 || rootFrom != rootTo || skipFrom != skipTo || nFrom < skipFrom || nTo < skipTo)
        return 0;
    for (int i = 0; i < skipFrom; i++)
        if (!same_part(from[i], to[i]))
            return 0;

    common = skipFrom;
    while (common < nFrom && common < nTo && same_part(from[common], to[common]))
        common++;

    if (common == nFrom)
        pszPath[o++] = '.';
    else
        for (int i = common; i < nFrom; i++)
        {
            if (o + 3 >= MAX_PATH)
                return 0;
            if (i > common)
                pszPath[o++] = '\\';
            pszPath[o++] = '.';
            pszPath[o++] = '.';
        }

    for (int i = common; i < nTo; i++)
    {
        if (o + 1 + to[i].len >= MAX_PATH)
            return 0;
        pszPath[o++] = '\\';
        for (int k = 0; k < to[i].len; k++)
            pszPath[o++] = to[i].s[k];
    }
    pszPath[o] = 0;
    return 1;
}

static uint16_t lower(uint16_t c)
{
    if (c >= 'A' && c <= 'Z')
        return c + ('a' - 'A');
    if ((c >= 0xC0 && c <= 0xDE && c != 0xD7))
        return c + 0x20;
    return c;
}

static int is_digit(uint16_t c)
{
    return c >= '0' && c <= '9';
}

/* Runs of digits compare by their value ("abc2" before "abc11"), the rest ignoring case. */
int StrCmpLogicalW(const uint16_t *x, const uint16_t *y)
{
    while (*x && *y)
    {
        if (is_digit(*x) && is_digit(*y))
        {
            const uint16_t *ex, *ey;
            int lx, ly;

            while (*x == '0' && is_digit(x[1]))
                x++;
            while (*y == '0' && is_digit(y[1]))
                y++;
            for (ex = x; is_digit(*ex); ex++)
                ;
            for (ey = y; is_digit(*ey); ey++)
                ;
            lx = (int)(ex - x);
            ly = (int)(ey - y);
            if (lx != ly)
                return lx < ly ? -1 : 1;
            for (; x < ex; x++, y++)
                if (*x != *y)
                    return *x < *y ? -1 : 1;
            continue;
        }

        if (lower(*x) != lower(*y))
            return lower(*x) < lower(*y) ? -1 : 1;
        x++;
        y++;
    }
    if (*x)
        return 1;
    if (*y)
        return -1;
    return 0;
}
