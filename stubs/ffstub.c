/* ffstub.c — stand-in for Windows (user32/kernel32/shell32) and for the hook DLL f_footmarkHook.dll,
 * for running f_footmark under Mono on Linux.  Loaded through the dllmap entries in f_footmark.exe.config.
 * Window calls go to a managed dispatcher registered by stubs/fflaunch.exe (ffstub_set_dispatch);
 * what it does not claim falls back to X11 (FindWindowEx by title, PostMessage to another process).
 * Icons are libgdiplus bitmaps (an HICON under Mono/Unix is a GpBitmap*).
 * Build: gcc -shared -fPIC -O2 -o libffstub.so ffstub.c -lX11 -lgdiplus -lpthread */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>
#include <math.h>
#include <fcntl.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/stat.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

#define EXPORT __attribute__((visibility("default")))
typedef intptr_t IP;
#define STUB_VERSION 1.47           /* the hook DLL version this stand-in plays */
#define STUB_KEY "ffstubK1"         /* the stand-in's own settings key (8 chars: DES key/IV) */
#define NOT_HANDLED INTPTR_MIN

/* ---- the managed dispatcher ---- */
enum { OP_FIRST, OP_POST, OP_SEND, OP_ISWINDOW, OP_RECT, OP_GETFG, OP_SETFG, OP_SETPOS, OP_SHOW,
       OP_ANIMATE, OP_LAYERED, OP_CLASS, OP_TEXT, OP_ENABLED, OP_SETFOCUS, OP_SETACTIVE, OP_GETACTIVE,
       OP_FIND, OP_SHM };
typedef IP (*disp_t)(int op, IP h, IP a, IP b, IP c, IP d, IP e, IP f, void *buf, int len);
static disp_t disp;
static int first_done;
static IP host, host64, hookproc;
static pthread_mutex_t xlock = PTHREAD_MUTEX_INITIALIZER;

EXPORT void ffstub_set_dispatch(disp_t d) { disp = d; }
EXPORT IP ffstub_host(void) { return host; }

/* the first call into the stand-in tells the launcher to put the real OSVersion back */
static void first(void) { if (!first_done && disp) { first_done = 1; disp(OP_FIRST, 0, 0, 0, 0, 0, 0, 0, NULL, 0); } }
static IP D(int op, IP h, IP a, IP b, IP c, IP d, IP e, IP f, void *buf, int len)
{
    first();
    return disp ? disp(op, h, a, b, c, d, e, f, buf, len) : NOT_HANDLED;
}
#define D0(op, h) D(op, h, 0, 0, 0, 0, 0, 0, NULL, 0)
#define FIRST() first()

/* one line to $FFSTUB_CALLLOG (also used by the launcher) */
EXPORT void ffstub_log(const char *fmt, ...)
{
    const char *p = getenv("FFSTUB_CALLLOG");
    char line[2048]; va_list ap; int n, fd;
    if (!p || !*p) return;
    va_start(ap, fmt); n = vsnprintf(line, sizeof line - 1, fmt, ap); va_end(ap);
    if (n < 0) return;
    if (n > (int)sizeof line - 2) n = sizeof line - 2;
    line[n++] = '\n';
    if ((fd = open(p, O_WRONLY | O_APPEND | O_CREAT, 0644)) >= 0) { if (write(fd, line, n) < 0) {} close(fd); }
}

/* process exit without finalizers: Mono's NotifyIcon finalizer crashes once the X11 driver is gone */
EXPORT void ffstub_exit(int code) { _exit(code); }
EXPORT void ffstub_logs(const char *s) { ffstub_log("%s", s); }

/* ---- X11: other processes' windows ---- */
static Display *dpy;
static Display *X(void) { if (!dpy) dpy = XOpenDisplay(NULL); return dpy; }

static int title_is(Window w, const char *t)
{
    Atom utf8 = XInternAtom(dpy, "UTF8_STRING", False), nm = XInternAtom(dpy, "_NET_WM_NAME", False);
    Atom type; int fmt; unsigned long n, rest; unsigned char *v = NULL; int r = 0; char *wn = NULL;
    if (XGetWindowProperty(dpy, w, nm, 0, 1024, False, utf8, &type, &fmt, &n, &rest, &v) == Success && v) {
        r = strcmp((char *)v, t) == 0; XFree(v); if (r) return 1;
    }
    if (XFetchName(dpy, w, &wn) && wn) { r = strcmp(wn, t) == 0; XFree(wn); }
    return r;
}

