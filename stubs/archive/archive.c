/*
 * Stand-in for the archiver DLLs that ArchiveCtl loads (UnZip.dll, Zip32j.dll): built once per DLL with
 * PREFIX set to its function prefix, it exports <PREFIX>GetVersion, <PREFIX>GetRunning,
 * <PREFIX>CheckArchive and the command function <PREFIX>(hwnd, cmdline, output, size). The command
 * line is the one ArchiveCtl builds: switches, the archive, then paths (Windows-style, backslashes,
 * double quotes around names with spaces). The work is handed to libarchive.
 * ArchiveCtl calls these through a calli that Mono does not marshal: a string argument arrives as
 * Mono's string object (two pointers of header, an int32 length, then UTF-16 characters).
 *   -x ARCHIVE DIR\                 extract into DIR
 *   -a [-r] ARCHIVE PATH...         add files; "DIR\*.*" adds DIR's files (-r: and its subfolders);
 *                                   "BASE\" sets the folder that "@LIST" names (one per line) are in
 */
#define _GNU_SOURCE
#include <archive.h>
#include <archive_entry.h>
#include <dirent.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define CAT2(a, b) a##b
#define CAT(a, b) CAT2(a, b)
#define MAXARGS 64

static int running;

/* The UTF-8 text of a Mono string object (NULL stays NULL); the caller frees it. */
static char *text(const void *s)
{
    const int32_t *len;
    const uint16_t *c;
    char *out, *o;
    int32_t i;
    if (s == NULL) return NULL;
    len = (const int32_t *)((const char *)s + 2 * sizeof(void *));
    c = (const uint16_t *)(len + 1);
    o = out = malloc(*len * 3 + 1);
    for (i = 0; i < *len; i++) {
        uint32_t u = c[i];
        if (u >= 0xD800 && u < 0xDC00 && i + 1 < *len) u = 0x10000 + ((u - 0xD800) << 10) + (c[++i] - 0xDC00);
        if (u < 0x80) *o++ = u;
        else if (u < 0x800) { *o++ = 0xC0 | u >> 6; *o++ = 0x80 | (u & 63); }
        else if (u < 0x10000) { *o++ = 0xE0 | u >> 12; *o++ = 0x80 | ((u >> 6) & 63); *o++ = 0x80 | (u & 63); }
        else { *o++ = 0xF0 | u >> 18; *o++ = 0x80 | ((u >> 12) & 63); *o++ = 0x80 | ((u >> 6) & 63); *o++ = 0x80 | (u & 63); }
    }
    *o = '\0';
    return out;
}

unsigned short CAT(PREFIX, GetVersion)(void) { return 100; }
int CAT(PREFIX, GetRunning)(void) { return running; }

/* Splits a command line into arguments (double quotes group, backslashes become "/"). */
static int split(const char *cmd, char **argv)
{
    int argc = 0;
    char buf[4096];
    while (*cmd && argc < MAXARGS) {
        size_t n = 0;
        int quoted = 0;
        while (*cmd == ' ') cmd++;
        if (!*cmd) break;
        while (*cmd && (quoted || *cmd != ' ') && n < sizeof buf - 1) {
            if (*cmd == '"') quoted = !quoted;
            else buf[n++] = *cmd == '\\' ? '/' : *cmd;
            cmd++;
        }
        buf[n] = '\0';
        argv[argc++] = strdup(buf);
    }
    return argc;
}

static int open_read(struct archive **a, const char *path)
{
    *a = archive_read_new();
    archive_read_support_format_all(*a);
    archive_read_support_filter_all(*a);
    return archive_read_open_filename(*a, path, 10240);
}

/* The archive's name comes as it is (no quotes), Windows-style. */
int CAT(PREFIX, CheckArchive)(const void *name, int mode)
{
    struct archive *a;
    struct archive_entry *e;
    char *path = text(name), *p;
    int ok;
    (void)mode;
    if (path == NULL) return 0;
    for (p = path; *p; p++) if (*p == '\\') *p = '/';
    ok = open_read(&a, path) == ARCHIVE_OK && archive_read_next_header(a, &e) == ARCHIVE_OK;
    archive_read_free(a);
    free(path);
    return ok;
}

static int extract(const char *archive_path, const char *dir)
{
    struct archive *a, *disk;
    struct archive_entry *e;
    char path[4096];
    int r = 0;
    if (open_read(&a, archive_path) != ARCHIVE_OK) { archive_read_free(a); return 1; }
    disk = archive_write_disk_new();
    archive_write_disk_set_options(disk, ARCHIVE_EXTRACT_TIME | ARCHIVE_EXTRACT_SECURE_NODOTDOT);
    while (archive_read_next_header(a, &e) == ARCHIVE_OK) {
        snprintf(path, sizeof path, "%s/%s", dir, archive_entry_pathname(e));
        archive_entry_set_pathname(e, path);
        if (archive_write_header(disk, e) != ARCHIVE_OK) { r = 1; break; }
        if (archive_entry_size(e) > 0) {
            const void *buf; size_t size; la_int64_t off;
            while (archive_read_data_block(a, &buf, &size, &off) == ARCHIVE_OK)
                archive_write_data_block(disk, buf, size, off);
        }
        archive_write_finish_entry(disk);
    }
    archive_read_free(a);
    archive_write_free(disk);
    return r;
}

