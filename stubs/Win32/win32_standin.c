/*
 * Stand-in for the Windows system libraries kernel32.dll, user32.dll and crypt32.dll: only the
 * functions that ValvoRa imports (SolbemexStorageApi.cs, EqlDPAPI.cs) and calls. Built into
 * libwin32_standin.so by Win32.targets and mapped by the <dllmap> entries of ValvoRa.dll.config.
 *
 * Volumes are this machine's mounts as Mono's Directory.GetLogicalDrives() lists them (read from
 * /proc/mounts), plus the folder mount points listed in $STANDIN_DIR/mountpoints. A volume's
 * \\?\Volume{GUID}\ name is computed from its device; labels set by SetVolumeLabel are kept in
 * $STANDIN_DIR/win32/labels; $STANDIN_DIR/readonly lists the read-only volumes. Every lookup of a
 * volume name rewrites $STANDIN_DIR/volumes (mount path TAB volume name).
 * Windows are top-level X windows (libX11 is loaded at run time, so no headers are needed).
 * DPAPI keeps the entropy check; the blob is an opaque wrapping, not real encryption.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <errno.h>
#include <stdint.h>
#include <limits.h>
#include <mntent.h>
#include <unistd.h>
#include <dlfcn.h>
#include <dirent.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

typedef int BOOL;

/* Windows error codes reported through errno (Mono reads errno as the last Win32 error) */
#define ERROR_INVALID_DATA          13
#define ERROR_NO_MORE_FILES         18
#define ERROR_WRITE_PROTECT         19
#define ERROR_ACCESS_DENIED         5
#define ERROR_INVALID_PARAMETER     87
#define ERROR_FILENAME_EXCED_RANGE  206
#define ERROR_INVALID_NAME          123
#define ERROR_NOT_A_REPARSE_POINT   4390
#define ERROR_INVALID_WINDOW_HANDLE 1400

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_REMOVABLE   2
#define DRIVE_FIXED       3
#define DRIVE_REMOTE      4
#define DRIVE_CDROM       5
#define DRIVE_RAMDISK     6

#define FILE_CASE_SENSITIVE_SEARCH 0x00000001
#define FILE_CASE_PRESERVED_NAMES  0x00000002
#define FILE_READ_ONLY_VOLUME      0x00080000

#define INVALID_FIND_HANDLE 0xFFFFFFFFu

/* ------------------------------------------------------------------------------------------ */
/* $STANDIN_DIR files                                                                          */
/* ------------------------------------------------------------------------------------------ */

static void standin_file(char *out, size_t n, const char *name)
{
    const char *dir = getenv("STANDIN_DIR");
    if (dir != NULL && *dir != 0)
        snprintf(out, n, "%s/%s", dir, name);
    else
        snprintf(out, n, "%s/.standin/%s", getenv("HOME") ? getenv("HOME") : ".", name);
}

static void make_parent_dirs(const char *file)
{
    char tmp[PATH_MAX];
    snprintf(tmp, sizeof(tmp), "%s", file);
    for (char *p = tmp + 1; *p; p++)
    {
        if (*p == '/')
        {
            *p = 0;
            mkdir(tmp, 0755);
            *p = '/';
        }
    }
}

/* Writes text to a file through a temporary file, so a reader never sees half of it. */
static int write_file(const char *file, const char *text)
{
    char tmp[PATH_MAX + 16];
    make_parent_dirs(file);
    snprintf(tmp, sizeof(tmp), "%s.%d.tmp", file, (int)getpid());
    FILE *f = fopen(tmp, "w");
    if (f == NULL)
        return 0;
    fputs(text, f);
    fclose(f);
    return rename(tmp, file) == 0;
}

/* Reads "a<TAB>b" lines; calls back with both fields. */
typedef void (*line_cb)(const char *a, const char *b, void *ctx);

static void read_pairs(const char *name, line_cb cb, void *ctx)
{
    char file[PATH_MAX], line[2 * PATH_MAX];
    standin_file(file, sizeof(file), name);
    FILE *f = fopen(file, "r");
    if (f == NULL)
        return;
    while (fgets(line, sizeof(line), f))
    {
        line[strcspn(line, "\r\n")] = 0;
        char *tab = strchr(line, '\t');
        if (tab != NULL)
            *tab++ = 0;
        if (line[0] != 0)
            cb(line, tab ? tab : "", ctx);
    }
    fclose(f);
}