static IP x_find(IP parent, const char *title)
{
    Window root, par, *kids = NULL, *k2 = NULL, hit = 0; unsigned int n = 0, n2 = 0, i;
    pthread_mutex_lock(&xlock);
    if (X()) {
        Window top = parent ? (Window)parent : DefaultRootWindow(dpy);
        if (XQueryTree(dpy, top, &root, &par, &kids, &n)) {
            for (i = 0; i < n && !hit; i++) if (title_is(kids[i], title)) hit = kids[i];
            if (kids) XFree(kids);
        }
        /* Mono titles the outer window; Control.Handle is its first child (the client window) */
        if (hit && XQueryTree(dpy, hit, &root, &par, &k2, &n2)) { if (n2) hit = k2[0]; if (k2) XFree(k2); }
    }
    pthread_mutex_unlock(&xlock);
    return (IP)hit;
}

static int x_post(IP h, IP msg, IP w, IP l)
{
    XEvent ev; int ok = 0;
    pthread_mutex_lock(&xlock);
    if (X()) {
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = ClientMessage; ev.xclient.window = (Window)h; ev.xclient.format = 32;
        ev.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
        ev.xclient.data.l[0] = h; ev.xclient.data.l[1] = msg; ev.xclient.data.l[2] = w; ev.xclient.data.l[3] = l;
        ok = XSendEvent(dpy, (Window)h, False, NoEventMask, &ev) != 0; XFlush(dpy);
    }
    pthread_mutex_unlock(&xlock);
    return ok;
}

/* ---- user32: messages and windows ---- */
EXPORT IP PostMessage(IP h, IP m, IP w, IP l)
{ IP r = D(OP_POST, h, m, w, l, 0, 0, 0, NULL, 0); return r != NOT_HANDLED ? r : x_post(h, m, w, l); }
EXPORT IP SendMessage(IP h, IP m, IP w, IP l)
{ IP r = D(OP_SEND, h, m, w, l, 0, 0, 0, NULL, 0); return r != NOT_HANDLED ? r : 0; }
EXPORT IP SendMessageListView(IP h, IP m, IP w, IP l) { return SendMessage(h, m, w, l); }
EXPORT IP PostMessageA(IP h, IP m, IP w, IP l) { return PostMessage(h, m, w, l); }
EXPORT IP SendMessageA(IP h, IP m, IP w, IP l) { return SendMessage(h, m, w, l); }

EXPORT IP FindWindowEx(IP parent, IP after, const char *cls, const char *title)
{
    IP r; char key[1024];
    /* the launcher's fake windows by class and/or title, after the window `after`: "class\001title" */
    snprintf(key, sizeof key, "%s\001%s", cls ? cls : "", title ? title : "");
    r = D(OP_FIND, parent, after, 0, 0, 0, 0, 0, key, (int)strlen(key));
    if (r != NOT_HANDLED && r) return r;
    return title && !cls && !after ? x_find(parent, title) : 0;
}
EXPORT IP FindWindowExA(IP p, IP a, const char *c, const char *t) { return FindWindowEx(p, a, c, t); }

#define Q(name, op, dflt) EXPORT IP name(IP h) { IP r = D0(op, h); return r != NOT_HANDLED ? r : dflt; }
Q(IsWindow, OP_ISWINDOW, 0)
Q(IsWindowEnabled, OP_ENABLED, 0)
Q(SetForegroundWindow, OP_SETFG, 0)
Q(SetFocus, OP_SETFOCUS, 0)
Q(SetActiveWindow, OP_SETACTIVE, 0)
EXPORT IP GetForegroundWindow(void) { IP r = D0(OP_GETFG, 0); return r != NOT_HANDLED ? r : 0; }
EXPORT IP GetActiveWindow(void) { IP r = D0(OP_GETACTIVE, 0); return r != NOT_HANDLED ? r : 0; }

