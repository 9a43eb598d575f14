/* Stand-in for the Windows API (kernel32, user32, gdi32, dwmapi) under Mono on Linux, mapped by
 * <dllmap> in the app's config. The INI functions do the real work on the file; a named mutex is
 * a lock on a file that every process sees; window calls that Mono's own Windows Forms already
 * handle are harmless no-ops; a TrackBar's thumb rectangle, a layered window's bitmap and
 * WM_COPYDATA are handed to managed callbacks that Zenvitor.WinAPI registers, and WM_COPYDATA
 * reaches a window of another process through that process's socket. */
#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef struct { int left, top, right, bottom; } RECT;

/* ---- UTF-16 <-> UTF-8 ---- */
static char *to_utf8(const WCHAR *w)
{
    size_t n = 0, i, o = 0;
    char *s;
    if (!w) return NULL;
    while (w[n]) n++;
    s = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) s[o++] = (char)c;
        else if (c < 0x800) { s[o++] = 0xC0 | (c >> 6); s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | (c >> 12); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s[o++] = 0xF0 | (c >> 18); s[o++] = 0x80 | ((c >> 12) & 0x3F); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    return s;
}

/* Copies UTF-8 text into a UTF-16 buffer of size chars, as Windows does: a value that does not
 * fit is cut to size-1 chars. Returns the chars copied, without the terminator. */
static int copy_utf16(const char *s, WCHAR *buf, int size)
{
    int o = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (!buf || size <= 0) return 0;
    while (*p && o < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 15) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 31) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (o + 2 > size - 1) break;
            c -= 0x10000;
            buf[o++] = 0xD800 + (c >> 10);
            buf[o++] = 0xDC00 + (c & 0x3FF);
        } else buf[o++] = (WCHAR)c;
    }
    buf[o] = 0;
    return o;
}

/* ---- INI files ---- */
typedef struct { char **lines; int count; } Lines;

static Lines read_lines(const char *path)
{
    Lines l = { NULL, 0 };
    FILE *f = fopen(path, "rb");
    char buf[65536];
    if (!f) return l;
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        while (n && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = 0;
        l.lines = realloc(l.lines, sizeof(char *) * (l.count + 1));
        l.lines[l.count++] = strdup(buf);
    }
    fclose(f);
    return l;
}

static void free_lines(Lines *l)
{
    int i;
    for (i = 0; i < l->count; i++) free(l->lines[i]);
    free(l->lines);
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Whether the line is the header of the section (name NULL: of any section). */
static int is_section(const char *line, const char *name)
{
    char tmp[65536], *t, *end;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']'))) return 0;
    *end = 0;
    return name == NULL || strcasecmp(trim(t + 1), name) == 0;
}

/* Whether the line sets the key; *value points into the line at its value. */
static int is_key(char *line, const char *key, char **value)
{
    char tmp[65536], *eq;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    eq = strchr(tmp, '=');
    if (!eq) return 0;
    *eq = 0;
    if (strcasecmp(trim(tmp), key) != 0) return 0;
    if (value) *value = line + (eq - tmp) + 1;
    return 1;
}

/* Finds the section's header line and the line after its last line; -1 when it is missing. */
static int find_section(Lines *l, const char *section, int *end)
{
    int i, start = -1;
    for (i = 0; i < l->count; i++) {
        if (start < 0) {
            if (is_section(l->lines[i], section)) start = i;
        } else if (is_section(l->lines[i], NULL)) break;
    }
    *end = i;
    return start;
}

int GetPrivateProfileStringW(const WCHAR *app, const WCHAR *key, const WCHAR *def, WCHAR *buf, int size, const WCHAR *file)
{
    char *section = to_utf8(app), *name = to_utf8(key), *path = to_utf8(file), *dflt = to_utf8(def);
    char *found = NULL;
    int result, i, end, start;
    Lines l = read_lines(path);
    if (section && name) {
        start = find_section(&l, section, &end);
        for (i = start + 1; start >= 0 && i < end; i++) {
            char *value;
            if (is_key(l.lines[i], name, &value)) { found = trim(value); break; }
        }
    }
    result = copy_utf16(found ? found : dflt ? trim(dflt) : "", buf, size);
    free_lines(&l);
    free(section); free(name); free(path); free(dflt);
    return result;
}

