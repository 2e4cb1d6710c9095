/* Stand-in for SFTP.dll (the SFTP class in SFTP.cs, through its Native imports), on Debian's
 * libssh2: password authentication; one session is kept from Connect to Disconnect for the
 * browsing calls (FetchDirListing/ReturnDirListing, Rename, MakeDir), while Upload opens a session
 * of its own, tells the progress callback which file starts and stops when it or isCancelled says
 * so. Cdecl; UTF-16 strings where the import says CharSet.Unicode, UTF-8 for GetError. The error
 * codes are libssh2's (SFTP.cs reconnects on -7 and -30). Local paths read '\' as '/', as
 * MONO_IOMAP does for the managed file calls. The server's host key is not checked.
 * Mono stops threads for its garbage collector with signals, which cut short libssh2's own waits
 * on the socket; so the sessions are non-blocking and the waits are made here, again after each
 * signal. */
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>
#include <libssh2.h>
#include <libssh2_sftp.h>
#include "utf16.h"

typedef int (*SFTPDLLProgress)(int fileOn);
typedef int (*IsCancelledDelegate)(void);

/* SFTP_FINFOW in Uploading.cs: 512 UTF-16 characters, a 4-byte BOOL and the modified time. */
typedef struct
{
    uint16_t name[512];
    int32_t isDir;
    uint32_t mtime;
} SFTP_FINFOW;

typedef struct
{
    int sock;
    LIBSSH2_SESSION *session;
    LIBSSH2_SFTP *sftp;
} Conn;

typedef struct
{
    char *name;
    int isDir;
    uint32_t mtime;
} Entry;

/* The error of the last failed call on this thread, for GetError. */
static __thread char lastError[256];
static __thread int lastCode;

static Conn browse = {-1, NULL, NULL};

/* Repeats a libssh2 call while it would block, returning an int or a pointer. */
#define CALL(c, rc, expr) while (((rc) = (expr)) == LIBSSH2_ERROR_EAGAIN) wait_socket(c)
#define CALL_PTR(c, ptr, expr) \
    while (!((ptr) = (expr)) && libssh2_session_last_errno((c)->session) == LIBSSH2_ERROR_EAGAIN) wait_socket(c)
static Entry *entries;
static uint32_t entryCount;

static void set_error(int code, const char *fmt, ...)
{
    va_list ap;

    va_start(ap, fmt);
    vsnprintf(lastError, sizeof lastError, fmt, ap);
    va_end(ap);
    lastCode = code;
}

static const char *sftp_status_text(unsigned long status)
{
    static const char *texts[] = {
        "ok", "end of file", "no such file", "permission denied", "failure", "bad message",
        "no connection", "connection lost", "operation unsupported", "invalid handle",
        "no such path", "file already exists", "write protected", "no media",
        "no space on file system", "quota exceeded", "unknown principal", "lock conflict",
        "directory not empty", "not a directory", "invalid file name", "link loop"};

    if (status < sizeof texts / sizeof texts[0])
        return texts[status];
    return "unknown SFTP error";
}

/* Takes the session's last error; an SFTP status from the server is named in the message. */
static void set_session_error(Conn *c, const char *what, const char *path)
{
    char *msg = NULL;
    int code = c->session ? libssh2_session_last_error(c->session, &msg, NULL, 0) : LIBSSH2_ERROR_SOCKET_NONE;
    const char *reason = msg ? msg : "error";

    if (code == LIBSSH2_ERROR_SFTP_PROTOCOL && c->sftp)
        reason = sftp_status_text(libssh2_sftp_last_error(c->sftp));
    /* SFTP.cs reconnects on -7, its code for a closed socket; libssh2 also tells of a closed
     * socket while receiving (-43) or as a disconnect (-13). */
    if (code == LIBSSH2_ERROR_SOCKET_RECV || code == LIBSSH2_ERROR_SOCKET_DISCONNECT)
        code = LIBSSH2_ERROR_SOCKET_SEND;
    if (path)
        set_error(code, "%s \"%s\": %s.", what, path, reason);
    else
        set_error(code, "%s: %s.", what, reason);
}


