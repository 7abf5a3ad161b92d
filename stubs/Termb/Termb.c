/*
 * Stand-in for Termb.dll, the ID-card reader's library, which can't be had here (built as libTermb.so; Mono maps
 * DllImport("Termb.dll") to it). It has the functions IDReader imports. The reader sits on USB port 1001; the card
 * on it is the folder named by the environment variable TERMB_CARD, holding the card's text file wz.txt and photo
 * file xp.wlt (this reader's photo files hold the bitmap as it is). No such variable, an empty one, or a folder
 * without wz.txt means no card is on the reader. Reading a card copies both files into the program's folder (that
 * of the .exe being run); GetBmpPhoto turns xp.wlt into zp.bmp beside it.
 * Results as the caller expects them: > 0 success, 0 failure, negative photo errors (-2 not a .wlt file,
 * -3 can't open it, -4 not a photo).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define READER_PORT 1001
#define READER_SAMID "05.01-20120308-0010264-0011032987"

static int g_port = 0;

/* The program's folder, with a trailing '/': that of the .exe the runtime runs (the first argument ending in
 * ".exe"), else the folder this library was loaded from. */
static void program_folder(char *out, size_t size)
{
    static char cmdline[65536];
    Dl_info info;
    char *arg, *slash;
    size_t n = 0, len;
    FILE *f = fopen("/proc/self/cmdline", "rb");
    out[0] = '\0';
    if (f != NULL) {
        n = fread(cmdline, 1, sizeof cmdline - 1, f);
        fclose(f);
    }
    cmdline[n] = '\0';
    for (arg = cmdline; arg < cmdline + n; arg += strlen(arg) + 1) {
        len = strlen(arg);
        if (len > 4 && strcasecmp(arg + len - 4, ".exe") == 0 && realpath(arg, out))
            break;
        out[0] = '\0';
    }
    if (out[0] == '\0' && dladdr((void *)program_folder, &info) && info.dli_fname)
        realpath(info.dli_fname, out);
    slash = strrchr(out, '/');
    if (slash)
        slash[1] = '\0';
    else
        snprintf(out, size, "./");
}

/* The card folder named by TERMB_CARD, or NULL when no card is on the reader. */
static const char *card_folder(char *wz, size_t size)
{
    const char *dir = getenv("TERMB_CARD");
    FILE *f;
    if (dir == NULL || dir[0] == '\0')
        return NULL;
    snprintf(wz, size, "%s/wz.txt", dir);
    f = fopen(wz, "rb");
    if (f == NULL)
        return NULL;
    fclose(f);
    return dir;
}

static int copy_file(const char *from, const char *to)
{
    char buf[4096];
    size_t n;
    int ok = 1;
    FILE *in = fopen(from, "rb"), *out;
    if (in == NULL)
        return 0;
    out = fopen(to, "wb");
    if (out == NULL) {
        fclose(in);
        return 0;
    }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0)
        if (fwrite(buf, 1, n, out) != n)
            ok = 0;
    fclose(in);
    if (fclose(out) != 0)
        ok = 0;
    return ok;
}

/* Opens the reader; returns its port. */
int InitCommExt(void)
{
    g_port = READER_PORT;
    return g_port;
}

int CloseComm(void)
{
    if (g_port <= 0)
        return 0;
    g_port = 0;
    return 1;
}

/* Finds the card on the reader: 1 when there is one. */
int Authenticate(void)
{
    char wz[PATH_MAX];
    if (g_port <= 0)
        return 0;
    return card_folder(wz, sizeof wz) ? 1 : 0;
}

/* Reads the card (Active selects the content; this reader always gives text and photo) into wz.txt and xp.wlt
 * in the program's folder. */
int Read_Content(int Active)
{
    char wz[PATH_MAX], from[PATH_MAX], folder[PATH_MAX], to[PATH_MAX + 16];
    const char *dir;
    (void)Active;
    if (g_port <= 0)
        return 0;
    dir = card_folder(wz, sizeof wz);
    if (dir == NULL)
        return 0;
    program_folder(folder, sizeof folder);
    snprintf(to, sizeof to, "%swz.txt", folder);
    if (!copy_file(wz, to))
        return 0;
    snprintf(from, sizeof from, "%s/xp.wlt", dir);
    snprintf(to, sizeof to, "%sxp.wlt", folder);
    remove(to);
    copy_file(from, to);
    return 1;
}

/* Fills samid (at least 64 bytes) with the reader's SAM id in ASCII, zero-padded. */
int GetSAMID(unsigned char *samid)
{
    if (g_port <= 0)
        return 0;
    memset(samid, 0, 64);
    memcpy(samid, READER_SAMID, strlen(READER_SAMID));
    return 1;
}

/* Decodes the photo file wltFilePath (either path separator) into zp.bmp in the same folder. */
int GetBmpPhoto(const char *wltFilePath)
{
    char path[PATH_MAX], bmp[PATH_MAX + 16], head[2], *p;
    const char *dot, *slash;
    FILE *f;
    size_t len;
    snprintf(path, sizeof path, "%s", wltFilePath);
    for (p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    wltFilePath = path;
    dot = strrchr(wltFilePath, '.');
    if (dot == NULL || strcasecmp(dot, ".wlt") != 0)
        return -2;
    f = fopen(wltFilePath, "rb");
    if (f == NULL)
        return -3;
    len = fread(head, 1, 2, f);
    fclose(f);
    if (len != 2 || head[0] != 'B' || head[1] != 'M')
        return -4;
    slash = strrchr(wltFilePath, '/');
    len = slash ? (size_t)(slash - wltFilePath) + 1 : 0;
    snprintf(bmp, sizeof bmp, "%.*szp.bmp", (int)len, wltFilePath);
    return copy_file(wltFilePath, bmp) ? 1 : -3;
}