EXPORT int GetWindowRect(IP h, int32_t *rc)
{
    int32_t b[4] = {0, 0, 0, 0}; IP r = D(OP_RECT, h, 0, 0, 0, 0, 0, 0, b, 4);
    if (rc) memcpy(rc, b, sizeof b);
    return r != NOT_HANDLED && r;
}
EXPORT int SetWindowPos(IP h, IP after, IP x, IP y, IP cx, IP cy, IP flags)
{ IP r = D(OP_SETPOS, h, after, x, y, cx, cy, flags, NULL, 0); return r != NOT_HANDLED ? (int)r : 0; }
EXPORT int ShowWindow(IP h, IP cmd)
{ IP r = D(OP_SHOW, h, cmd, 0, 0, 0, 0, 0, NULL, 0); return r != NOT_HANDLED ? (int)r : 0; }
EXPORT int AnimateWindow(IP h, IP time, IP flags)
{ IP r = D(OP_ANIMATE, h, time, flags, 0, 0, 0, 0, NULL, 0); return r != NOT_HANDLED ? (int)r : 0; }
EXPORT int SetLayeredWindowAttributes(IP h, IP key, IP alpha, IP flags)
{ IP r = D(OP_LAYERED, h, key, alpha & 0xff, flags, 0, 0, 0, NULL, 0); return r != NOT_HANDLED ? (int)r : 0; }

static int textq(int op, IP h, char *buf, IP max)
{
    IP r;
    if (!buf || max <= 0) return 0;
    buf[0] = 0;
    r = D(op, h, 0, 0, 0, 0, 0, 0, buf, (int)max);
    return r != NOT_HANDLED ? (int)strlen(buf) : 0;
}
EXPORT int GetClassName(IP h, char *buf, IP max) { return textq(OP_CLASS, h, buf, max); }
EXPORT int GetWindowText(IP h, char *buf, IP max) { return textq(OP_TEXT, h, buf, max); }
EXPORT int GetClassNameA(IP h, char *b, IP m) { return GetClassName(h, b, m); }
EXPORT int GetWindowTextA(IP h, char *b, IP m) { return GetWindowText(h, b, m); }

/* no embedding into other processes' windows on Linux */
EXPORT IP SetParent(IP h, IP p) { FIRST(); ffstub_log("SetParent 0x%lx 0x%lx", (long)h, (long)p); return 0; }
EXPORT IP GetParent(IP h) { FIRST(); (void)h; return 0; }
EXPORT int DestroyWindow(IP h) { FIRST(); ffstub_log("DestroyWindow 0x%lx", (long)h); return 1; }
EXPORT int ValidateRect(IP h, void *rc) { (void)h; (void)rc; return 1; }
EXPORT unsigned GetDoubleClickTime(void) { FIRST(); return 500; }
EXPORT void mouse_event(IP f, IP x, IP y, IP d, IP e)
{ FIRST(); (void)d; (void)e; ffstub_log("mouse_event 0x%lx %ld %ld", (long)f, (long)x, (long)y); }
EXPORT IP GetSystemMenu(IP h, IP rev) { (void)h; (void)rev; return 0; }
EXPORT unsigned RemoveMenu(IP m, IP p, IP f) { (void)m; (void)p; (void)f; return 1; }

/* keyboard hook: remember the proc; the launcher replays keys through ffstub_call_hook */
EXPORT IP SetWindowsHookEx(IP id, IP proc, IP mod, IP tid)
{ FIRST(); (void)mod; (void)tid; if (id != 13) return 0; hookproc = proc; return 0x4b48; }
EXPORT int UnhookWindowsHookEx(IP hh) { FIRST(); (void)hh; hookproc = 0; return 1; }
EXPORT IP CallNextHookEx(IP hh, IP code, IP w, IP l) { (void)hh; (void)code; (void)w; (void)l; return 0; }
typedef struct { uint32_t vk, scan, flags, time; uintptr_t extra; } KBDLL;
EXPORT IP ffstub_call_hook(int down, int vk, int alt)
{
    KBDLL k; static uint32_t t = 1000;
    if (!hookproc) return -1;
    memset(&k, 0, sizeof k); k.vk = vk; k.flags = (down ? 0 : 0x80) | (alt ? 0x20 : 0); k.time = t += 10;
    /* as on Windows, a key with Alt held comes as WM_SYSKEYDOWN / WM_SYSKEYUP */
    return ((IP (*)(int, IP, IP))hookproc)(0, (alt ? 0x104 : 0x100) + !down, (IP)&k);
}