/* Backslashes become slashes, doubled slashes and a trailing slash go (as MONO_IOMAP does). */
static void norm_path(const char *in, char *out, size_t n)
{
    size_t j = 0;
    for (size_t i = 0; in[i] != 0 && j + 1 < n; i++)
    {
        char c = in[i] == '\\' ? '/' : in[i];
        if (c == '/' && j > 0 && out[j - 1] == '/')
            continue;
        out[j++] = c;
    }
    while (j > 1 && out[j - 1] == '/')
        j--;
    out[j] = 0;
}

/* ------------------------------------------------------------------------------------------ */
/* Volumes                                                                                     */
/* ------------------------------------------------------------------------------------------ */

#define MAX_VOLUMES 256

typedef struct
{
    char path[PATH_MAX];    /* mount path as listed (Mono / mountpoints file) */
    char key[PATH_MAX];     /* normalised path */
    char dev[PATH_MAX];     /* device (real mounts) */
    char fstype[64];
    char guid[64];          /* \\?\Volume{...}\ */
    int  folderMount;       /* listed in $STANDIN_DIR/mountpoints */
} volume_t;

static volume_t s_vols[MAX_VOLUMES];
static int s_volCount;

static uint64_t fnv1a(const char *s, uint64_t h)
{
    for (; *s; s++)
    {
        h ^= (unsigned char)*s;
        h *= 0x100000001b3ULL;
    }
    return h;
}

static void guid_from_device(const char *dev, char *out, size_t n)
{
    uint64_t a = fnv1a(dev, 0xcbf29ce484222325ULL);
    uint64_t b = fnv1a(dev, a ^ 0x9e3779b97f4a7c15ULL);
    snprintf(out, n, "\\\\?\\Volume{%08x-%04x-%04x-%04x-%012llx}\\",
             (unsigned)(a >> 32), (unsigned)((a >> 16) & 0xffff), (unsigned)(a & 0xffff),
             (unsigned)(b >> 48), (unsigned long long)(b & 0xffffffffffffULL));
}

/* The rule Mono's GetLogicalDrives applies to /proc/mounts entries. */
static int mono_lists_mount(const struct mntent *m)
{
    const char *dev = m->mnt_fsname, *type = m->mnt_type;
    size_t len = strlen(dev);
    if (strcmp(m->mnt_dir, "/") == 0 || dev[0] == '/')
        return 1;
    if (len > 0 && len <= 7 && strncmp("overlay", dev, len) == 0)
        return 1;
    if (strcmp(type, "aufs") == 0 || strcmp(type, "nfs") == 0)
        return 1;
    if (strncmp(type, "fuse.", 5) == 0 && strcmp(type, "fuse.gvfs-fuse-daemon") != 0)
        return 1;
    return 0;
}

static volume_t *volume_slot(const char *key)
{
    for (int i = 0; i < s_volCount; i++)
        if (strcmp(s_vols[i].key, key) == 0)
            return &s_vols[i];
    if (s_volCount >= MAX_VOLUMES)
        return NULL;
    memset(&s_vols[s_volCount], 0, sizeof(volume_t));
    return &s_vols[s_volCount++];
}

static void add_folder_mount(const char *path, const char *guid, void *ctx)
{
    char key[PATH_MAX];
    norm_path(path, key, sizeof(key));
    volume_t *v = volume_slot(key);
    if (v == NULL)
        return;
    snprintf(v->path, sizeof(v->path), "%s", path);
    snprintf(v->key, sizeof(v->key), "%s", key);
    snprintf(v->guid, sizeof(v->guid), "%s", guid);
    v->dev[0] = 0;
    v->fstype[0] = 0;
    v->folderMount = 1;
}

