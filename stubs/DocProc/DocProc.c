/* Stand-in for DocProc.dll, the native library of the DigiCheck SmartSource cheque scanner.
   The scanner is a device that is not here: this plain library plays it for libdocprocsharp.
   One SmartSource; properties are kept per handle; events come from the stand-in's own thread;
   FlowStart feeds the documents of the hopper (SCANNER_HOPPER, see ../hopper.h). */
#include <pthread.h>
#include <stdint.h>
#include "../hopper.h"

typedef void (*event_t)(void *handle);
typedef void (*state_event_t)(void *handle, const char *state, const char *method, const char *message);

/* The callback table of libdocprocsharp's DPCallbacks, in the order of DpEvents */
struct callbacks
{
    event_t PoweringUp, PoweredUp, Connected, Readying, ReadyToProcess, Idle, HopperEmpty, MachineDead,
        FlowStopped, DocReadComplete, DocImageComplete, DocImageSnippetComplete, DocComplete, Disconnected,
        PoweredDown, ExceptionInProgress, ExceptionComplete, Warning;
    state_event_t StateException;
};

/* DocProcHandle.DocProcHandleNative */
struct device_record
{
    void *handle;
    uint32_t type, state;
    char name[64];
};

#define UINT_PROPS(X) X(cAppDocDIN) X(imgDocId) X(img1FrontSize) X(img2FrontSize) X(img1RearSize) \
    X(img2RearSize) X(imgSnippetSize) X(wAlert) X(ledState) X(rRdrDocId) X(pEndRearFontNumber) \
    X(pEndRearLogoNumber) X(pEndRearOptions) X(pEndRearPosition) X(pImgCarDocType) X(pImgOptions) \
    X(pStkPocket) X(pAppDocDIN) X(pSorterId) X(pStmpOptions)
#define STRING_PROPS(X) X(iEndFontSetup) X(iImgCarSetupFilePath) X(iRdrFontLoadPath) X(pEndRearLine1) \
    X(pEndRearLine2) X(pEndRearLine3) X(rRdr1CodeLine) X(rRdr2CodeLine) X(rRdr3CodeLine)
#define POINTER_PROPS(X) X(img1FrontPtr) X(img2FrontPtr) X(img1RearPtr) X(img2RearPtr) X(imgSnippetPtr)

/* What the device's thread does next */
enum step { POWER_UP = 1, GO_READY, GO_IDLE, POWER_DOWN, FEED, PROCESS, FLOW_STOP };

struct device
{
    struct callbacks cb;
#define FIELD_UINT(n) uint32_t n;
    UINT_PROPS(FIELD_UINT)
#define FIELD_STRING(n) char n[1024];
    STRING_PROPS(FIELD_STRING)
#define FIELD_POINTER(n) void *n;
    POINTER_PROPS(FIELD_POINTER)
    unsigned char rDoubleDocAdcs[256];
    uint32_t rDoubleDocAdcsSize;
    char document[256];
    int stopping;
    enum step queue[64];
    int head, tail;
    pthread_mutex_t lock;
    pthread_cond_t wake;
    pthread_t thread;
};

static struct device dev = { .lock = PTHREAD_MUTEX_INITIALIZER, .wake = PTHREAD_COND_INITIALIZER };

#define D ((struct device *)handle)
#define EXPORT_UINT(n) \
    uint32_t getDP##n(void *handle) { return D->n; } \
    int32_t setDP##n(void *handle, uint32_t value) { D->n = value; return 0; }
#define EXPORT_STRING(n) \
    int32_t getDP##n(void *handle, char *buffer, uint32_t size) \
    { \
        if (handle != &dev) return 1; \
        if (buffer == NULL) return (int32_t)strlen(D->n) + 1; \
        snprintf(buffer, size, "%s", D->n); \
        return 0; \
    } \
    int32_t setDP##n(void *handle, const char *value) { snprintf(D->n, sizeof D->n, "%s", value ? value : ""); return 0; }
#define EXPORT_POINTER(n) \
    void *getDP##n(void *handle) { return D->n; } \
    int32_t setDP##n(void *handle, void *value) { D->n = value; return 0; }

UINT_PROPS(EXPORT_UINT)
STRING_PROPS(EXPORT_STRING)
POINTER_PROPS(EXPORT_POINTER)

/* The double-document ADC readings: bytes, kept as they were set */
int32_t getDPrDoubleDocAdcs(void *handle, unsigned char *buffer, uint32_t size, uint32_t *actual)
{
    if (handle != &dev) return 1;
    *actual = D->rDoubleDocAdcsSize < size ? D->rDoubleDocAdcsSize : size;
    if (buffer == NULL) return (int32_t)D->rDoubleDocAdcsSize;
    memcpy(buffer, D->rDoubleDocAdcs, *actual);
    return 0;
}

