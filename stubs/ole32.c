/* Stand-in for the COM runtime (ole32.dll) and the HV server under Mono: one server object per
 * process, a fixed table of entries, empty at start; as no HV system answers, a configured entry
 * reports ConnectionKo. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR; /* UTF-16 text after its length in bytes, then two zero bytes */
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;

#define ENTRIES 16
#define CHECK(i) if ((uint32_t)(i) >= ENTRIES) return (HRESULT)0x80070057 /* E_INVALIDARG */
#define IS(a, b) !memcmp(a, &b, sizeof(GUID))

static const GUID CLSID_Server = { 0x77559D2E, 0xC5B1, 0x42EE, { 0xA3, 0x53, 0x21, 0xBF, 0xE4, 0x14, 0x7D, 0x70 } };
static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IDispatch = { 0x00020400, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_ICAENHVServices = { 0xCF4BE501, 0xE51A, 0x4521, { 0xAC, 0x66, 0xD9, 0x27, 0xFA, 0x02, 0xCF, 0xA4 } };

static BSTR entries[ENTRIES]; /* NULL for an empty entry */

static uint32_t length(BSTR s) { return s ? ((uint32_t *)s)[-1] : 0; }

static BSTR copy(BSTR s)
{
    uint32_t len = length(s);
    char *p = calloc(1, 4 + len + 2);
    memcpy(p, &len, 4);
    if (len)
        memcpy(p + 4, s, len);
    return (BSTR)(p + 4);
}

static HRESULT QueryInterface(void *self, const GUID *iid, void **out)
{
    int known = IS(iid, IID_IUnknown) || IS(iid, IID_IDispatch) || IS(iid, IID_ICAENHVServices);
    *out = known ? self : NULL;
    return known ? 0 : (HRESULT)0x80004002; /* E_NOINTERFACE */
}

static uint32_t AddRef(void *self) { return 1; }
static uint32_t Release(void *self) { return 1; }
static HRESULT NotImplemented(void) { return (HRESULT)0x80004001; /* E_NOTIMPL */ }

static HRESULT get_EntryConfig(void *self, int32_t i, BSTR *out)
{
    CHECK(i);
    *out = copy(entries[i]);
    return 0;
}

static HRESULT set_EntryConfig(void *self, int32_t i, BSTR value)
{
    CHECK(i);
    if (entries[i])
        free((char *)entries[i] - 4);
    entries[i] = length(value) ? copy(value) : NULL;
    return 0;
}

static HRESULT get_ConnectionStatus(void *self, int32_t i, int32_t *out)
{
    CHECK(i);
    *out = entries[i] ? 2 : 0; /* ConnectionKo, ConnectionPending */
    return 0;
}

/* IUnknown (0-2), IDispatch (3-6), then ICAENHVServices (7-9). */
static void *vtbl[] = { QueryInterface, AddRef, Release, NotImplemented, NotImplemented, NotImplemented,
    NotImplemented, get_EntryConfig, set_EntryConfig, get_ConnectionStatus };
static void **server = vtbl;

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    *out = NULL;
    return IS(clsid, CLSID_Server) ? QueryInterface(&server, iid, out) : (HRESULT)0x80040154; /* REGDB_E_CLASSNOTREG */
}