/* ---- kernel32 ---- */
EXPORT IP GetModuleHandle(const char *name) { FIRST(); (void)name; return 0x400000; }
EXPORT IP GetModuleHandleA(const char *name) { return GetModuleHandle(name); }
EXPORT void GetNativeSystemInfo(uint8_t *si)
{
    FIRST();
    if (!si) return;
    si[0] = si[1] = si[2] = si[3] = 0;      /* wProcessorArchitecture = 0 (x86), 9 (x64) with $FFSTUB_X64=1 */
    if (getenv("FFSTUB_X64") && !strcmp(getenv("FFSTUB_X64"), "1")) si[0] = 9;
    *(uint32_t *)(si + 4) = 4096;           /* dwPageSize */
}

/* ---- shell32: icons from libgdiplus ---- */
typedef struct { uint32_t ver; void *cb; int nothread, noext; } GdipIn;
extern int GdiplusStartup(uintptr_t *tok, const GdipIn *in, void *out);
extern int GdipCreateBitmapFromScan0(int w, int h, int stride, int fmt, void *scan0, void **bmp);
extern int GdipBitmapSetPixel(void *bmp, int x, int y, uint32_t argb);
extern int GdipDisposeImage(void *img);

static void *make_icon(const char *path, int size, int index)
{
    static int started; void *bmp = NULL; int x, y; uint32_t hsh = 5381, col;
    if (!started) { uintptr_t tok; GdipIn in = {1, NULL, 0, 0}; GdiplusStartup(&tok, &in, NULL); started = 1; }
    for (const char *p = path ? path : ""; *p; p++) hsh = hsh * 33 + (unsigned char)*p;
    hsh += index * 0x9e3779b9u;
    col = 0xff000000u | (0x40 + (hsh & 0x7f)) << 16 | (0x40 + (hsh >> 8 & 0x7f)) << 8 | (0x40 + (hsh >> 16 & 0x7f));
    if (GdipCreateBitmapFromScan0(size, size, 0, 0x26200A /* 32bppARGB */, NULL, &bmp) || !bmp) return NULL;
    for (y = 0; y < size; y++) for (x = 0; x < size; x++) {   /* a folder-ish tab + body */
        int body = y >= size / 4 && y < size - 1 && x >= 1 && x < size - 1;
        int tab = y >= size / 8 && y < size / 4 && x >= 1 && x < size / 2;
        int edge = body && (y == size / 4 || y == size - 2 || x == 1 || x == size - 2);
        GdipBitmapSetPixel(bmp, x, y, edge ? 0xff202020u : (body || tab) ? col : 0);
    }
    return bmp;
}

EXPORT int DestroyIcon(void *h) { if (h) GdipDisposeImage(h); return 1; }

/* The path arrives as UTF-8 (Ansi/Auto/LPTStr on Mono/Unix); accept UTF-16 too. */
static const char *path8(const void *p, char *tmp, int n)
{
    const unsigned char *s = p; int i = 0;
    if (!s) return "";
    if (s[0] && !s[1]) { for (; i < n - 1 && (s[2 * i] || s[2 * i + 1]); i++) tmp[i] = s[2 * i]; tmp[i] = 0; return tmp; }
    return (const char *)s;
}

EXPORT IP SHGetFileInfo(const void *path, IP attr, uint8_t *sfi, IP cb, IP flags)
{
    char tmp[1024]; const char *p = path8(path, tmp, sizeof tmp), *base; void *ic;
    FIRST(); (void)attr;
    if (!sfi) return 0;
    if (!(flags & 0x100)) return 1;                       /* only SHGFI_ICON is asked for */
    if (!(ic = make_icon(p, (flags & 1) ? 16 : 32, 0))) return 0;
    memcpy(sfi, &ic, sizeof ic);                          /* hIcon */
    memset(sfi + sizeof(void *), 0, sizeof(int));         /* iIcon */
    if (flags & 0x200) {                                  /* SHGFI_DISPLAYNAME at offset ptr+8 */
        int off = sizeof(void *) + 8, uni = cb >= 600, i;
        base = strrchr(p, '/'); base = base && base[1] ? base + 1 : p;
        for (i = 0; base[i] && i < 259; i++) { if (uni) { sfi[off + 2 * i] = base[i]; sfi[off + 2 * i + 1] = 0; } else sfi[off + i] = base[i]; }
        if (uni) { sfi[off + 2 * i] = sfi[off + 2 * i + 1] = 0; } else sfi[off + i] = 0;
    }
    return 1;
}

