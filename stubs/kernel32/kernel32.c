/*
 * Stand-in for the Windows kernel32 calls that the worker loader (003 src/Loader/Net) makes.
 * It is not a Windows layer: it presents this Linux process as the Windows the workers were built
 * for (x64 in a 64-bit process, x86 in a 32-bit one) and does the work with the C library.
 * Each SDK assembly maps kernel32.dll to it in its <assembly>.dll.config.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef struct {
    uint16_t wProcessorArchitecture;
    uint16_t wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress;
    void *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors;
    uint32_t dwProcessorType;
    uint32_t dwAllocationGranularity;
    uint16_t wProcessorLevel;
    uint16_t wProcessorRevision;
} SYSTEM_INFO;

#define PROCESSOR_ARCHITECTURE_INTEL 0
#define PROCESSOR_ARCHITECTURE_AMD64 9

void GetNativeSystemInfo(SYSTEM_INFO *si)
{
    long cpus = sysconf(_SC_NPROCESSORS_ONLN);
    memset(si, 0, sizeof *si);
    si->wProcessorArchitecture = sizeof(void *) == 8 ? PROCESSOR_ARCHITECTURE_AMD64 : PROCESSOR_ARCHITECTURE_INTEL;
    si->dwPageSize = (uint32_t)sysconf(_SC_PAGESIZE);
    si->lpMinimumApplicationAddress = (void *)0x10000;
    si->lpMaximumApplicationAddress = (void *)(sizeof(void *) == 8 ? (uintptr_t)0x7FFFFFFEFFFFULL : (uintptr_t)0x7FFEFFFFUL);
    si->dwNumberOfProcessors = cpus > 0 ? (uint32_t)cpus : 1;
    si->dwActiveProcessorMask = si->dwNumberOfProcessors >= sizeof(uintptr_t) * 8 ? ~(uintptr_t)0 : ((uintptr_t)1 << si->dwNumberOfProcessors) - 1;
    si->dwProcessorType = sizeof(void *) == 8 ? 8664 : 586;
    si->dwAllocationGranularity = 65536;
    si->wProcessorLevel = 6;
}

/* Copies s into buf of cch characters; returns the length copied, or the size needed. */
static uint32_t copy_out(const char *s, char *buf, uint32_t cch)
{
    size_t n = strlen(s);
    if (buf == NULL || n >= cch)
        return (uint32_t)n + 1;
    memcpy(buf, s, n + 1);
    return (uint32_t)n;
}

uint32_t GetSystemDirectory(char *buf, uint32_t cch) { return copy_out("/usr/lib", buf, cch); }

uint32_t GetWindowsDirectory(char *buf, uint32_t cch) { return copy_out("/usr", buf, cch); }

/* Linux paths are already long paths. */
uint32_t GetLongPathName(const char *shortPath, char *buf, uint32_t cch) { return copy_out(shortPath, buf, cch); }

/* Only the process's own executable (hModule NULL) is asked for. */
uint32_t GetModuleFileName(void *hModule, char *buf, uint32_t cch)
{
    char path[4096];
    ssize_t n;
    (void)hModule;
    n = readlink("/proc/self/exe", path, sizeof path - 1);
    if (n <= 0 || cch == 0)
        return 0;
    path[n] = 0;
    if ((uint32_t)n >= cch) {
        memcpy(buf, path, cch - 1);
        buf[cch - 1] = 0;
        return cch;
    }
    memcpy(buf, path, (size_t)n + 1);
    return (uint32_t)n;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t')
        s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
        *--e = 0;
    return s;
}

/* Reads key in [section] of an ini file; a backslash in iniPath is a folder separator. */
uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *out, uint32_t cch, const char *iniPath)
{
    char path[4096], line[4096], *p;
    int in_section = 0;
    FILE *f;

    if (cch == 0)
        return 0;
    snprintf(path, sizeof path, "%s", iniPath ? iniPath : "");
    for (p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    f = fopen(path, "r");
    if (f != NULL) {
        while (fgets(line, sizeof line, f)) {
            char *l = trim(line), *eq;
            if (*l == '[') {
                char *close = strchr(l, ']');
                if (close)
                    *close = 0;
                in_section = strcasecmp(trim(l + 1), section) == 0;
            } else if (in_section && (eq = strchr(l, '=')) != NULL) {
                *eq = 0;
                if (strcasecmp(trim(l), key) == 0) {
                    fclose(f);
                    snprintf(out, cch, "%s", trim(eq + 1));
                    return (uint32_t)strlen(out);
                }
            }
        }
        fclose(f);
    }
    snprintf(out, cch, "%s", def ? def : "");
    return (uint32_t)strlen(out);
}

/* Handles this stand-in holds, with the number of loads not yet freed. */
#define MAX_LIBS 64
static struct { void *handle; int refs; } libs[MAX_LIBS];

void *LoadLibrary(const char *path)
{
    void *h = dlopen(path, RTLD_NOW);
    int i, empty = -1;
    if (h == NULL)
        return NULL;
    for (i = 0; i < MAX_LIBS; i++) {
        if (libs[i].handle == h) {
            libs[i].refs++;
            return h;
        }
        if (libs[i].handle == NULL && empty < 0)
            empty = i;
    }
    if (empty < 0) {
        dlclose(h);
        return NULL;
    }
    libs[empty].handle = h;
    libs[empty].refs = 1;
    return h;
}

/* FALSE once the handle is no longer held, so a caller can free until it fails. */
int32_t FreeLibrary(void *h)
{
    int i;
    for (i = 0; i < MAX_LIBS; i++) {
        if (h != NULL && libs[i].handle == h && libs[i].refs > 0) {
            dlclose(h);
            if (--libs[i].refs == 0)
                libs[i].handle = NULL;
            return 1;
        }
    }
    return 0;
}