int32_t setDPrDoubleDocAdcs(void *handle, const unsigned char *value, uint32_t size)
{
    D->rDoubleDocAdcsSize = size < sizeof D->rDoubleDocAdcs ? size : sizeof D->rDoubleDocAdcs;
    memcpy(D->rDoubleDocAdcs, value, D->rDoubleDocAdcsSize);
    return 0;
}

static void raise(event_t event)
{
    if (event)
        event(&dev);
}

static void post(enum step step)
{
    pthread_mutex_lock(&dev.lock);
    dev.queue[dev.tail++ % 64] = step;
    pthread_cond_signal(&dev.wake);
    pthread_mutex_unlock(&dev.lock);
}

static void feed(void)
{
    unsigned int size;
    char *micr;
    if (dev.stopping)
        return;
    if (!hopper_next(dev.document, sizeof dev.document))
    {
        raise(dev.cb.FlowStopped);
        return;
    }
    micr = (char *)hopper_part(dev.document, "micr", &size);
    if (micr)
        micr[strcspn(micr, "\r\n")] = 0;
    snprintf(dev.rRdr1CodeLine, sizeof dev.rRdr1CodeLine, "%s", micr ? micr : "");
    free(micr);
    dev.rRdrDocId++;
    raise(dev.cb.DocReadComplete);
}

static void process(void)
{
    char pocket[1024];
    free(dev.img1FrontPtr);
    free(dev.img1RearPtr);
    dev.img1FrontPtr = hopper_part(dev.document, "front", &dev.img1FrontSize);
    dev.img1RearPtr = hopper_part(dev.document, "rear", &dev.img1RearSize);
    dev.imgDocId = dev.cAppDocDIN = dev.pAppDocDIN;
    raise(dev.cb.DocImageComplete);
    raise(dev.cb.DocComplete);
    hopper_to_pocket(dev.document, dev.pStkPocket, pocket, sizeof pocket);
    post(FEED);
}

static void *run(void *unused)
{
    for (;;)
    {
        enum step step;
        pthread_mutex_lock(&dev.lock);
        while (dev.head == dev.tail)
            pthread_cond_wait(&dev.wake, &dev.lock);
        step = dev.queue[dev.head++ % 64];
        pthread_mutex_unlock(&dev.lock);
        switch (step)
        {
        case POWER_UP: raise(dev.cb.PoweringUp); raise(dev.cb.PoweredUp); break;
        case GO_READY: raise(dev.cb.Readying); raise(dev.cb.ReadyToProcess); break;
        case GO_IDLE: raise(dev.cb.Idle); break;
        case POWER_DOWN: raise(dev.cb.PoweredDown); break;
        case FEED: feed(); break;
        case PROCESS: process(); break;
        case FLOW_STOP: dev.stopping = 1; raise(dev.cb.FlowStopped); break;
        }
    }
    return unused;
}

int32_t getDPDevices(struct device_record *devices, uint32_t *count)
{
    if (devices && *count > 0)
    {
        devices[0].handle = &dev;
        devices[0].type = 7;
        devices[0].state = 2;
        snprintf(devices[0].name, sizeof devices[0].name, "SmartSource");
    }
    *count = 1;
    return 0;
}

void *DPOpenHandleEx(uint32_t type, const char *trkBaseWrite, const char *trkBaseConfig, uint32_t openFlags)
{
    if (!dev.thread)
        pthread_create(&dev.thread, NULL, run, NULL);
    return &dev;
}

void DPCloseHandle(void *handle) {}

int32_t DPSetCallBacks(void *handle, const struct callbacks *callbacks)
{
    D->cb = *callbacks;
    return 0;
}

int32_t DPPowerUp(void *handle) { post(POWER_UP); return 0; }
int32_t DPGoReadyToProcess(void *handle) { post(GO_READY); return 0; }
int32_t DPGoIdle(void *handle) { post(GO_IDLE); return 0; }
int32_t DPPowerDown(void *handle) { post(POWER_DOWN); return 0; }
int32_t DPFlowStart(void *handle, int32_t mode) { D->stopping = 0; post(FEED); return 0; }
int32_t DPFlowStop(void *handle) { post(FLOW_STOP); return 0; }
int32_t DPDocAccept(void *handle) { return 0; }
int32_t DPDocProcess(void *handle) { post(PROCESS); return 0; }