static void load_volumes(void)
{
    s_volCount = 0;
    FILE *f = setmntent("/proc/mounts", "r");
    if (f != NULL)
    {
        struct mntent *m;
        while ((m = getmntent(f)) != NULL)
        {
            struct stat st;
            if (!mono_lists_mount(m) || (stat(m->mnt_dir, &st) == 0 && !S_ISDIR(st.st_mode)))
                continue;   /* a file mounted over a file is no volume */
            char key[PATH_MAX];
            norm_path(m->mnt_dir, key, sizeof(key));
            volume_t *v = volume_slot(key);     /* a later mount on the same folder hides the earlier */
            if (v == NULL)
                break;
            snprintf(v->path, sizeof(v->path), "%s", m->mnt_dir);
            snprintf(v->key, sizeof(v->key), "%s", key);
            snprintf(v->dev, sizeof(v->dev), "%s", m->mnt_fsname);
            snprintf(v->fstype, sizeof(v->fstype), "%s", m->mnt_type);
            guid_from_device(v->dev, v->guid, sizeof(v->guid));
            v->folderMount = 0;
        }
        endmntent(f);
    }
    read_pairs("mountpoints", add_folder_mount, NULL);
}

static volume_t *find_volume(const char *path)
{
    char key[PATH_MAX];
    if (path == NULL)
        return NULL;
    load_volumes();
    norm_path(path, key, sizeof(key));
    for (int i = 0; i < s_volCount; i++)
        if (strcmp(s_vols[i].key, key) == 0)
            return &s_vols[i];
    return NULL;
}

/* The volume whose folder holds this one (longest parent path), or NULL. */
static volume_t *containing_volume(const volume_t *v)
{
    volume_t *best = NULL;
    for (int i = 0; i < s_volCount; i++)
    {
        volume_t *c = &s_vols[i];
        size_t len = strlen(c->key);
        if (c == v || strcmp(c->key, v->key) == 0)
            continue;
        int inside = strcmp(c->key, "/") == 0 ? v->key[0] == '/'
                   : strncmp(v->key, c->key, len) == 0 && v->key[len] == '/';
        if (inside && (best == NULL || len > strlen(best->key)))
            best = c;
    }
    return best;
}

static void write_volumes_file(void)
{
    char file[PATH_MAX];
    size_t size = 1, used = 0;
    for (int i = 0; i < s_volCount; i++)
        size += strlen(s_vols[i].path) + strlen(s_vols[i].guid) + 2;
    char *text = malloc(size);
    if (text == NULL)
        return;
    text[0] = 0;
    for (int i = 0; i < s_volCount; i++)
        used += sprintf(text + used, "%s\t%s\n", s_vols[i].path, s_vols[i].guid);
    standin_file(file, sizeof(file), "volumes");
    write_file(file, text);
    free(text);
}

struct lookup { const char *key; char *value; size_t n; int found; };

static void match_key(const char *a, const char *b, void *ctx)
{
    struct lookup *l = ctx;
    if (strcasecmp(a, l->key) == 0)
    {
        if (l->value != NULL)
            snprintf(l->value, l->n, "%s", b);
        l->found = 1;
    }
}

static int volume_read_only(const volume_t *v)
{
    struct lookup l = { v->guid, NULL, 0, 0 };
    read_pairs("readonly", match_key, &l);
    return l.found;
}

/* Decodes the \xNN escapes udev uses in /dev/disk/by-label names. */
static void unescape_udev(const char *in, char *out, size_t n)
{
    size_t j = 0;
    for (size_t i = 0; in[i] && j + 1 < n; i++)
    {
        unsigned int c;
        if (in[i] == '\\' && in[i + 1] == 'x' && sscanf(in + i + 2, "%2x", &c) == 1)
        {
            out[j++] = (char)c;
            i += 3;
        }
        else
            out[j++] = in[i];
    }
    out[j] = 0;
}

static void volume_label(const volume_t *v, char *out, size_t n)
{
    struct lookup l = { v->guid, out, n, 0 };
    out[0] = 0;
    read_pairs("win32/labels", match_key, &l);
    if (l.found || v->folderMount)
        return;

    /* No label set here: the file system's own label, if udev lists one for the device */
    char devReal[PATH_MAX], link[PATH_MAX + 300], target[PATH_MAX];
    if (realpath(v->dev, devReal) == NULL)
        return;
    DIR *dir = opendir("/dev/disk/by-label");
    if (dir == NULL)
        return;
    struct dirent *e;
    while ((e = readdir(dir)) != NULL)
    {
        snprintf(link, sizeof(link), "/dev/disk/by-label/%s", e->d_name);
        if (e->d_name[0] != '.' && realpath(link, target) != NULL && strcmp(target, devReal) == 0)
        {
            unescape_udev(e->d_name, out, n);
            break;
        }
    }
    closedir(dir);
}

