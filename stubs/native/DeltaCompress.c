/* Stand-in for DeltaCompress.dll (DeltaEncode, called by UpdateBuilder.GeneratePatches): makes
 * the patch from the old file to the new one with Debian's xdelta3 ("xdelta3 -e -s old new patch",
 * a VCDIFF patch that "xdelta3 -d -s old patch out" applies), reports progress from how far xdelta3
 * has read the new file, and stops xdelta3 when isCancelled says so. Failure is reported through
 * the progress callback (isError), as the caller expects; the patch file then stays empty.
 * Strings come as UTF-16 (CharSet.Unicode). */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>
#include "utf16.h"

extern char **environ;

typedef void (*DeltaDLLProgress)(int percentDone, int isDone, int isError);
typedef int (*IsCancelledDelegate)(void);


/* How far the running xdelta3 has read the new file: the offset of its descriptor on that file. */
static long long read_position(pid_t pid, const char *newReal)
{
    char dirName[64], link[320], target[4096], info[320];
    long long pos = -1;
    struct dirent *e;
    DIR *d;

    snprintf(dirName, sizeof dirName, "/proc/%d/fd", (int)pid);
    d = opendir(dirName);
    if (!d)
        return -1;
    while (pos < 0 && (e = readdir(d)) != NULL)
    {
        ssize_t len;
        FILE *f;

        snprintf(link, sizeof link, "%s/%s", dirName, e->d_name);
        len = readlink(link, target, sizeof target - 1);
        if (len <= 0)
            continue;
        target[len] = 0;
        if (strcmp(target, newReal) != 0)
            continue;

        snprintf(info, sizeof info, "/proc/%d/fdinfo/%s", (int)pid, e->d_name);
        f = fopen(info, "r");
        if (f)
        {
            if (fscanf(f, "pos: %lld", &pos) != 1)
                pos = -1;
            fclose(f);
        }
    }
    closedir(d);
    return pos;
}

void DeltaEncode(DeltaDLLProgress deltaProgress, IsCancelledDelegate isCancelled,
                 const uint16_t *fileOldSource, const uint16_t *fileNewSource,
                 const uint16_t *fileDest, int compressionLevel)
{
    char *oldFile = utf8_from_utf16(fileOldSource, 1);
    char *newFile = utf8_from_utf16(fileNewSource, 1);
    char *dest = utf8_from_utf16(fileDest, 1);
    char level[4], *newReal = NULL;
    char *argv[9];
    posix_spawn_file_actions_t actions;
    struct stat st;
    long long newSize = 0;
    int percent = 0, status = 0, ok = 0, fd;
    pid_t pid;

    if (!oldFile || !newFile || !dest)
        goto done;

    /* The patch file exists from here on, so the caller can stamp it even when encoding fails. */
    fd = open(dest, O_WRONLY | O_CREAT | O_TRUNC, 0644);
    if (fd < 0)
        goto done;
    close(fd);

    if (stat(newFile, &st) == 0)
        newSize = st.st_size;
    newReal = realpath(newFile, NULL);

    if (compressionLevel < 0)
        compressionLevel = 0;
    if (compressionLevel > 9)
        compressionLevel = 9;
    snprintf(level, sizeof level, "-%d", compressionLevel);

    argv[0] = "xdelta3";
    argv[1] = "-e";
    argv[2] = "-f";
    argv[3] = level;
    argv[4] = "-s";
    argv[5] = oldFile;
    argv[6] = newFile;
    argv[7] = dest;
    argv[8] = NULL;

    posix_spawn_file_actions_init(&actions);
    posix_spawn_file_actions_addopen(&actions, 0, "/dev/null", O_RDONLY, 0);
    if (posix_spawnp(&pid, "xdelta3", &actions, NULL, argv, environ) != 0)
    {
        posix_spawn_file_actions_destroy(&actions);
        goto done;
    }
    posix_spawn_file_actions_destroy(&actions);

    if (deltaProgress)
        deltaProgress(0, 0, 0);

    for (;;)
    {
        struct timespec pause = {0, 50 * 1000 * 1000};
        pid_t r = waitpid(pid, &status, WNOHANG);

        if (r == pid)
        {
            ok = WIFEXITED(status) && WEXITSTATUS(status) == 0;
            break;
        }
        if (r < 0 && errno != EINTR)
            break;

        if (isCancelled && isCancelled())
        {
            kill(pid, SIGTERM);
            while (waitpid(pid, &status, 0) < 0 && errno == EINTR)
                ;
            unlink(dest);
            goto cleanup;
        }

        if (deltaProgress && newReal && newSize > 0)
        {
            long long pos = read_position(pid, newReal);
            int p = pos < 0 ? percent : (int)(pos * 100 / newSize);

            /* 100 is kept for the end, when the patch is written. */
            if (p > 99)
                p = 99;
            if (p > percent)
            {
                percent = p;
                deltaProgress(percent, 0, 0);
            }
        }
        nanosleep(&pause, NULL);
    }

done:
    if (deltaProgress)
    {
        if (ok)
            deltaProgress(100, 1, 0);
        else
            deltaProgress(percent, 1, 1);
    }
    if (!ok && dest)
    {
        /* Whatever xdelta3 left is no patch. */
        fd = open(dest, O_WRONLY | O_TRUNC);
        if (fd >= 0)
            close(fd);
    }
cleanup:
    free(newReal);
    free(oldFile);
    free(newFile);
    free(dest);
}