/* UTF-8 to at most max-1 UTF-16 units and a terminating zero; bad bytes become U+FFFD. */
static void utf16_from_utf8(const char *s, uint16_t *out, size_t max)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;

    while (*p)
    {
        uint32_t c = *p++;
        int more = 0;

        if (c >= 0xF0 && c < 0xF8)
        {
            c &= 0x07;
            more = 3;
        }
        else if (c >= 0xE0)
        {
            c &= 0x0F;
            more = 2;
        }
        else if (c >= 0xC0)
        {
            c &= 0x1F;
            more = 1;
        }
        else if (c >= 0x80)
            c = 0xFFFD;
        for (; more > 0; more--)
        {
            if ((*p & 0xC0) != 0x80)
            {
                c = 0xFFFD;
                break;
            }
            c = (c << 6) | (*p++ & 0x3F);
        }
        if (c > 0x10FFFF)
            c = 0xFFFD;

        if (c >= 0x10000)
        {
            if (o + 2 >= max)
                break;
            c -= 0x10000;
            out[o++] = (uint16_t)(0xD800 + (c >> 10));
            out[o++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
        {
            if (o + 1 >= max)
                break;
            out[o++] = (uint16_t)c;
        }
    }
    out[o] = 0;
}

/* Waits until the socket is ready the way the session waits for; a signal just ends the wait. */
static void wait_socket(Conn *c)
{
    int dir = libssh2_session_block_directions(c->session);
    struct pollfd p = {c->sock, 0, 0};

    if (dir & LIBSSH2_SESSION_BLOCK_INBOUND)
        p.events |= POLLIN;
    if (dir & LIBSSH2_SESSION_BLOCK_OUTBOUND)
        p.events |= POLLOUT;
    if (!p.events)
        p.events = POLLIN | POLLOUT;
    poll(&p, 1, -1);
}

static void close_conn(Conn *c)
{
    int rc;

    if (c->sftp)
        CALL(c, rc, libssh2_sftp_shutdown(c->sftp));
    if (c->session)
    {
        CALL(c, rc, libssh2_session_disconnect(c->session, "Bye"));
        libssh2_session_free(c->session);
    }
    if (c->sock >= 0)
        close(c->sock);
    c->sftp = NULL;
    c->session = NULL;
    c->sock = -1;
}

static int open_conn(Conn *c, const uint16_t *user, const uint16_t *password, const uint16_t *ipAddress,
                     unsigned short port)
{
    char *u = utf8_from_utf16(user, 0), *p = utf8_from_utf16(password, 0), *ip = utf8_from_utf16(ipAddress, 0);
    char service[8];
    struct addrinfo hints, *addrs = NULL;
    int ok = 0, rc;

    c->sock = -1;
    c->session = NULL;
    c->sftp = NULL;
    if (!u || !p || !ip)
    {
        set_error(LIBSSH2_ERROR_ALLOC, "Out of memory.");
        goto out;
    }

    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    hints.ai_flags = AI_NUMERICSERV;
    snprintf(service, sizeof service, "%u", port);
    rc = getaddrinfo(ip, service, &hints, &addrs);
    if (rc != 0)
    {
        set_error(LIBSSH2_ERROR_SOCKET_NONE, "Failed to resolve %s: %s.", ip, gai_strerror(rc));
        goto out;
    }
    c->sock = socket(addrs->ai_family, addrs->ai_socktype, addrs->ai_protocol);
    rc = c->sock < 0 ? -1 : connect(c->sock, addrs->ai_addr, addrs->ai_addrlen);
    if (rc != 0 && errno == EINTR)
    {
        /* The connection goes on after a signal; wait for its outcome. */
        struct pollfd pw = {c->sock, POLLOUT, 0};
        socklen_t len = sizeof rc;

        while (poll(&pw, 1, -1) < 0 && errno == EINTR)
            ;
        if (getsockopt(c->sock, SOL_SOCKET, SO_ERROR, &rc, &len) != 0)
            rc = errno;
        errno = rc;
    }
    if (rc != 0)
    {
        set_error(LIBSSH2_ERROR_SOCKET_NONE, "Failed to connect to %s port %u: %s.", ip, port, strerror(errno));
        goto out;
    }

    c->session = libssh2_session_init();
    if (!c->session)
    {
        set_error(LIBSSH2_ERROR_ALLOC, "Failed to start an SSH session.");
        goto out;
    }
    libssh2_session_set_blocking(c->session, 0);
    CALL(c, rc, libssh2_session_handshake(c->session, c->sock));
    if (rc != 0)
    {
        set_session_error(c, "SSH handshake failed", NULL);
        goto out;
    }
    CALL(c, rc, libssh2_userauth_password(c->session, u, p));
    if (rc != 0)
    {
        set_session_error(c, "Login failed", NULL);
        goto out;
    }
    CALL_PTR(c, c->sftp, libssh2_sftp_init(c->session));
    if (!c->sftp)
    {
        set_session_error(c, "Failed to start SFTP", NULL);
        goto out;
    }
    ok = 1;

out:
    if (!ok)
        close_conn(c);
    if (addrs)
        freeaddrinfo(addrs);
    free(u);
    free(p);
    free(ip);
    return ok;
}

static int connected(void)
{
    if (browse.sftp)
        return 1;
    set_error(LIBSSH2_ERROR_SOCKET_SEND, "Not connected to the SFTP server.");
    return 0;
}

static void free_entries(void)
{
    for (uint32_t i = 0; i < entryCount; i++)
        free(entries[i].name);
    free(entries);
    entries = NULL;
    entryCount = 0;
}

int Initialize(void)
{
    int rc = libssh2_init(0);

    if (rc != 0)
        set_error(rc, "Failed to initialize libssh2.");
    return rc == 0;
}

int Connect(const uint16_t *user, const uint16_t *password, const uint16_t *ipAddress, unsigned short port)
{
    close_conn(&browse);
    return open_conn(&browse, user, password, ipAddress, port);
}

void GetError(char *lpErrStr, int *errorCode)
{
    /* The caller's buffer holds 100 characters; a cut never splits a UTF-8 sequence. */
    size_t n = strlen(lastError);

    if (n > 99)
    {
        n = 99;
        while (n > 0 && ((unsigned char)lastError[n] & 0xC0) == 0x80)
            n--;
    }
    if (lpErrStr)
    {
        memcpy(lpErrStr, lastError, n);
        lpErrStr[n] = 0;
    }
    if (errorCode)
        *errorCode = lastCode;
}

int FetchDirListing(const uint16_t *path, uint32_t *fileCount)
{
    char *dir = utf8_from_utf16(path, 0);
    LIBSSH2_SFTP_HANDLE *handle;
    LIBSSH2_SFTP_ATTRIBUTES attrs;
    char name[4096];
    Entry *list = NULL;
    uint32_t count = 0, capacity = 0;
    int rc;

    if (!dir || !connected())
    {
        free(dir);
        return 0;
    }
    CALL_PTR(&browse, handle, libssh2_sftp_opendir(browse.sftp, dir));
    if (!handle)
    {
        set_session_error(&browse, "Failed to list", dir);
        free(dir);
        return 0;
    }

    for (;;)
    {
        Entry e;

        CALL(&browse, rc, libssh2_sftp_readdir(handle, name, sizeof name, &attrs));
        if (rc <= 0)
            break;

        if (strcmp(name, ".") == 0 || strcmp(name, "..") == 0)
            continue;

        /* A link counts as what it points to. */
        if ((attrs.flags & LIBSSH2_SFTP_ATTR_PERMISSIONS) && LIBSSH2_SFTP_S_ISLNK(attrs.permissions))
        {
            LIBSSH2_SFTP_ATTRIBUTES target;
            size_t len = strlen(dir) + strlen(name) + 2;
            char *full = malloc(len);

            if (full)
            {
                snprintf(full, len, "%s%s%s", dir, dir[0] && dir[strlen(dir) - 1] == '/' ? "" : "/", name);
                int st;

                CALL(&browse, st, libssh2_sftp_stat(browse.sftp, full, &target));
                if (st == 0)
                    attrs = target;
                free(full);
            }
        }

        e.name = strdup(name);
        e.isDir = (attrs.flags & LIBSSH2_SFTP_ATTR_PERMISSIONS) && LIBSSH2_SFTP_S_ISDIR(attrs.permissions);
        e.mtime = (attrs.flags & LIBSSH2_SFTP_ATTR_ACMODTIME) ? (uint32_t)attrs.mtime : 0;
        if (count == capacity)
        {
            Entry *bigger = realloc(list, (capacity ? capacity * 2 : 64) * sizeof(Entry));

            if (!bigger)
            {
                free(e.name);
                rc = LIBSSH2_ERROR_ALLOC;
                break;
            }
            list = bigger;
            capacity = capacity ? capacity * 2 : 64;
        }
        list[count++] = e;
    }

    if (rc < 0)
    {
        set_session_error(&browse, "Failed to list", dir);
        CALL(&browse, rc, libssh2_sftp_closedir(handle));
        while (count > 0)
            free(list[--count].name);
        free(list);
        free(dir);
        return 0;
    }
    CALL(&browse, rc, libssh2_sftp_closedir(handle));
    free(dir);

    free_entries();
    entries = list;
    entryCount = count;
    *fileCount = count;
    return 1;
}

void ReturnDirListing(SFTP_FINFOW *files)
{
    for (uint32_t i = 0; i < entryCount; i++)
    {
        utf16_from_utf8(entries[i].name, files[i].name, 512);
        files[i].isDir = entries[i].isDir;
        files[i].mtime = entries[i].mtime;
    }
}

int Rename(const uint16_t *sourcefile, const uint16_t *destfile)
{
    char *from = utf8_from_utf16(sourcefile, 0), *to = utf8_from_utf16(destfile, 0);
    int ok = 0;

    if (from && to && connected())
    {
        int rc;

        CALL(&browse, rc, libssh2_sftp_rename(browse.sftp, from, to));
        ok = rc == 0;
        if (!ok)
            set_session_error(&browse, "Failed to rename", from);
    }
    free(from);
    free(to);
    return ok;
}

int MakeDir(const uint16_t *path)
{
    char *dir = utf8_from_utf16(path, 0);
    int ok = 0;

    if (dir && connected())
    {
        int rc;

        CALL(&browse, rc, libssh2_sftp_mkdir(browse.sftp, dir, 0755));
        ok = rc == 0;
        if (!ok)
            set_session_error(&browse, "Failed to create the folder", dir);
    }
    free(dir);
    return ok;
}

void Disconnect(void)
{
    close_conn(&browse);
    free_entries();
}

/* Sends one local file into the remote folder; 0 on failure, -1 when cancelled. */
static int upload_file(Conn *c, const char *local, const char *remoteDir, IsCancelledDelegate isCancelled)
{
    const char *base = strrchr(local, '/') ? strrchr(local, '/') + 1 : local;
    size_t len = strlen(remoteDir) + strlen(base) + 1;
    char *remote = malloc(len);
    char buf[32768];
    LIBSSH2_SFTP_HANDLE *handle = NULL;
    FILE *f = NULL;
    size_t got;
    int result = 0;

    if (!remote)
    {
        set_error(LIBSSH2_ERROR_ALLOC, "Out of memory.");
        return 0;
    }
    snprintf(remote, len, "%s%s", remoteDir, base);

    f = fopen(local, "rb");
    if (!f)
    {
        set_error(LIBSSH2_ERROR_FILE, "Failed to read \"%s\": %s.", local, strerror(errno));
        goto out;
    }
    CALL_PTR(c, handle, libssh2_sftp_open(c->sftp, remote, LIBSSH2_FXF_WRITE | LIBSSH2_FXF_CREAT | LIBSSH2_FXF_TRUNC, 0644));
    if (!handle)
    {
        set_session_error(c, "Failed to create", remote);
        goto out;
    }

    while ((got = fread(buf, 1, sizeof buf, f)) > 0)
    {
        size_t sent = 0;

        while (sent < got)
        {
            ssize_t rc;

            CALL(c, rc, libssh2_sftp_write(handle, buf + sent, got - sent));

            if (rc < 0)
            {
                set_session_error(c, "Failed to write", remote);
                goto out;
            }
            sent += (size_t)rc;
        }
        if (isCancelled && isCancelled())
        {
            set_error(0, "The upload was cancelled.");
            result = -1;
            goto out;
        }
    }
    if (ferror(f))
    {
        set_error(LIBSSH2_ERROR_FILE, "Failed to read \"%s\".", local);
        goto out;
    }
    result = 1;

out:
    if (handle)
    {
        int rc;

        CALL(c, rc, libssh2_sftp_close(handle));
    }
    if (f)
        fclose(f);
    free(remote);
    return result;
}

int Upload(const uint16_t **files, int numOfFiles, const uint16_t *user, const uint16_t *password,
           const uint16_t *ipAddress, unsigned short port, const uint16_t *path, SFTPDLLProgress deltaProgress,
           IsCancelledDelegate isCancelled)
{
    char *remoteDir = utf8_from_utf16(path, 0);
    Conn c;
    int ok = 1;

    if (!remoteDir)
    {
        set_error(LIBSSH2_ERROR_ALLOC, "Out of memory.");
        return 0;
    }
    if (!open_conn(&c, user, password, ipAddress, port))
    {
        free(remoteDir);
        return 0;
    }

    for (int i = 0; ok && i < numOfFiles; i++)
    {
        char *local;

        /* The callback returns true when the upload is cancelled. */
        if (deltaProgress && deltaProgress(i))
        {
            set_error(0, "The upload was cancelled.");
            ok = 0;
            break;
        }
        local = utf8_from_utf16(files[i], 1);
        if (!local)
        {
            set_error(LIBSSH2_ERROR_ALLOC, "Out of memory.");
            ok = 0;
            break;
        }
        ok = upload_file(&c, local, remoteDir, isCancelled) == 1;
        free(local);
    }

    close_conn(&c);
    free(remoteDir);
    return ok;
}