static int real_drive_type(const volume_t *v)
{
    const char *t = v->fstype;
    if (strncmp(t, "nfs", 3) == 0 || strcmp(t, "cifs") == 0 || strncmp(t, "smb", 3) == 0
        || strcmp(t, "fuse.sshfs") == 0 || strcmp(t, "9p") == 0)
        return DRIVE_REMOTE;
    if (strcmp(t, "iso9660") == 0 || strcmp(t, "udf") == 0)
        return DRIVE_CDROM;
    if (strcmp(t, "tmpfs") == 0 || strcmp(t, "ramfs") == 0)
        return DRIVE_RAMDISK;
    if (strncmp(v->dev, "/dev/", 5) == 0)
    {
        /* a partition's removable flag is its disk's */
        const char *name = strrchr(v->dev, '/') + 1;
        char file[PATH_MAX];
        int removable = 0;
        snprintf(file, sizeof(file), "/sys/class/block/%s/removable", name);
        FILE *f = fopen(file, "r");
        if (f == NULL)
        {
            snprintf(file, sizeof(file), "/sys/class/block/%s/../removable", name);
            f = fopen(file, "r");
        }
        if (f != NULL)
        {
            if (fscanf(f, "%d", &removable) != 1)
                removable = 0;
            fclose(f);
        }
        if (removable)
            return DRIVE_REMOVABLE;
    }
    return DRIVE_FIXED;
}

unsigned int GetDriveType(const char *rootPathName)
{
    volume_t *v = find_volume(rootPathName ? rootPathName : "/");
    if (v == NULL)
        return DRIVE_NO_ROOT_DIR;
    if (v->folderMount)
        return DRIVE_FIXED;     /* a volume of the array mounted in a folder */
    return real_drive_type(v);
}

BOOL GetVolumeInformation(const char *rootPathName, char *volumeNameBuffer, unsigned int volumeNameSize,
                          unsigned int *volumeSerialNumber, unsigned int *maximumComponentLength,
                          unsigned int *fileSystemFlags, char *fileSystemNameBuffer, unsigned int fileSystemNameSize)
{
    volume_t *v = find_volume(rootPathName);
    if (v == NULL)
    {
        errno = ERROR_INVALID_NAME;
        return 0;
    }

    /* a folder mount's file system is that of the folder holding it */
    const volume_t *fsVol = v;
    while (fsVol != NULL && fsVol->folderMount)
        fsVol = containing_volume(fsVol);

    if (volumeNameBuffer != NULL && volumeNameSize > 0)
    {
        char label[PATH_MAX];
        volume_label(v, label, sizeof(label));
        snprintf(volumeNameBuffer, volumeNameSize, "%s", label);
    }
    if (volumeSerialNumber != NULL)
        *volumeSerialNumber = (unsigned int)fnv1a(v->guid, 0xcbf29ce484222325ULL);
    if (maximumComponentLength != NULL)
    {
        struct statvfs st;
        *maximumComponentLength = statvfs(v->key, &st) == 0 ? (unsigned int)st.f_namemax : 255;
    }
    if (fileSystemFlags != NULL)
        *fileSystemFlags = FILE_CASE_SENSITIVE_SEARCH | FILE_CASE_PRESERVED_NAMES
                         | (volume_read_only(v) ? FILE_READ_ONLY_VOLUME : 0);
    if (fileSystemNameBuffer != NULL && fileSystemNameSize > 0)
        snprintf(fileSystemNameBuffer, fileSystemNameSize, "%s", fsVol ? fsVol->fstype : "");
    return 1;
}

BOOL GetVolumeNameForVolumeMountPoint(const char *volumeMountPoint, char *volumeName, unsigned int bufferLength)
{
    volume_t *v = find_volume(volumeMountPoint);
    if (v == NULL)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    write_volumes_file();
    if (volumeName == NULL || strlen(v->guid) + 1 > bufferLength)
    {
        errno = ERROR_FILENAME_EXCED_RANGE;
        return 0;
    }
    strcpy(volumeName, v->guid);
    return 1;
}

/* Folder mount point searches: one list of relative paths per handle */
#define MAX_FINDS 32
static struct { int used; int next; int count; char **names; } s_finds[MAX_FINDS];

