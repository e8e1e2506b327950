/* Stand-in for the few user32 / kernel32 / advapi32 calls the programs make on Windows.
 * Built by the build as libpdocwin32.so; each program's .config maps those DLL names here.
 * Monitors come from the X display, the hardware profile GUID from this machine's
 * /etc/machine-id. Window calls have no windows to act on and report success. */
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef int (*MonitorEnumProc)(void *monitor, void *hdc, RECT *rect, int data);

typedef struct { int dwDockInfo; char szHwProfileGuid[39]; char szHwProfileName[80]; } HW_PROFILE_INFO;

/* Calls back once for each screen of the X display ($DISPLAY). */
int EnumDisplayMonitors(void *hdc, void *clip, MonitorEnumProc callback, int data)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!x11) return 0;
    void *(*openDisplay)(const char *) = dlsym(x11, "XOpenDisplay");
    int (*screenCount)(void *) = dlsym(x11, "XScreenCount");
    int (*width)(void *, int) = dlsym(x11, "XDisplayWidth");
    int (*height)(void *, int) = dlsym(x11, "XDisplayHeight");
    int (*closeDisplay)(void *) = dlsym(x11, "XCloseDisplay");
    void *display = openDisplay ? openDisplay(NULL) : NULL;
    if (!display) return 0;
    int count = screenCount(display), left = 0;
    for (int i = 0; i < count; i++) {
        RECT rect = { left, 0, left + width(display, i), height(display, i) };
        left = rect.right;
        if (!callback((void *)(long)(i + 1), hdc, &rect, data)) break;
    }
    closeDisplay(display);
    return 1;
}

int GetCurrentHwProfile(HW_PROFILE_INFO *profile)
{
    char id[64] = { 0 };
    FILE *f = fopen("/etc/machine-id", "r");
    if (!f || !fgets(id, sizeof id, f) || strlen(id) < 32) { if (f) fclose(f); return 0; }
    fclose(f);
    memset(profile, 0, sizeof *profile);
    profile->dwDockInfo = 1;
    snprintf(profile->szHwProfileGuid, sizeof profile->szHwProfileGuid, "{%.8s-%.4s-%.4s-%.4s-%.12s}",
             id, id + 8, id + 12, id + 16, id + 20);
    strcpy(profile->szHwProfileName, "Profile 1");
    return 1;
}

static RECT virtualScreen;

static int growVirtualScreen(void *monitor, void *hdc, RECT *rect, int data)
{
    if (rect->right > virtualScreen.right) virtualScreen.right = rect->right;
    if (rect->bottom > virtualScreen.bottom) virtualScreen.bottom = rect->bottom;
    return 1;
}

/* SM_XVIRTUALSCREEN / SM_YVIRTUALSCREEN (76, 77): 0; SM_CXVIRTUALSCREEN / SM_CYVIRTUALSCREEN
 * (78, 79): the size of all screens side by side, as EnumDisplayMonitors lays them out. */
int GetSystemMetrics(int index)
{
    memset(&virtualScreen, 0, sizeof virtualScreen);
    EnumDisplayMonitors(NULL, NULL, growVirtualScreen, 0);
    if (index == 78) return virtualScreen.right;
    if (index == 79) return virtualScreen.bottom;
    return 0;
}

static int ignoreXError(void *display, void *event) { return 0; }

/* The window's rectangle on the X root window; a window handle is an X window id. */
int GetWindowRect(void *window, RECT *rect)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!x11) return 0;
    void *(*openDisplay)(const char *) = dlsym(x11, "XOpenDisplay");
    unsigned long (*rootWindow)(void *) = dlsym(x11, "XDefaultRootWindow");
    int (*geometry)(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *) = dlsym(x11, "XGetGeometry");
    int (*translate)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *) = dlsym(x11, "XTranslateCoordinates");
    void *(*setErrorHandler)(void *) = dlsym(x11, "XSetErrorHandler");
    int (*closeDisplay)(void *) = dlsym(x11, "XCloseDisplay");
    void *display = openDisplay ? openDisplay(NULL) : NULL;
    if (!display) return 0;
    unsigned long root, child;
    int x, y;
    unsigned width, height, border, depth;
    void *previous = setErrorHandler((void *)ignoreXError);   /* a bad handle must not end the process */
    int ok = geometry(display, (unsigned long)window, &root, &x, &y, &width, &height, &border, &depth)
          && translate(display, (unsigned long)window, rootWindow(display), 0, 0, &x, &y, &child);
    closeDisplay(display);
    setErrorHandler(previous);
    if (!ok) return 0;
    rect->left = x; rect->top = y; rect->right = x + (int)width; rect->bottom = y + (int)height;
    return 1;
}

/* No other program's windows are here (no on-screen keyboard window): nothing is found, and
 * messages and focus requests are taken without effect. */
void *FindWindow(const char *className, const char *windowName) { return NULL; }
int SendNotifyMessage(void *window, int message, void *wParam, void *lParam) { return 1; }
int SendMessage(void *window, int message, int wParam, int lParam) { return 1; }
int SetForegroundWindow(void *window) { return 1; }

/* No 32-bit file system redirection exists here. */
int Wow64DisableWow64FsRedirection(void **oldValue) { *oldValue = NULL; return 1; }
int Wow64RevertWow64FsRedirection(void *oldValue) { return 1; }

void OutputDebugString(const char *text) { fprintf(stderr, "%s\n", text); }