/* Adds the file at path under the name name. */
static int add_file(struct archive *a, const char *path, const char *name)
{
    struct archive_entry *e;
    struct stat st;
    char buf[8192];
    ssize_t n;
    int fd;
    if (stat(path, &st) != 0 || !S_ISREG(st.st_mode)) return 1;
    e = archive_entry_new();
    archive_entry_copy_stat(e, &st);
    archive_entry_set_pathname(e, name);
    archive_write_header(a, e);
    fd = open(path, O_RDONLY);
    while (fd >= 0 && (n = read(fd, buf, sizeof buf)) > 0) archive_write_data(a, buf, n);
    if (fd >= 0) close(fd);
    archive_entry_free(e);
    return fd < 0;
}

/* Adds the files of dir (prefix: their names' folder part), and with recurse those of subfolders. */
static int add_dir(struct archive *a, const char *dir, const char *prefix, int recurse)
{
    DIR *d = opendir(dir);
    struct dirent *de;
    struct stat st;
    char path[4096], name[4096];
    int r = 0;
    if (d == NULL) return 1;
    while ((de = readdir(d)) != NULL) {
        if (de->d_name[0] == '.' && (!de->d_name[1] || (de->d_name[1] == '.' && !de->d_name[2]))) continue;
        snprintf(path, sizeof path, "%s/%s", dir, de->d_name);
        snprintf(name, sizeof name, "%s%s", prefix, de->d_name);
        if (stat(path, &st) != 0) continue;
        if (S_ISDIR(st.st_mode)) {
            if (recurse) { strncat(name, "/", sizeof name - strlen(name) - 1); r |= add_dir(a, path, name, 1); }
        } else {
            r |= add_file(a, path, name);
        }
    }
    closedir(d);
    return r;
}

static int compress(int argc, char **argv, int first, int recurse)
{
    struct archive *a = archive_write_new();
    char base[4096] = ".", path[4096], line[4096];
    int i, r = 0;
    archive_write_set_format_zip(a);
    if (archive_write_open_filename(a, argv[first]) != ARCHIVE_OK) { archive_write_free(a); return 1; }
    for (i = first + 1; i < argc; i++) {
        char *arg = argv[i];
        size_t len = strlen(arg);
        if (arg[0] == '@') {
            FILE *f = fopen(arg + 1, "r");
            if (f == NULL) { r = 1; continue; }
            while (fgets(line, sizeof line, f)) {
                char *names[1];
                line[strcspn(line, "\r\n")] = '\0';
                if (split(line, names) != 1) continue;
                snprintf(path, sizeof path, "%s/%s", base, names[0]);
                r |= add_file(a, path, names[0]);
                free(names[0]);
            }
            fclose(f);
        } else if (len > 0 && arg[len - 1] == '/') {
            snprintf(base, sizeof base, "%s", arg);
        } else if (len > 4 && strcmp(arg + len - 4, "/*.*") == 0) {
            arg[len - 4] = '\0';
            r |= add_dir(a, arg, "", recurse);
        } else {
            const char *slash = strrchr(arg, '/');
            r |= add_file(a, arg, slash ? slash + 1 : arg);
        }
    }
    archive_write_close(a);
    archive_write_free(a);
    return r;
}

int PREFIX(int hwnd, const void *cmd, void *output, int size)
{
    char *argv[MAXARGS], *cmdline = text(cmd);
    int argc, i, first = 0, r = 1, extract_mode = 0, add_mode = 0, recurse = 0;
    (void)hwnd; (void)output; (void)size;
    if (cmdline == NULL) return 1;
    argc = split(cmdline, argv);
    free(cmdline);
    while (first < argc && argv[first][0] == '-') {
        if (strchr(argv[first], 'x')) extract_mode = 1;
        if (strchr(argv[first], 'a')) add_mode = 1;
        if (strchr(argv[first], 'r')) recurse = 1;
        first++;
    }
    running = 1;
    if (extract_mode && argc - first == 2) r = extract(argv[first], argv[first + 1]);
    else if (add_mode && argc - first >= 2) r = compress(argc, argv, first, recurse);
    running = 0;
    for (i = 0; i < argc; i++) free(argv[i]);
    return r;
}