static int copy_out(const char *s, char *buf, unsigned int len)
{
    if (buf == NULL || strlen(s) + 1 > len)
    {
        errno = ERROR_FILENAME_EXCED_RANGE;
        return 0;
    }
    strcpy(buf, s);
    return 1;
}

unsigned int FindFirstVolumeMountPoint(const char *rootPathName, char *volumeMountPoint, unsigned int bufferLength)
{
    volume_t *root = find_volume(rootPathName);
    if (root == NULL)
    {
        errno = ERROR_INVALID_PARAMETER;
        return INVALID_FIND_HANDLE;
    }
    int slot = -1;
    for (int i = 0; i < MAX_FINDS && slot < 0; i++)
        if (!s_finds[i].used)
            slot = i;
    if (slot < 0)
    {
        errno = ERROR_ACCESS_DENIED;
        return INVALID_FIND_HANDLE;
    }

    char **names = calloc(s_volCount + 1, sizeof(char *));
    int count = 0;
    size_t rootLen = strcmp(root->key, "/") == 0 ? 0 : strlen(root->key);
    /* Windows roots end in a backslash ("C:\"), and callers append the name to the root as they
       passed it; a root as Mono lists it ("/data") gets the separator in front of the name. */
    char last = rootPathName[strlen(rootPathName) - 1];
    int lead = last != '/' && last != '\\';
    for (int i = 0; i < s_volCount; i++)
    {
        volume_t *v = &s_vols[i];
        if (!v->folderMount || containing_volume(v) != root)
            continue;
        /* relative to the root, Windows style: "data\copy\" */
        char *rel = malloc(strlen(v->key) + 3);
        strcpy(rel, lead ? "\\" : "");
        strcat(rel, v->key + rootLen + 1);
        for (char *p = rel; *p; p++)
            if (*p == '/')
                *p = '\\';
        strcat(rel, "\\");
        names[count++] = rel;
    }
    if (count == 0)
    {
        free(names);
        errno = ERROR_NO_MORE_FILES;
        return INVALID_FIND_HANDLE;
    }
    s_finds[slot].used = 1;
    s_finds[slot].names = names;
    s_finds[slot].count = count;
    s_finds[slot].next = 1;
    copy_out(names[0], volumeMountPoint, bufferLength);
    return 0x100u + slot;
}

static int find_slot(unsigned int handle)
{
    int slot = (int)handle - 0x100;
    return slot >= 0 && slot < MAX_FINDS && s_finds[slot].used ? slot : -1;
}

BOOL FindNextVolumeMountPoint(unsigned int handle, char *volumeMountPoint, unsigned int bufferLength)
{
    int slot = find_slot(handle);
    if (slot < 0)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (s_finds[slot].next >= s_finds[slot].count)
    {
        errno = ERROR_NO_MORE_FILES;
        return 0;
    }
    return copy_out(s_finds[slot].names[s_finds[slot].next++], volumeMountPoint, bufferLength);
}

BOOL FindVolumeMountPointClose(unsigned int handle)
{
    int slot = find_slot(handle);
    if (slot < 0)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    for (int i = 0; i < s_finds[slot].count; i++)
        free(s_finds[slot].names[i]);
    free(s_finds[slot].names);
    memset(&s_finds[slot], 0, sizeof(s_finds[slot]));
    return 1;
}

/* Rewrites a pair file without the lines whose first field matches (by key); returns the count. */
static int remove_pairs(const char *name, const char *key, int byPath)
{
    char file[PATH_MAX], line[2 * PATH_MAX], first[2 * PATH_MAX];
    standin_file(file, sizeof(file), name);
    FILE *f = fopen(file, "r");
    if (f == NULL)
        return 0;
    size_t size = 1, used = 0;
    char *text = calloc(1, size);
    int removed = 0;
    while (fgets(line, sizeof(line), f))
    {
        snprintf(first, sizeof(first), "%s", line);
        first[strcspn(first, "\t\r\n")] = 0;
        if (byPath)
        {
            char k[PATH_MAX];
            norm_path(first, k, sizeof(k));
            if (strcmp(k, key) == 0) { removed++; continue; }
        }
        else if (strcasecmp(first, key) == 0) { removed++; continue; }
        size += strlen(line);
        text = realloc(text, size);
        strcpy(text + used, line);
        used += strlen(line);
    }
    fclose(f);
    if (removed)
        write_file(file, text);
    free(text);
    return removed;
}

