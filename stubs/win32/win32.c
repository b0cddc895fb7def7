/*
 * Stand-in for the Win32 DLLs that AllPrint calls (winspool.drv, kernel32, shell32, user32), for Mono
 * on Linux. Mono maps those DLL names to this library (stubs/out/mono.config). Only the functions that
 * the code calls are here. The spooler calls are handed on to the real CUPS (libcups); strings are
 * UTF-8 (CharSet.Auto is ANSI under Mono), structures are laid out as the C# code declares them.
 */
#define _GNU_SOURCE
#include <cups/cups.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <ctype.h>
#include <dirent.h>
#include <signal.h>
#include <unistd.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <sys/wait.h>

typedef int BOOL;

/* ---------------- winspool ---------------- */

typedef struct { int pDatatype, pDevMode, DesiredAccess; } PRINTER_DEFAULTS;
typedef struct { char name[256]; } PRINTER;

/* PRINTER_INFO_2 as PrinterBase declares it */
typedef struct {
    char *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation;
    void *pDevMode;
    char *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    uint32_t Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2;

/* SYSTEMTIME and JOB_INFO_2 as Windows lays them out (Submitted is held inline) */
typedef struct { uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; } SYSTEMTIME;

typedef struct {
    int32_t JobId;
    char *pPrinterName, *pMachineName, *pUserName, *pDocument, *pNotifyName, *pDatatype,
         *pPrintProcessor, *pParameters, *pDriverName;
    void *pDevMode;
    char *pStatus;
    void *pSecurityDescriptor;
    int32_t Status, Priority, Position, StartTime, UntilTime, TotalPages, Size;
    SYSTEMTIME Submitted;
    int32_t time, PagesPrinted;
} JOB_INFO_2;

#define JOB_STATUS_PAUSED   0x1
#define JOB_STATUS_SPOOLING 0x8
#define JOB_STATUS_PRINTING 0x10
#define PRINTER_STATUS_PAUSED   0x1
#define PRINTER_STATUS_PRINTING 0x400

BOOL OpenPrinter(const char *name, void **handle, PRINTER_DEFAULTS defaults)
{
    cups_dest_t *dest;
    PRINTER *p;
    (void)defaults;
    if (name != NULL && *name == '\0') name = NULL;
    dest = cupsGetNamedDest(CUPS_HTTP_DEFAULT, name, NULL);
    if (dest == NULL) { *handle = NULL; return 0; }
    p = calloc(1, sizeof(PRINTER));
    snprintf(p->name, sizeof p->name, "%s", dest->name);
    cupsFreeDests(1, dest);
    *handle = p;
    return 1;
}

/* Handles are kept: ~PrinterBase may close a handle a second time. */
BOOL ClosePrinter(void *handle) { return handle != NULL; }

/* The job's submission time as a SYSTEMTIME in UTC, as the spooler reports it. */
static SYSTEMTIME systemtime(time_t t)
{
    SYSTEMTIME st;
    struct tm tm;
    gmtime_r(&t, &tm);
    st.wYear = tm.tm_year + 1900; st.wMonth = tm.tm_mon + 1; st.wDayOfWeek = tm.tm_wday; st.wDay = tm.tm_mday;
    st.wHour = tm.tm_hour; st.wMinute = tm.tm_min; st.wSecond = tm.tm_sec; st.wMilliseconds = 0;
    return st;
}

static char *put(char **pool, const char *s)
{
    char *d = *pool;
    strcpy(d, s ? s : "");
    *pool += strlen(d) + 1;
    return d;
}

static int active_jobs(const char *name, cups_job_t **jobs)
{
    return cupsGetJobs(jobs, name, 0, CUPS_WHICHJOBS_ACTIVE);
}

BOOL GetPrinter(void *handle, int level, void *buf, int cb, int *needed)
{
    PRINTER *p = handle;
    cups_dest_t *dest;
    cups_job_t *jobs;
    const char *uri, *info, *state;
    int njobs, size;
    PRINTER_INFO_2 *pi = buf;
    char *pool;
    if (p == NULL || level != 2) return 0;
    dest = cupsGetNamedDest(CUPS_HTTP_DEFAULT, p->name, NULL);
    if (dest == NULL) return 0;
    uri = cupsGetOption("device-uri", dest->num_options, dest->options);
    info = cupsGetOption("printer-info", dest->num_options, dest->options);
    state = cupsGetOption("printer-state", dest->num_options, dest->options);
    if (uri == NULL) uri = "";
    if (info == NULL) info = "";
    size = sizeof(PRINTER_INFO_2) + 2 * strlen(p->name) + strlen(uri) + strlen(info) + 16;
    *needed = size;
    if (buf == NULL || cb < size) { cupsFreeDests(1, dest); return 0; }
    memset(pi, 0, sizeof *pi);
    pool = (char *)(pi + 1);
    pi->pServerName = put(&pool, "");
    pi->pPrinterName = put(&pool, p->name);
    pi->pShareName = put(&pool, p->name);
    pi->pPortName = put(&pool, uri);
    pi->pDriverName = put(&pool, "CUPS");
    pi->pComment = put(&pool, info);
    njobs = active_jobs(p->name, &jobs);
    cupsFreeJobs(njobs, jobs);
    pi->cJobs = njobs < 0 ? 0 : njobs;
    pi->Status = state && atoi(state) == 5 ? PRINTER_STATUS_PAUSED
               : state && atoi(state) == 4 ? PRINTER_STATUS_PRINTING : 0;
    cupsFreeDests(1, dest);
    return 1;
}

BOOL EnumJobs(void *handle, int first, int count, int level, void *buf, int cb, int *needed, int *returned)
{
    PRINTER *p = handle;
    cups_job_t *jobs;
    int n, i, size, out;
    char *pool;
    JOB_INFO_2 *ji = buf;
    *needed = 0;
    *returned = 0;
    usleep(50000);                     /* the watcher polls this in a loop without a pause */
    if (p == NULL || level != 2) return 0;
    n = active_jobs(p->name, &jobs);
    if (n < 0) return 0;
    out = n - first < count ? n - first : count;
    if (out < 0) out = 0;
    size = 0;
    for (i = first; i < first + out; i++)
        size += sizeof(JOB_INFO_2) + strlen(p->name) + strlen(jobs[i].user) + strlen(jobs[i].title) + 8;
    *needed = size;
    if (size == 0 || buf == NULL || cb < size) { cupsFreeJobs(n, jobs); return size == 0; }
    memset(buf, 0, size);
    pool = (char *)(ji + out);
    for (i = 0; i < out; i++) {
        cups_job_t *j = &jobs[first + i];
        ji[i].JobId = j->id;
        ji[i].pPrinterName = put(&pool, p->name);
        ji[i].pUserName = put(&pool, j->user);
        ji[i].pDocument = put(&pool, j->title);
        ji[i].Status = j->state == IPP_JSTATE_PROCESSING ? JOB_STATUS_PRINTING
                     : j->state == IPP_JSTATE_HELD || j->state == IPP_JSTATE_STOPPED ? JOB_STATUS_PAUSED
                     : JOB_STATUS_SPOOLING;
        ji[i].Priority = j->priority;
        ji[i].Position = i + 1;
        ji[i].Size = j->size * 1024;
        ji[i].Submitted = systemtime(j->creation_time);
    }
    *returned = out;
    cupsFreeJobs(n, jobs);
    return 1;
}

#define JOB_CONTROL_PAUSE 1
#define JOB_CONTROL_RESUME 2
#define JOB_CONTROL_CANCEL 3
#define JOB_CONTROL_DELETE 5

BOOL SetJob(void *handle, int jobId, int level, void *job, int command)
{
    PRINTER *p = handle;
    (void)level; (void)job;
    if (p == NULL) return 0;
    if (command == JOB_CONTROL_CANCEL || command == JOB_CONTROL_DELETE)
        return cupsCancelJob(p->name, jobId);
    return 0;
}

/* Change notifications: only the NT branch of PrinterWatch uses them; under Mono it polls EnumJobs. */
void *FindFirstPrinterChangeNotification(void *h, int flags, int options, void *notifyOptions)
{
    (void)h; (void)flags; (void)options; (void)notifyOptions;
    return (void *)(intptr_t)-1;
}
BOOL FindNextPrinterChangeNotification(void *h, int *change, void *options, void **info)
{
    (void)h; (void)options;
    *change = 0;
    *info = NULL;
    return 0;
}
BOOL FindClosePrinterChangeNotification(void *h) { (void)h; return 1; }
BOOL FreePrinterNotifyInfo(void *info) { (void)info; return 1; }

/* ---------------- kernel32 ---------------- */

uint32_t WaitForSingleObject(void *h, uint32_t ms)
{
    (void)h;
    usleep(ms == 0xFFFFFFFF ? 100000 : (ms > 100 ? 100 : ms) * 1000);
    return 0x102;                      /* WAIT_TIMEOUT: no notification comes */
}

int FormatMessage(int flags, void *source, int id, int lang, char *buffer, int size, int args)
{
    (void)flags; (void)source; (void)id; (void)lang; (void)buffer; (void)size; (void)args;
    return 0;
}

/* A name with a Windows path or a .dll ending is looked up as lib<base>.so beside this library too. */
void *LoadLibrary(const char *name)
{
    char path[1024], base[256];
    const char *slash;
    Dl_info self;
    void *h;
    size_t i;
    if (name == NULL) return NULL;
    h = dlopen(name, RTLD_NOW);
    if (h != NULL) return h;
    slash = strrchr(name, '\\');
    if (slash == NULL) slash = strrchr(name, '/');
    snprintf(base, sizeof base, "%s", slash ? slash + 1 : name);
    for (i = 0; base[i]; i++) base[i] = tolower((unsigned char)base[i]);
    if (strlen(base) > 4 && strcmp(base + strlen(base) - 4, ".dll") == 0) base[strlen(base) - 4] = '\0';
    if (dladdr((void *)LoadLibrary, &self) == 0) return NULL;
    snprintf(path, sizeof path, "%s", self.dli_fname);
    if (strrchr(path, '/')) strrchr(path, '/')[1] = '\0'; else path[0] = '\0';
    strncat(path, "lib", sizeof path - strlen(path) - 1);
    strncat(path, base, sizeof path - strlen(path) - 1);
    strncat(path, ".so", sizeof path - strlen(path) - 1);
    return dlopen(path, RTLD_NOW);
}
void *GetProcAddress(void *h, const char *name) { return h ? dlsym(h, name) : NULL; }
BOOL FreeLibrary(void *h) { return h ? dlclose(h) == 0 : 0; }

/* ---------------- shell32 ---------------- */

/* SHFILEINFO as FileInfoList declares it (ByValTStr = one byte a character under Mono) */
typedef struct {
    void *hIcon;
    int iIcon;
    int dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

#define SHGFI_TYPENAME 0x400

/* The type name is made from the extension: "TXT ファイル"; a folder is "ファイル フォルダー". */
intptr_t SHGetFileInfo(const char *path, int attrs, SHFILEINFO *info, int cb, int flags)
{
    struct stat st;
    const char *base, *dot;
    size_t i;
    char ext[32] = "";
    (void)attrs;
    memset(info, 0, cb < (int)sizeof *info ? (size_t)cb : sizeof *info);
    if (path == NULL) return 0;
    base = strrchr(path, '/');
    if (base == NULL) base = strrchr(path, '\\');
    base = base ? base + 1 : path;
    snprintf(info->szDisplayName, sizeof info->szDisplayName, "%s", base);
    if (!(flags & SHGFI_TYPENAME)) return 1;
    if (stat(path, &st) == 0 && S_ISDIR(st.st_mode)) {
        snprintf(info->szTypeName, sizeof info->szTypeName, "ファイル フォルダー");
        return 1;
    }
    dot = strrchr(base, '.');
    if (dot != NULL && dot[1] != '\0') {
        snprintf(ext, sizeof ext, "%s", dot + 1);
        for (i = 0; ext[i]; i++) ext[i] = toupper((unsigned char)ext[i]);
        snprintf(info->szTypeName, sizeof info->szTypeName, "%s ファイル", ext);
    } else {
        snprintf(info->szTypeName, sizeof info->szTypeName, "ファイル");
    }
    return 1;
}

/* The printer and file property sheets are Windows dialogs: plain stand-ins that report success. */
BOOL SHInvokePrinterCommand(void *hwnd, unsigned int action, const uint16_t *buf1, const uint16_t *buf2, int modal)
{
    (void)hwnd; (void)action; (void)buf2; (void)modal;
    return buf1 != NULL;
}
BOOL SHObjectProperties(void *hwnd, int type, const uint16_t *name, const uint16_t *page)
{
    (void)hwnd; (void)type; (void)page;
    return name != NULL;
}

/* ---------------- user32 ---------------- */

/*
 * A host's window is a placeholder process whose command line carries its window class and caption,
 * "allprint-window [CLASS] caption" (stubs/ComHosts starts it); FindWindow returns that process's pid
 * as the window handle. A class that is given must match.
 */
int FindWindow(const char *cls, const char *caption)
{
    char path[300], cmd[4096], want[300];
    DIR *proc;
    struct dirent *de;
    FILE *f;
    int found = 0;
    size_t n, i;
    if (cls != NULL && *cls) snprintf(want, sizeof want, "allprint-window [%s] ", cls);
    else snprintf(want, sizeof want, "allprint-window ");
    if (caption == NULL || (proc = opendir("/proc")) == NULL) return 0;
    while (!found && (de = readdir(proc)) != NULL) {
        if (atoi(de->d_name) <= 0) continue;
        snprintf(path, sizeof path, "/proc/%s/cmdline", de->d_name);
        f = fopen(path, "rb");
        if (f == NULL) continue;
        n = fread(cmd, 1, sizeof cmd - 1, f);
        fclose(f);
        for (i = 0; i < n; i++) if (cmd[i] == '\0') cmd[i] = ' ';
        cmd[n] = '\0';
        if (strncmp(cmd, want, strlen(want)) == 0 && strstr(cmd, caption)) found = atoi(de->d_name);
    }
    closedir(proc);
    return found;
}
int GetWindowThreadProcessId(int hwnd, int *pid)
{
    if (pid) *pid = hwnd;
    return hwnd;
}
BOOL IsIconic(void *hwnd) { (void)hwnd; return 0; }
BOOL ShowWindowAsync(void *hwnd, int cmd) { (void)cmd; return hwnd != NULL; }
BOOL SetForegroundWindow(void *hwnd) { return hwnd != NULL; }
