/* Stand-in for Windows' COM runtime (ole32's CoCreateInstance) and the touchpad driver's COM
 * server, neither of which exists here. It is no driver: it holds one touchpad with a few settings.
 * Its objects are native COM objects in the slot order that src/ declares (cdecl, HRESULT
 * returns); slots that src/ does not call answer E_NOTIMPL. BSTRs are laid out as Mono frees them:
 * a 4-byte byte count from malloc, then the UTF-16 text. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int HRESULT;
typedef uint16_t WCHAR;
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
typedef struct { void **vtbl; } Unk;

#define E_NOTIMPL ((HRESULT) 0x80004001)
#define E_NOINTERFACE ((HRESULT) 0x80004002)
#define E_INVALIDARG ((HRESULT) 0x80070057)
#define REGDB_E_CLASSNOTREG ((HRESULT) 0x80040154)

static const GUID IID_IUnknown = {0, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_ISynDevice2 = {0x4FF2C59B, 0x0D34, 0x42F1, {0xA3, 0xFC, 0x43, 0xAB, 0xC2, 0xEB, 0x70, 0xC7}};
static const GUID CLSID_SynDevice2Class = {0xA5D8CC60, 0xF629, 0x4C13, {0x83, 0xA3, 0x55, 0xCB, 0x38, 0x03, 0x1A, 0x70}};

static int same(const GUID *x, const GUID *y) { return !memcmp(x, y, sizeof(GUID)); }

static WCHAR *bstr(const char *s)
{
    size_t n = strlen(s);
    uint32_t *p = malloc(4 + 2 * n + 2);
    WCHAR *w = (WCHAR *) (p + 1);
    p[0] = 2 * n;
    for (size_t i = 0; i <= n; i++)
        w[i] = (unsigned char) s[i];
    return w;
}

static HRESULT notimpl(void) { return E_NOTIMPL; }

/* The touchpad: its handle, its integer properties by specifier (1 enabled, 2 sensitivity, 3 tap
 * to click) with their starting values, and its string properties (100 name, 101 driver version). */
enum { TOUCHPAD_HANDLE = 1 };
static struct { int spec, value, start; } props[] = {{1, 1, 1}, {2, 5, 5}, {3, 0, 0}};
static const struct { int spec; const char *text; } strings[] = {{100, "Stand-in TouchPad"}, {101, "0.1 (stand-in)"}};
#define COUNT(a) ((int) (sizeof(a) / sizeof(a[0])))

static int prop(int spec)
{
    for (int i = 0; i < COUNT(props); i++)
        if (props[i].spec == spec)
            return i;
    return -1;
}

/* Every device object made is this one, so all speak for the one touchpad. */
static Unk device;

static HRESULT dev_qi(void *self, const GUID *iid, void **out)
{
    *out = same(iid, &IID_IUnknown) || same(iid, &IID_ISynDevice2) ? &device : NULL;
    return *out ? 0 : E_NOINTERFACE;
}
static uint32_t dev_addref(void *self) { return 2; }
static uint32_t dev_release(void *self) { return 1; }

static HRESULT get_property(void *self, int spec, int *value)
{
    int i = prop(spec);
    if (i < 0)
        return E_INVALIDARG;
    *value = props[i].value;
    return 0;
}
static HRESULT get_property_default(void *self, int spec, int *value)
{
    int i = prop(spec);
    if (i < 0)
        return E_INVALIDARG;
    *value = props[i].start;
    return 0;
}
static HRESULT get_string_property(void *self, int spec, WCHAR **value)
{
    for (int i = 0; i < COUNT(strings); i++)
        if (strings[i].spec == spec)
            return *value = bstr(strings[i].text), 0;
    return E_INVALIDARG;
}
static HRESULT set_property(void *self, int spec, int value)
{
    int i = prop(spec);
    if (i < 0)
        return E_INVALIDARG;
    props[i].value = value;
    return 0;
}
static HRESULT select_device(void *self, int handle) { return handle == TOUCHPAD_HANDLE ? 0 : E_INVALIDARG; }
static HRESULT set_property_ex(void *self, int spec, const int *values) { return set_property(self, spec, values[0]); }

static void *device_vtbl[] = {dev_qi, dev_addref, dev_release, get_property, get_property_default,
    get_string_property, set_property, select_device, notimpl, notimpl, notimpl, notimpl, set_property_ex};
static Unk device = {device_vtbl};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    *out = NULL;
    if (same(clsid, &CLSID_SynDevice2Class))
        return dev_qi(&device, iid, out);
    return REGDB_E_CLASSNOTREG;
}