BOOL DeleteVolumeMountPoint(const char *volumeMountPoint)
{
    volume_t *v = find_volume(volumeMountPoint);
    if (v == NULL)
    {
        errno = ERROR_NOT_A_REPARSE_POINT;
        return 0;
    }
    if (!v->folderMount)
    {
        errno = ERROR_ACCESS_DENIED;     /* this machine's own mounts stay */
        return 0;
    }
    remove_pairs("mountpoints", v->key, 1);
    return 1;
}

BOOL SetVolumeLabel(const char *rootPathName, const char *volumeName)
{
    volume_t *v = find_volume(rootPathName);
    if (v == NULL)
    {
        errno = ERROR_INVALID_NAME;
        return 0;
    }
    if (volume_read_only(v))
    {
        errno = ERROR_WRITE_PROTECT;
        return 0;
    }
    char guid[64], file[PATH_MAX];
    snprintf(guid, sizeof(guid), "%s", v->guid);
    remove_pairs("win32/labels", guid, 0);
    if (volumeName != NULL && *volumeName != 0)
    {
        standin_file(file, sizeof(file), "win32/labels");
        make_parent_dirs(file);
        FILE *f = fopen(file, "a");
        if (f == NULL)
        {
            errno = ERROR_ACCESS_DENIED;
            return 0;
        }
        fprintf(f, "%s\t%s\n", guid, volumeName);
        fclose(f);
    }
    return 1;
}

/* ------------------------------------------------------------------------------------------ */
/* Windows: top-level X windows through libX11, loaded when first needed                       */
/* ------------------------------------------------------------------------------------------ */

typedef unsigned long XID;

static struct
{
    int tried;
    void *(*OpenDisplay)(const char *);
    int (*CloseDisplay)(void *);
    XID (*DefaultRootWindow)(void *);
    int (*QueryTree)(void *, XID, XID *, XID *, XID **, unsigned int *);
    int (*Free)(void *);
    XID (*InternAtom)(void *, const char *, int);
    int (*GetWindowProperty)(void *, XID, XID, long, long, int, XID, XID *, int *, unsigned long *,
                             unsigned long *, unsigned char **);
    int (*GetGeometry)(void *, XID, XID *, int *, int *, unsigned int *, unsigned int *, unsigned int *,
                       unsigned int *);
    int (*TranslateCoordinates)(void *, XID, XID, int, int, int *, int *, XID *);
    int (*MoveResizeWindow)(void *, XID, int, int, unsigned int, unsigned int);
    int (*Sync)(void *, int);
    void *(*SetErrorHandler)(void *);
} X;

static int s_xError;

static int x_error_handler(void *display, void *event)
{
    s_xError = 1;
    return 0;
}

/* Opens the display named by $DISPLAY and catches X errors until x_close. */
static void *x_open(void **oldHandler)
{
    if (!X.tried)
    {
        X.tried = 1;
        void *lib = dlopen("libX11.so.6", RTLD_NOW | RTLD_LOCAL);
        if (lib != NULL)
        {
            *(void **)&X.OpenDisplay = dlsym(lib, "XOpenDisplay");
            *(void **)&X.CloseDisplay = dlsym(lib, "XCloseDisplay");
            *(void **)&X.DefaultRootWindow = dlsym(lib, "XDefaultRootWindow");
            *(void **)&X.QueryTree = dlsym(lib, "XQueryTree");
            *(void **)&X.Free = dlsym(lib, "XFree");
            *(void **)&X.InternAtom = dlsym(lib, "XInternAtom");
            *(void **)&X.GetWindowProperty = dlsym(lib, "XGetWindowProperty");
            *(void **)&X.GetGeometry = dlsym(lib, "XGetGeometry");
            *(void **)&X.TranslateCoordinates = dlsym(lib, "XTranslateCoordinates");
            *(void **)&X.MoveResizeWindow = dlsym(lib, "XMoveResizeWindow");
            *(void **)&X.Sync = dlsym(lib, "XSync");
            *(void **)&X.SetErrorHandler = dlsym(lib, "XSetErrorHandler");
        }
    }
    if (X.OpenDisplay == NULL || X.SetErrorHandler == NULL)
        return NULL;
    void *display = X.OpenDisplay(NULL);
    if (display == NULL)
        return NULL;
    s_xError = 0;
    *oldHandler = X.SetErrorHandler((void *)x_error_handler);
    return display;
}