EXPORT int ExtractIconEx(const void *path, int index, void **large, void **small, int n)
{
    char tmp[1024]; const char *p = path8(path, tmp, sizeof tmp); struct stat st; int i;
    FIRST();
    if (stat(p, &st) != 0) return 0;
    if (index == -1 && !large && !small) return 4;        /* the icon count */
    if (index < 0 || index >= 4) return 0;
    for (i = 0; i < n && index + i < 4; i++) {
        if (large) large[i] = make_icon(p, 32, index + i);
        if (small) small[i] = make_icon(p, 16, index + i);
    }
    return i;
}

/* An item ID list here: items {uint16 cb; cb-2 bytes = one path component, UTF-8} ended by cb 0;
 * the path is "/" + the components joined by "/" (MAX_PATH = 260 bytes). */
EXPORT int SHGetPathFromIDList(const uint8_t *pidl, char *buf)
{
    int n = 0, cb;
    FIRST();
    if (!buf) return 0;
    buf[0] = 0;
    for (; pidl && (cb = pidl[0] | pidl[1] << 8) > 2; pidl += cb) {
        if (n + 1 + cb - 2 >= 260) { buf[0] = 0; return 0; }
        buf[n++] = '/'; memcpy(buf + n, pidl + 2, cb - 2); n += cb - 2;
    }
    buf[n] = 0;
    return n > 0;
}

/* ---- f_footmarkHook.dll ---- */
EXPORT int CheckDllVersion(double v, int count)
{ FIRST(); ffstub_log("CheckDllVersion %.2f %d", v, count); return fabs(v - STUB_VERSION) < 1e-9; }
EXPORT int StartHook(IP h, IP h64) { FIRST(); host = h; host64 = h64; ffstub_log("StartHook 0x%lx", (long)h); return 0; }
EXPORT int UpdateHook(IP h, IP h64) { FIRST(); host = h; host64 = h64; ffstub_log("UpdateHook 0x%lx", (long)h); return 1; }
EXPORT int EndHook(IP h) { FIRST(); ffstub_log("EndHook 0x%lx", (long)h); if (h == host) host = 0; return 1; }
EXPORT int RequestBrowserUrl(IP h) { FIRST(); ffstub_log("RequestBrowserUrl 0x%lx", (long)h); return 1; }
EXPORT int GetDlgFileName(IP h) { FIRST(); (void)h; return 0; }
/* A shortcut here is a symbolic link named *.LNK. Its path comes in FF_SHARED_MEMORY (kept by the launcher,
 * OP_SHM a=0 reads it as UTF-8, a=1 writes); the target goes back there; returns its length, 0 for no link. */
EXPORT int GetShortCutLinkPath(void)
{
    char lnk[4096], tgt[4096], full[8192], *slash; ssize_t n; IP r;
    FIRST();
    lnk[0] = 0;
    if (D(OP_SHM, 0, 0, 0, 0, 0, 0, 0, lnk, sizeof lnk) == NOT_HANDLED) return 0;
    if ((n = readlink(lnk, tgt, sizeof tgt - 1)) <= 0) { ffstub_log("GetShortCutLinkPath %s 0", lnk); return 0; }
    tgt[n] = 0;
    slash = strrchr(lnk, '/');
    if (tgt[0] != '/' && slash) snprintf(full, sizeof full, "%.*s/%s", (int)(slash - lnk), lnk, tgt);
    else snprintf(full, sizeof full, "%s", tgt);
    r = D(OP_SHM, 0, 1, 0, 0, 0, 0, 0, full, (int)strlen(full));
    ffstub_log("GetShortCutLinkPath %s %s", lnk, full);
    return r != NOT_HANDLED ? (int)r : 0;
}
EXPORT int GetDecodeString(char *buf) { FIRST(); if (buf) strcpy(buf, STUB_KEY); return 1; }
