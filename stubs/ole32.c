/* Stand-in for Windows' COM runtime (ole32's CoCreateInstance) and the touchpad driver's COM
 * server, neither of which exists here. It is no driver: it holds one touchpad with a few settings
 * and zones, makes plugins with a fixed list of actions, and tells its sinks of the gestures that
 * PlayGesture plays, which on the real host the touchpad does.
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
#define CONNECT_E_NOCONNECTION ((HRESULT) 0x80040200)
#define CONNECT_E_ADVISELIMIT ((HRESULT) 0x80040201)

static const GUID IID_IUnknown = {0, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_ISynDevice2 = {0x4FF2C59B, 0x0D34, 0x42F1, {0xA3, 0xFC, 0x43, 0xAB, 0xC2, 0xEB, 0x70, 0xC7}};
static const GUID IID_Events = {0x513F1384, 0x1B4E, 0x4533, {0x97, 0x5D, 0x42, 0xC7, 0x87, 0x66, 0x8C, 0x08}};
static const GUID IID_IConnectionPointContainer = {0xB196B284, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_IConnectionPoint = {0xB196B286, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_ISynPlugin = {0xFB16AA71, 0xF2DD, 0x45CF, {0x9B, 0x1B, 0x1C, 0x5F, 0x73, 0x2A, 0x4B, 0x21}};
static const GUID CLSID_SynDevice2Class = {0xA5D8CC60, 0xF629, 0x4C13, {0x83, 0xA3, 0x55, 0xCB, 0x38, 0x03, 0x1A, 0x70}};
static const GUID CLSID_SynPluginClass = {0xB7A9DB83, 0x64AA, 0x4930, {0xB1, 0x71, 0x82, 0xB7, 0x92, 0x12, 0x57, 0x82}};

static int same(const GUID *x, const GUID *y) { return !memcmp(x, y, sizeof(GUID)); }

static HRESULT query(Unk *u, const GUID *iid, void **out) { return ((HRESULT (*)(Unk *, const GUID *, void **)) u->vtbl[0])(u, iid, out); }
static uint32_t addref(Unk *u) { return ((uint32_t (*)(Unk *)) u->vtbl[1])(u); }
static uint32_t release(Unk *u) { return ((uint32_t (*)(Unk *)) u->vtbl[2])(u); }

/* Makes *slot hold u (or nothing), counting the reference it takes and the one it drops. */
static void hold(Unk **slot, Unk *u)
{
    if (u)
        addref(u);
    if (*slot)
        release(*slot);
    *slot = u;
}

static WCHAR *bstr_alloc(uint32_t bytes)
{
    uint32_t *p = calloc(1, 4 + bytes + 2);
    p[0] = bytes;
    return (WCHAR *) (p + 1);
}
static WCHAR *bstr(const char *s)
{
    WCHAR *w = bstr_alloc(2 * strlen(s));
    for (int i = 0; s[i]; i++)
        w[i] = (unsigned char) s[i];
    return w;
}
static void bstr_free(WCHAR *w)
{
    if (w)
        free((uint32_t *) w - 1);
}

static HRESULT notimpl(void) { return E_NOTIMPL; }
#define COUNT(a) ((int) (sizeof(a) / sizeof(a[0])))

/* The touchpad: its handle, its integer properties by specifier (1 enabled, 2 sensitivity, 3 tap
 * to click) with their starting values, and its string properties (100 name, 101 driver version). */
enum { TOUCHPAD_HANDLE = 1 };
static struct { int spec, value, start; } props[] = {{1, 1, 1}, {2, 5, 5}, {3, 0, 0}};
static const struct { int spec; const char *text; } strings[] = {{100, "Stand-in TouchPad"}, {101, "0.1 (stand-in)"}};

static int prop(int spec)
{
    for (int i = 0; i < COUNT(props); i++)
        if (props[i].spec == spec)
            return i;
    return -1;
}