static void x_close(void *display, void *oldHandler)
{
    X.Sync(display, 0);
    X.SetErrorHandler(oldHandler);
    X.CloseDisplay(display);
}

/* A text property of a window (UTF8 or Latin-1 as stored), or NULL; free with X.Free. */
static char *x_property(void *display, XID window, XID atom, unsigned long *length)
{
    XID type;
    int format;
    unsigned long items, after;
    unsigned char *data = NULL;
    if (atom == 0 || X.GetWindowProperty(display, window, atom, 0, 4096, 0, 0 /* AnyPropertyType */,
                                         &type, &format, &items, &after, &data) != 0 || data == NULL)
        return NULL;
    if (format != 8)
    {
        X.Free(data);
        return NULL;
    }
    *length = items;
    return (char *)data;
}

static int x_window_matches(void *display, XID window, const char *className, const char *title)
{
    unsigned long len = 0;
    if (className != NULL)
    {
        /* WM_CLASS holds "instance\0class\0" */
        char *cls = x_property(display, window, 67 /* XA_WM_CLASS */, &len);
        int ok = cls != NULL && strlen(cls) + 1 < len && strcasecmp(cls + strlen(cls) + 1, className) == 0;
        if (cls != NULL)
            X.Free(cls);
        if (!ok)
            return 0;
    }
    if (title == NULL)
        return 1;
    char *name = x_property(display, window, X.InternAtom(display, "_NET_WM_NAME", 1), &len);
    if (name == NULL)
        name = x_property(display, window, 39 /* XA_WM_NAME */, &len);
    int ok = name != NULL && strlen(title) == len && strncasecmp(name, title, len) == 0;
    if (name != NULL)
        X.Free(name);
    return ok;
}

void *FindWindow(const char *className, const char *windowName)
{
    void *oldHandler;
    void *display = x_open(&oldHandler);
    XID found = 0;
    if (display == NULL)
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return NULL;
    }
    XID rootWin, parent, *children = NULL;
    unsigned int count = 0;
    if (X.QueryTree(display, X.DefaultRootWindow(display), &rootWin, &parent, &children, &count) && children != NULL)
    {
        /* top of the stacking order first, as Windows searches in Z order; a window manager's
           frame holds the client one level down */
        for (int i = (int)count - 1; i >= 0 && found == 0; i--)
        {
            if (x_window_matches(display, children[i], className, windowName))
            {
                found = children[i];
                break;
            }
            XID r, p, *inner = NULL;
            unsigned int innerCount = 0;
            if (X.QueryTree(display, children[i], &r, &p, &inner, &innerCount) && inner != NULL)
            {
                for (unsigned int j = 0; j < innerCount && found == 0; j++)
                    if (x_window_matches(display, inner[j], className, windowName))
                        found = inner[j];
                X.Free(inner);
            }
        }
        X.Free(children);
    }
    x_close(display, oldHandler);
    if (found == 0)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return (void *)(uintptr_t)found;
}

typedef struct { int left, top, right, bottom; } RECT;

BOOL GetWindowRect(void *hWnd, RECT *rect)
{
    void *oldHandler;
    void *display = x_open(&oldHandler);
    if (display == NULL || rect == NULL)
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    XID window = (XID)(uintptr_t)hWnd, rootWin, child;
    int x = 0, y = 0, rx = 0, ry = 0;
    unsigned int w = 0, h = 0, border = 0, depth = 0;
    int ok = X.GetGeometry(display, window, &rootWin, &x, &y, &w, &h, &border, &depth)
          && X.TranslateCoordinates(display, window, rootWin, 0, 0, &rx, &ry, &child);
    x_close(display, oldHandler);
    if (!ok || s_xError)
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    rect->left = rx;
    rect->top = ry;
    rect->right = rx + (int)w;
    rect->bottom = ry + (int)h;
    return 1;
}