int WritePrivateProfileStringW(const WCHAR *app, const WCHAR *key, const WCHAR *str, const WCHAR *file)
{
    char *section = to_utf8(app), *name = to_utf8(key), *path = to_utf8(file), *value = to_utf8(str);
    Lines l;
    FILE *f;
    int i, end, start, done = 0;
    if (!section || !path) { free(section); free(name); free(path); free(value); return 0; }
    l = read_lines(path);
    f = fopen(path, "wb");
    if (!f) { free_lines(&l); free(section); free(name); free(path); free(value); return 0; }
    start = find_section(&l, section, &end);
    for (i = 0; i < l.count; i++) {
        if (start >= 0 && i > start && i < end && name && is_key(l.lines[i], name, NULL)) {
            if (value) fprintf(f, "%s=%s\n", name, value);
            done = 1;
            continue;
        }
        if (start >= 0 && !name && i >= start && i < end) continue;
        if (start >= 0 && i == end && !done && name && value) {
            fprintf(f, "%s=%s\n", name, value);
            done = 1;
        }
        fprintf(f, "%s\n", l.lines[i]);
    }
    if (!done && name && value) {
        if (start < 0) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", name, value);
    }
    fclose(f);
    free_lines(&l);
    free(section); free(name); free(path); free(value);
    return 1;
}

static const char *temp_dir(void)
{
    const char *dir = getenv("TMPDIR");
    return dir && *dir ? dir : "/tmp";
}

/* ---- kernel32: a named mutex is a lock on a file named after it in the temp folder, which ends
 * with the process that holds it. Mono reads errno as the last error. ---- */
#define ERROR_ALREADY_EXISTS 183
void *CreateMutexW(void *attributes, int initialOwner, const WCHAR *name)
{
    char *file = to_utf8(name), path[4096], *c;
    int fd;
    for (c = file; *c; c++) if (*c == '/') *c = '_';
    snprintf(path, sizeof path, "%s/%s.mutex", temp_dir(), file);
    free(file);
    fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0) return NULL;
    errno = flock(fd, LOCK_EX | LOCK_NB) == 0 ? 0 : ERROR_ALREADY_EXISTS;
    return (void *)(intptr_t)(fd + 1);
}

/* ---- user32 ---- */
typedef struct { intptr_t dwData; int cbData; void *lpData; } COPYDATASTRUCT;
typedef void (*thumb_rect_callback)(void *hwnd, RECT *rect);
typedef void (*layered_callback)(void *hwnd, void *image);
typedef int (*copydata_callback)(void *hwnd, intptr_t wparam, COPYDATASTRUCT *data);
static thumb_rect_callback thumb_rect;
static layered_callback layered;
static copydata_callback copydata;

void SetThumbRectCallback(thumb_rect_callback callback) { thumb_rect = callback; }
void SetLayeredCallback(layered_callback callback) { layered = callback; }

/* Each process listens on a socket named after its process id in this folder. */
static void socket_path(struct sockaddr_un *addr, const char *name)
{
    addr->sun_family = AF_UNIX;
    snprintf(addr->sun_path, sizeof addr->sun_path, "%s/win32-copydata%s%s", temp_dir(), name ? "/" : "", name ? name : "");
}

static int read_all(int fd, void *buffer, size_t size)
{
    char *p = buffer;
    ssize_t got;
    while (size && (got = read(fd, p, size)) > 0) { p += got; size -= got; }
    return size == 0;
}

static int server = -1;

/* Listens, on the calling thread, on this process's socket until StopListening. A message is
 * hwnd, wparam and dwData (8 bytes each), cbData (4 bytes) and the data; the answer is one byte,
 * 1 when the window is this process's and has the message. */