/* A plugin: a name, a fixed list of actions, and the properties kept for each action. */
static const char *action_names[] = {"Scroll", "Zoom", "Launch"};
typedef struct {
    void **vtbl;
    uint32_t refs;
    struct { WCHAR *text; uint8_t *blob; int size, value; } actions[COUNT(action_names)];
} Plugin;

static HRESULT plugin_qi(Plugin *self, const GUID *iid, void **out)
{
    *out = same(iid, &IID_IUnknown) || same(iid, &IID_ISynPlugin) ? self : NULL;
    if (!*out)
        return E_NOINTERFACE;
    self->refs++;
    return 0;
}
static uint32_t plugin_addref(Plugin *self) { return ++self->refs; }
static uint32_t plugin_release(Plugin *self)
{
    if (--self->refs)
        return self->refs;
    for (int i = 0; i < COUNT(action_names); i++) {
        bstr_free(self->actions[i].text);
        free(self->actions[i].blob);
    }
    free(self);
    return 0;
}
static HRESULT get_name(Plugin *self, WCHAR **name) { return *name = bstr("Stand-in plugin"), 0; }
static HRESULT get_number_of_actions(Plugin *self, int *count) { return *count = COUNT(action_names), 0; }
static int known_action(int index) { return index >= 0 && index < COUNT(action_names); }
static HRESULT get_action_name(Plugin *self, int index, WCHAR **name)
{
    if (!known_action(index))
        return E_INVALIDARG;
    *name = bstr(action_names[index]);
    return 0;
}
static HRESULT set_action_string_property(Plugin *self, int index, const WCHAR *text)
{
    if (!known_action(index))
        return E_INVALIDARG;
    uint32_t bytes = text ? ((const uint32_t *) text)[-1] : 0;
    bstr_free(self->actions[index].text);
    self->actions[index].text = memcpy(bstr_alloc(bytes), text, bytes);
    return 0;
}
static HRESULT set_action_blob_property(Plugin *self, int index, int size, const uint8_t *data)
{
    if (!known_action(index))
        return E_INVALIDARG;
    free(self->actions[index].blob);
    self->actions[index].blob = memcpy(malloc(size + 1), data, size);
    self->actions[index].size = size;
    return 0;
}
static HRESULT set_action_property(Plugin *self, int index, int value)
{
    if (!known_action(index))
        return E_INVALIDARG;
    self->actions[index].value = value;
    return 0;
}

static void *plugin_vtbl[] = {plugin_qi, plugin_addref, plugin_release, get_name, get_number_of_actions,
    get_action_name, set_action_string_property, set_action_blob_property, set_action_property};

/* The touchpad's zones 0 to 2: the plugin and action each holds now, and before any change. The
 * stand-in's own plugin is held by the stand-in and by the three zones. */
static Plugin own_plugin = {plugin_vtbl, 1 + 3};
static struct { Unk *plugin, *start_plugin; int action, start_action; } zones[] = {
    {(Unk *) &own_plugin, (Unk *) &own_plugin, 0, 0}, {(Unk *) &own_plugin, (Unk *) &own_plugin, 1, 1},
    {(Unk *) &own_plugin, (Unk *) &own_plugin, 2, 2}};

/* Every device object made is this one, so all speak for the one touchpad. It is also the
 * container of its one connection point, whose sinks have the cookies 1 to 8; the notification
 * sink is the one that SetGestureActionNotification hands in. */
static Unk device, container, point;
static Unk *sinks[8], *notification_sink;

static HRESULT dev_qi(void *self, const GUID *iid, void **out)
{
    *out = same(iid, &IID_IUnknown) || same(iid, &IID_ISynDevice2) ? &device
        : same(iid, &IID_IConnectionPointContainer) ? &container : NULL;
    return *out ? 0 : E_NOINTERFACE;
}
static uint32_t dev_addref(void *self) { return 2; }
static uint32_t dev_release(void *self) { return 1; }