BOOL MoveWindow(void *hWnd, int x, int y, int width, int height, BOOL repaint)
{
    void *oldHandler;
    void *display = x_open(&oldHandler);
    if (display == NULL)
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    X.MoveResizeWindow(display, (XID)(uintptr_t)hWnd, x, y, width > 0 ? width : 1, height > 0 ? height : 1);
    x_close(display, oldHandler);
    if (s_xError)
    {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    return 1;
}

/* ------------------------------------------------------------------------------------------ */
/* DPAPI                                                                                       */
/* ------------------------------------------------------------------------------------------ */

typedef struct { int cbData; unsigned char *pbData; } DATA_BLOB;

#define BLOB_MAGIC 0x31535044u      /* "DPS1" */
#define BLOB_HEADER 28              /* magic, flags, entropy hash (8), length, data hash (8) */

static uint64_t hash_bytes(const unsigned char *p, int n, uint64_t h)
{
    for (int i = 0; i < n; i++)
    {
        h ^= p[i];
        h *= 0x100000001b3ULL;
    }
    return h;
}

/* Masks (or unmasks) the data with a stream drawn from the entropy hash. */
static void mask(unsigned char *p, int n, uint64_t seed)
{
    uint64_t s = seed ^ 0x2545f4914f6cdd1dULL;
    for (int i = 0; i < n; i++)
    {
        s ^= s << 13;
        s ^= s >> 7;
        s ^= s << 17;
        p[i] ^= (unsigned char)(s >> 24);
    }
}

static void put32(unsigned char *p, uint32_t v) { memcpy(p, &v, 4); }
static void put64(unsigned char *p, uint64_t v) { memcpy(p, &v, 8); }
static uint32_t get32(const unsigned char *p) { uint32_t v; memcpy(&v, p, 4); return v; }
static uint64_t get64(const unsigned char *p) { uint64_t v; memcpy(&v, p, 8); return v; }

static uint64_t entropy_hash(const DATA_BLOB *entropy)
{
    if (entropy == NULL || entropy->pbData == NULL)
        return hash_bytes(NULL, 0, 0xcbf29ce484222325ULL);
    return hash_bytes(entropy->pbData, entropy->cbData, 0xcbf29ce484222325ULL);
}

BOOL CryptProtectData(DATA_BLOB *dataIn, const void *description, DATA_BLOB *entropy, void *reserved,
                      void *prompt, int flags, DATA_BLOB *dataOut)
{
    if (dataIn == NULL || dataOut == NULL || dataIn->cbData < 0 || (dataIn->cbData > 0 && dataIn->pbData == NULL))
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    int n = dataIn->cbData;
    unsigned char *blob = malloc(BLOB_HEADER + n);
    uint64_t eh = entropy_hash(entropy);
    put32(blob, BLOB_MAGIC);
    put32(blob + 4, (uint32_t)flags);
    put64(blob + 8, eh);
    put32(blob + 16, (uint32_t)n);
    put64(blob + 20, hash_bytes(dataIn->pbData, n, eh));
    if (n > 0)
        memcpy(blob + BLOB_HEADER, dataIn->pbData, n);
    mask(blob + BLOB_HEADER, n, eh);
    dataOut->cbData = BLOB_HEADER + n;
    dataOut->pbData = blob;
    return 1;
}

BOOL CryptUnprotectData(DATA_BLOB *dataIn, void *description, DATA_BLOB *entropy, void *reserved,
                        void *prompt, int flags, DATA_BLOB *dataOut)
{
    if (dataIn == NULL || dataOut == NULL || dataIn->pbData == NULL || dataIn->cbData < BLOB_HEADER
        || get32(dataIn->pbData) != BLOB_MAGIC
        || get32(dataIn->pbData + 16) != (uint32_t)(dataIn->cbData - BLOB_HEADER))
    {
        errno = ERROR_INVALID_DATA;
        return 0;
    }
    uint64_t eh = entropy_hash(entropy);
    if (get64(dataIn->pbData + 8) != eh)
    {
        errno = ERROR_INVALID_DATA;     /* wrong entropy */
        return 0;
    }
    int n = dataIn->cbData - BLOB_HEADER;
    unsigned char *plain = malloc(n > 0 ? n : 1);
    memcpy(plain, dataIn->pbData + BLOB_HEADER, n);
    mask(plain, n, eh);
    if (hash_bytes(plain, n, eh) != get64(dataIn->pbData + 20))
    {
        free(plain);
        errno = ERROR_INVALID_DATA;
        return 0;
    }
    dataOut->cbData = n;
    dataOut->pbData = plain;
    return 1;
}
