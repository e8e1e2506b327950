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
