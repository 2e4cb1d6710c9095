/* Stand-in for mpr.dll: WNetAddConnection2 / WNetCancelConnection2 (NetworkConnection.cs). A
 * "share" is a folder on this machine: connecting succeeds when the remote name names an existing
 * folder that can be written to ('\' read as '/', as MONO_IOMAP does for the managed copies that
 * follow), else it returns the Windows error code. User name and password are not needed here.
 * Strings are ANSI in the declarations, which Mono passes as UTF-8. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_ACCESS_DENIED 5
#define ERROR_BAD_NET_NAME 67
#define ERROR_INVALID_PARAMETER 87

/* NETRESOURCE, as NetResource in NetworkConnection.cs lays it out. */
typedef struct
{
    int32_t scope;
    int32_t type;
    int32_t displayType;
    int32_t usage;
    const char *localName;
    const char *remoteName;
    const char *comment;
    const char *provider;
} NetResource;

int WNetAddConnection2(const NetResource *netResource, const char *password, const char *username, int flags)
{
    struct stat st;
    char *path;
    int result = 0;

    (void)password;
    (void)username;
    (void)flags;
    if (!netResource || !netResource->remoteName || !netResource->remoteName[0])
        return ERROR_INVALID_PARAMETER;

    path = strdup(netResource->remoteName);
    if (!path)
        return ERROR_INVALID_PARAMETER;
    for (char *p = path; *p; p++)
        if (*p == '\\')
            *p = '/';

    if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
        result = ERROR_BAD_NET_NAME;
    else if (access(path, W_OK | X_OK) != 0)
        result = ERROR_ACCESS_DENIED;
    free(path);
    return result;
}

int WNetCancelConnection2(const char *name, int flags, int force)
{
    (void)name;
    (void)flags;
    (void)force;
    return 0;
}