static HRESULT find_connection_point(void *self, const GUID *iid, Unk **out)
{
    *out = same(iid, &IID_Events) ? &point : NULL;
    return *out ? 0 : CONNECT_E_NOCONNECTION;
}
static HRESULT point_qi(void *self, const GUID *iid, void **out)
{
    *out = same(iid, &IID_IUnknown) || same(iid, &IID_IConnectionPoint) ? &point : NULL;
    return *out ? 0 : E_NOINTERFACE;
}
static HRESULT advise(void *self, Unk *sink, int *cookie)
{
    for (int i = 0; i < COUNT(sinks); i++)
        if (!sinks[i]) {
            *cookie = i + 1;
            return query(sink, &IID_Events, (void **) &sinks[i]);
        }
    return CONNECT_E_ADVISELIMIT;
}
static HRESULT unadvise(void *self, int cookie)
{
    if (cookie < 1 || cookie > COUNT(sinks) || !sinks[cookie - 1])
        return CONNECT_E_NOCONNECTION;
    hold(&sinks[cookie - 1], NULL);
    return 0;
}

static void *container_vtbl[] = {dev_qi, dev_addref, dev_release, notimpl, find_connection_point};
static void *point_vtbl[] = {point_qi, dev_addref, dev_release, notimpl, notimpl, advise, unadvise, notimpl};
static Unk container = {container_vtbl}, point = {point_vtbl};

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
static int known_zone(int zone) { return zone >= 0 && zone < COUNT(zones); }
static HRESULT set_plugin_action(void *self, int zone, Unk *plugin, int action)
{
    if (!known_zone(zone))
        return E_INVALIDARG;
    hold(&zones[zone].plugin, plugin);
    zones[zone].action = action;
    return 0;
}
static HRESULT hand_back(Unk *plugin, int action, Unk **out_plugin, int *out_action)
{
    if (plugin)
        addref(plugin);
    *out_plugin = plugin;
    *out_action = action;
    return 0;
}
static HRESULT get_plugin_action(void *self, int zone, Unk **plugin, int *action)
{
    return known_zone(zone) ? hand_back(zones[zone].plugin, zones[zone].action, plugin, action) : E_INVALIDARG;
}
static HRESULT get_plugin_action_default(void *self, int zone, Unk **plugin, int *action)
{
    return known_zone(zone) ? hand_back(zones[zone].start_plugin, zones[zone].start_action, plugin, action) : E_INVALIDARG;
}
static HRESULT set_gesture_action_notification(void *self, uint32_t process, Unk *sink, int value, int value_ex)
{
    hold(&notification_sink, sink);
    return 0;
}
static HRESULT set_property_ex(void *self, int spec, const int *values) { return set_property(self, spec, values[0]); }

static void *device_vtbl[] = {dev_qi, dev_addref, dev_release, get_property, get_property_default,
    get_string_property, set_property, select_device, set_plugin_action, get_plugin_action,
    get_plugin_action_default, set_gesture_action_notification, set_property_ex};
static Unk device = {device_vtbl};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    *out = NULL;
    if (same(clsid, &CLSID_SynDevice2Class))
        return dev_qi(&device, iid, out);
    if (same(clsid, &CLSID_SynPluginClass)) {
        Plugin *plugin = calloc(1, sizeof(Plugin));
        plugin->vtbl = plugin_vtbl;
        return plugin_qi(plugin, iid, out);
    }
    return REGDB_E_CLASSNOTREG;
}

static void tell(Unk *sink, int type, int size, const uint8_t *data)
{
    if (sink)
        ((HRESULT (*)(Unk *, int, int, const uint8_t *)) sink->vtbl[3])(sink, type, size, data);
}

/* Plays a gesture on the touchpad: every advised sink and the notification sink are told of it. */
void PlayGesture(int type, int size, const uint8_t *data)
{
    for (int i = 0; i < COUNT(sinks); i++)
        tell(sinks[i], type, size, data);
    tell(notification_sink, type, size, data);
}