void ListenForCopyData(copydata_callback callback)
{
    struct sockaddr_un addr;
    char pid[32];
    server = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    copydata = callback;
    socket_path(&addr, NULL);
    mkdir(addr.sun_path, 0777);
    snprintf(pid, sizeof pid, "%d", (int)getpid());
    socket_path(&addr, pid);
    unlink(addr.sun_path);
    if (bind(server, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(server, 8) != 0) return;
    for (;;) {
        int client = accept(server, NULL, NULL);
        uint64_t head[3];
        int32_t size;
        char *data = NULL;
        unsigned char delivered = 0;
        if (client < 0 && errno == EINTR) continue;
        if (client < 0) break;
        if (read_all(client, head, sizeof head) && read_all(client, &size, sizeof size) && size >= 0
            && (data = malloc(size + 1)) && read_all(client, data, size)) {
            COPYDATASTRUCT cds = { (intptr_t)head[2], size, data };
            delivered = copydata((void *)(intptr_t)head[0], (intptr_t)head[1], &cds) != 0;
        }
        free(data);
        send(client, &delivered, 1, MSG_NOSIGNAL);
        close(client);
    }
    unlink(addr.sun_path);
}

void StopListening(void) { shutdown(server, SHUT_RDWR); }

/* Offers the message to every other process's socket until the one that holds the window takes
 * it; a socket whose process is gone is removed. */
static void send_copydata_elsewhere(void *hwnd, intptr_t wparam, COPYDATASTRUCT *cds)
{
    struct sockaddr_un addr;
    struct dirent *entry;
    char pid[32];
    unsigned char delivered = 0;
    uint64_t head[3] = { (uintptr_t)hwnd, (uintptr_t)wparam, (uintptr_t)cds->dwData };
    DIR *dir;
    socket_path(&addr, NULL);
    if (!(dir = opendir(addr.sun_path))) return;
    snprintf(pid, sizeof pid, "%d", (int)getpid());
    while (!delivered && (entry = readdir(dir))) {
        int fd;
        if (entry->d_name[0] == '.' || strcmp(entry->d_name, pid) == 0) continue;
        socket_path(&addr, entry->d_name);
        fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
        if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0) {
            if (errno == ECONNREFUSED) unlink(addr.sun_path);
        } else if (send(fd, head, sizeof head, MSG_NOSIGNAL) < 0 || send(fd, &cds->cbData, 4, MSG_NOSIGNAL) < 0
                   || send(fd, cds->lpData, cds->cbData, MSG_NOSIGNAL) < 0 || read(fd, &delivered, 1) != 1) {
            delivered = 0;
        }
        close(fd);
    }
    closedir(dir);
}

#define WM_COPYDATA 0x4A
#define TBM_GETTHUMBRECT 0x419
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, void *lparam)
{
    if (msg == TBM_GETTHUMBRECT && lparam && thumb_rect) thumb_rect(hwnd, (RECT *)lparam);
    /* A window of this process gets the message in place. */
    if (msg == WM_COPYDATA && copydata && !copydata(hwnd, wparam, lparam)) send_copydata_elsewhere(hwnd, wparam, lparam);
    return 0;
}

/* A memory DC remembers the image selected into it, so UpdateLayeredWindow can pass it on. */
typedef struct { void *image; } MemDC;
static int screen_dc;

void *GetDC(void *hwnd) { return &screen_dc; }
int ReleaseDC(void *hwnd, void *dc) { return 1; }

int UpdateLayeredWindow(void *hwnd, void *dst, void *pos, void *size, void *src, void *srcpos, int key, void *blend, int flags)
{
    MemDC *dc = src;
    if (layered && dc && dc->image) layered(hwnd, dc->image);
    return 1;
}

typedef struct { void *hwnd; int index; int value; } WindowLong;
static WindowLong longs[256];
static int long_count;

static WindowLong *find_long(void *hwnd, int index)
{
    int i;
    for (i = 0; i < long_count; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index) return &longs[i];
    return NULL;
}

int GetWindowLong(void *hwnd, int index)
{
    WindowLong *l = find_long(hwnd, index);
    return l ? l->value : 0;
}

int SetWindowLong(void *hwnd, int index, int value)
{
    WindowLong *l = find_long(hwnd, index);
    int old = l ? l->value : 0;
    if (!l && long_count < 256) { l = &longs[long_count++]; l->hwnd = hwnd; l->index = index; }
    if (l) l->value = value;
    return old;
}

/* ---- gdi32 ---- */
void *CreateCompatibleDC(void *dc) { return calloc(1, sizeof(MemDC)); }
int DeleteDC(void *dc) { if (dc != &screen_dc) free(dc); return 1; }

void *SelectObject(void *dc, void *object)
{
    MemDC *m = dc;
    void *old;
    if (!m || dc == &screen_dc) return NULL;
    old = m->image;
    m->image = object;
    return old;
}

/* Bitmap.GetHbitmap under Mono gives a libgdiplus image copy, which is freed here. */
int DeleteObject(void *object)
{
    static int (*dispose)(void *);
    if (!dispose) {
        void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (!lib) lib = dlopen("libgdiplus.so", RTLD_LAZY);
        if (lib) dispose = (int (*)(void *))dlsym(lib, "GdipDisposeImage");
    }
    if (dispose && object) dispose(object);
    return 1;
}

void *CreateRoundRectRgn(int l, int t, int r, int b, int w, int h) { return NULL; }

/* ---- dwmapi: no desktop composition here ---- */
int DwmIsCompositionEnabled(int *enabled) { if (enabled) *enabled = 0; return 0; }
int DwmSetWindowAttribute(void *hwnd, int attr, void *value, int size) { return 0; }
int DwmExtendFrameIntoClientArea(void *hwnd, void *margins) { return 0; }
