/* Stand-in for the user32 entry points the library imports. The notification registrations
 * hand back a handle for a window handle; EnumDisplaySettings answers the current settings from
 * the X display it runs on (DISPLAY), and fails when there is none. Built by the library's build
 * into libuser32.so beside belnelix.dll, where Mono looks for "user32". */
#include <stddef.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/extensions/Xrandr.h>

static intptr_t last_handle;

void *RegisterPowerSettingNotification(void *recipient, const void *setting, int flags)
{
    return recipient && setting ? (void *)++last_handle : NULL;
}

void *RegisterDeviceNotification(void *recipient, const void *filter, unsigned int flags)
{
    return recipient && filter ? (void *)++last_handle : NULL;
}

/* DEVMODEA as Windows lays it out (156 bytes); only the display fields are filled. */
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2;
    int dmPanningWidth, dmPanningHeight;
} DEVMODEA;

#define ENUM_CURRENT_SETTINGS (-1)
#define DM_BITSPERPEL 0x00040000
#define DM_PELSWIDTH 0x00080000
#define DM_PELSHEIGHT 0x00100000
#define DM_DISPLAYFREQUENCY 0x00400000

int EnumDisplaySettingsA(const char *device, int mode, DEVMODEA *devmode)
{
    Display *display;
    XRRScreenConfiguration *config;
    int screen;
    if (mode != ENUM_CURRENT_SETTINGS || !devmode || !(display = XOpenDisplay(NULL))) return 0;
    screen = DefaultScreen(display);
    devmode->dmPelsWidth = DisplayWidth(display, screen);
    devmode->dmPelsHeight = DisplayHeight(display, screen);
    devmode->dmBitsPerPel = DefaultDepth(display, screen);
    devmode->dmDisplayFrequency = 0;
    config = XRRGetScreenInfo(display, RootWindow(display, screen));
    if (config) {
        devmode->dmDisplayFrequency = XRRConfigCurrentRate(config);
        XRRFreeScreenConfigInfo(config);
    }
    devmode->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
    XCloseDisplay(display);
    return 1;
}
