/* Stand-in for VisionAPI, the native library of the Eldalix VisionX cheque scanner (a device that is
   not here). One connected device; it answers the program's window with WM messages (the number given
   to StartUp, wParam = event code, lParam = data), posted through Mono's XplatUI.PostMessage as Windows
   would post them. StartFeeding takes the documents of the hopper (SCANNER_HOPPER, see ../hopper.h).
   The images are handed over in memory below 2 GiB: the program reads their addresses as 32-bit ints. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <sys/mman.h>
#include <time.h>
#include <unistd.h>
#include "../hopper.h"

enum { CONNECTED = 0, DISCONNECTED = 1, NEW_DOCUMENT = 2, MICR_AVAILABLE = 3, SET_ITEM_OUTPUT = 4,
       DOCUMENT_IN_POCKET = 5, IMAGES_READY = 7, DOCUMENT_COMPLETED = 9 };
enum { SUCCESS = 1, DEVICE_ID = 1, FEATURE_PRINTER_TYPE = 13, PRINTER_AGP = 2, DPM = 100 };

/* Eldalix.VisionAPI's NativeDeviceParameters and the structs it holds */
struct image_properties { uint32_t Format, Paging, Resolution, ColorDepth, Threshold; };
struct snippet { uint32_t Xposition, Yposition, Width, Height, Orientation, Color, Compression; int32_t Millimeters; };
struct snippet_properties { int32_t Enable, Front; struct snippet Properties; };
struct device_parameters
{
    int32_t bMICREnable;
    uint32_t nMICRFont, nMICRSpaces;
    int32_t bMICRSaveSamples;
    char cRejectSymbol;
    int32_t bReserved;
    uint32_t nReserved;
    struct image_properties Front1, Front2, Rear1, Rear2;
    int32_t bPrintEnable, bOneDoc;
    struct snippet_properties Snippets[10];
    uint32_t nFeedingMode;
};
struct images_struct { int32_t DocNumber, Images, SnippetFront; };
struct compressed_image { int32_t pBuffer, BufferLen; };
struct device_list_entry { int32_t Connected, DeviceID, DeviceType; char DeviceSerialNumber[11]; };
struct logfont { int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight; uint8_t lfFlags[8]; char lfFaceName[32]; };

static struct
{
    intptr_t hwnd;
    void *domain; /* the application domain of the program's window */
    int32_t msg;
    const char *state;
    struct device_parameters parameters;
    char codeline[256], print[1024];
    int docid, current, pocket, feeding, stopping;
    pthread_mutex_t lock;
    pthread_cond_t pocketed;
} dev = { .state = "Shutdown", .lock = PTHREAD_MUTEX_INITIALIZER, .pocketed = PTHREAD_COND_INITIALIZER };

/* Posts the event to the program's window, as Windows' PostMessage would: through Mono's XplatUI */
static void post(int code, intptr_t data, int own_thread)
{
    void *(*attach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_attach");
    void (*detach)(void *) = dlsym(RTLD_DEFAULT, "mono_thread_detach");
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *thread = attach(dev.domain);
    void *xplatui = class_from_name(image_loaded("System.Windows.Forms"), "System.Windows.Forms", "XplatUI");
    void *hwnd = (void *)dev.hwnd, *wparam = (void *)(intptr_t)code, *lparam = (void *)data;
    int32_t msg = dev.msg;
    void *args[] = { &hwnd, &msg, &wparam, &lparam };
    invoke(method_from_name(xplatui, "PostMessage", 4), NULL, args, NULL);
    if (own_thread)
        detach(thread);
}

/* Memory below 2 GiB; the block's size is kept in front of it */
static void *low_alloc(size_t size)
{
    uintptr_t at;
    size += 16;
    for (at = 0x10000000; at < 0x7f000000; at += 0x1000000)
    {
        void *block = mmap((void *)at, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (block != MAP_FAILED)
        {
            *(size_t *)block = size;
            return (char *)block + 16;
        }
    }
    return NULL;
}

static void low_free(void *data)
{
    char *block = (char *)data - 16;
    munmap(block, *(size_t *)block);
}

/* The images struct of event 7: its table holds the front image at [0] and the rear at [2] */
static struct images_struct *images(const char *document, int docid)
{
    unsigned int front_size, rear_size;
    unsigned char *front = dev.parameters.Front1.Format ? hopper_part(document, "front", &front_size) : NULL;
    unsigned char *rear = dev.parameters.Rear1.Format ? hopper_part(document, "rear", &rear_size) : NULL;
    struct images_struct *result = low_alloc(sizeof *result + 4 * sizeof(struct compressed_image)
                                             + (front ? front_size : 0) + (rear ? rear_size : 0));
    struct compressed_image *table = (struct compressed_image *)(result + 1);
    char *copy = (char *)(table + 4);
    memset(table, 0, 4 * sizeof *table);
    if (front)
    {
        memcpy(copy, front, front_size);
        table[0].pBuffer = (int32_t)(intptr_t)copy;
        table[0].BufferLen = front_size;
        copy += front_size;
    }
    if (rear)
    {
        memcpy(copy, rear, rear_size);
        table[2].pBuffer = (int32_t)(intptr_t)copy;
        table[2].BufferLen = rear_size;
    }
    free(front);
    free(rear);
    result->DocNumber = docid;
    result->Images = (int32_t)(intptr_t)table;
    result->SnippetFront = 0;
    return result;
}

static void *feed(void *unused)
{
    char document[256], pocket[1024], print[1400];
    while (!dev.stopping && hopper_next(document, sizeof document))
    {
        unsigned int size;
        char *micr = (char *)hopper_part(document, "micr", &size);
        int docid = ++dev.docid;
        if (micr)
            micr[strcspn(micr, "\r\n")] = 0;
        snprintf(dev.codeline, sizeof dev.codeline, "%s", micr ? micr : "");
        free(micr);
        dev.current = docid;
        dev.pocket = 0;
        post(NEW_DOCUMENT, docid, 1);
        post(MICR_AVAILABLE, docid, 1);
        post(SET_ITEM_OUTPUT, docid, 1);
        pthread_mutex_lock(&dev.lock);
        while (!dev.pocket && !dev.stopping)
        {
            struct timespec until;
            clock_gettime(CLOCK_REALTIME, &until);
            until.tv_sec += 1;
            pthread_cond_timedwait(&dev.pocketed, &dev.lock, &until);
        }
        pthread_mutex_unlock(&dev.lock);
        if (dev.stopping)
            break;
        post(IMAGES_READY, (intptr_t)images(document, docid), 1);
        hopper_to_pocket(document, dev.pocket, pocket, sizeof pocket);
        if (dev.print[0])
        {
            FILE *endorsement;
            snprintf(print, sizeof print, "%s/%s.print.txt", pocket, document);
            if ((endorsement = fopen(print, "w")) != NULL)
            {
                fputs(dev.print, endorsement);
                fclose(endorsement);
            }
            dev.print[0] = 0;
        }
        post(DOCUMENT_IN_POCKET, docid, 1);
        post(DOCUMENT_COMPLETED, docid, 1);
        usleep(60000000 / DPM); /* the transport's pace: DPM documents a minute */
    }
    if (!dev.stopping)
        dev.state = "Online";
    dev.feeding = 0;
    return unused;
}

uint32_t VApiGetDeviceList(struct device_list_entry *list, uint32_t length, uint32_t *detected)
{
    memset(list, 0, length * sizeof *list);
    list[0].Connected = 1;
    list[0].DeviceID = DEVICE_ID;
    list[0].DeviceType = 0;
    snprintf(list[0].DeviceSerialNumber, sizeof list[0].DeviceSerialNumber, "VX00000001");
    *detected = 1;
    return 0;
}

uint32_t VApiSelectDevice(const char *serialNumber, uint32_t deviceType) { return 0; }
int VApiUnload(void) { return SUCCESS; }

uint32_t StartUp(int32_t hwnd, uint32_t msg)
{
    void *(*current_domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    dev.domain = current_domain();
    dev.hwnd = hwnd;
    dev.msg = (int32_t)msg;
    dev.stopping = 0;
    dev.state = "ChangeParameters";
    post(CONNECTED, 0, 0);
    return DEVICE_ID;
}

int ShutDown(uint32_t id)
{
    dev.stopping = 1;
    dev.state = "Shutdown";
    post(DISCONNECTED, 0, 0);
    return SUCCESS;
}

int GetDeviceStateString(uint32_t id, char *state, int maxLength)
{
    snprintf(state, maxLength, "%s", dev.state);
    return SUCCESS;
}

int ChangeParameters(uint32_t id) { dev.state = "ChangeParameters"; return SUCCESS; }
int SetDeviceParameters(uint32_t id, struct device_parameters parameters) { dev.parameters = parameters; return SUCCESS; }
int GetDeviceParameters(uint32_t id, struct device_parameters *parameters) { *parameters = dev.parameters; return SUCCESS; }

/* Historical counters: the documents fed since the library was loaded; no cards, no franking here */
int GetHistoricalCounter(uint32_t id, uint32_t counter, uint32_t *value)
{
    *value = counter == 0 ? (uint32_t)dev.docid : 0;
    return SUCCESS;
}

/* Virtual endorsement areas: each property's data as it was set (a RECT, a COLORREF, a LOGFONT) */
static const size_t area_property_size[] = { 16, 4, 60 };
static unsigned char area_properties[4][3][60];

int SetVirtualEndorsementAreaProperty(uint32_t id, uint32_t area, uint32_t property, const void *data)
{
    if (area >= 4 || property >= 3)
        return 0;
    memcpy(area_properties[area][property], data, area_property_size[property]);
    return SUCCESS;
}

int GetVirtualEndorsementAreaProperty(uint32_t id, uint32_t area, uint32_t property, void *data)
{
    if (area >= 4 || property >= 3)
        return 0;
    memcpy(data, area_properties[area][property], area_property_size[property]);
    return SUCCESS;
}
int SetIQAParameter(uint32_t id, uint32_t image, uint32_t test, uint32_t parameter, int value) { return SUCCESS; }
int OnLine(uint32_t id) { dev.state = "Online"; return SUCCESS; }

int SendPrinterData(uint32_t id, uint32_t head, struct logfont font, const char *text, uint32_t textPosition,
                    const char *imagePath, uint32_t imagePosition, uint32_t sourceType)
{
    snprintf(dev.print, sizeof dev.print, "%s", text ? text : "");
    return SUCCESS;
}

int StartFeeding(uint32_t id)
{
    pthread_t thread;
    if (!dev.feeding)
    {
        dev.feeding = 1;
        dev.state = "Feeding";
        pthread_create(&thread, NULL, feed, NULL);
        pthread_detach(thread);
    }
    return SUCCESS;
}

int GetMaxDPM(uint32_t id, int *dpm) { *dpm = DPM; return SUCCESS; }

int GetDeviceFeature(uint32_t id, uint32_t feature, void *value, uint32_t size)
{
    memset(value, 0, size);
    if (feature == FEATURE_PRINTER_TYPE)
        *(int32_t *)value = PRINTER_AGP;
    return SUCCESS;
}

int GetDocumentLength(uint32_t id, uint32_t docid, uint32_t *length)
{
    *length = docid == (uint32_t)dev.current ? 175 : 0;
    return SUCCESS;
}

int GetMicrCodeline(uint32_t id, char *destination, uint32_t maxLength)
{
    snprintf(destination, maxLength, "%s", dev.codeline);
    return SUCCESS;
}

int GetMicrCodelineEx(uint32_t id, char *destination, uint32_t maxLength, int *rejects, int *fixed, int *level)
{
    *rejects = *fixed = *level = 0;
    return GetMicrCodeline(id, destination, maxLength);
}

int SetPocket(uint32_t id, uint32_t docid, uint8_t pocket)
{
    pthread_mutex_lock(&dev.lock);
    dev.pocket = pocket;
    pthread_cond_signal(&dev.pocketed);
    pthread_mutex_unlock(&dev.lock);
    return SUCCESS;
}

int GetIQAResults(uint32_t id, uint32_t docid, uint32_t image, uint32_t test, int *value) { *value = 0; return SUCCESS; }
int GetIQAValues(uint32_t id, uint32_t docid, uint32_t image, uint32_t parameter, int *value) { *value = 0; return SUCCESS; }
int FreeImagesBuffer(struct images_struct *images) { low_free(images); return SUCCESS; }
int FreeSnippetBuffer(struct images_struct *images) { low_free(images); return SUCCESS; }

int GetMagCardResult(uint32_t id, char *result, uint32_t length)
{
    snprintf(result, length, "%s", "");
    return SUCCESS;
}

int GetOCRCodeline(uint32_t id, unsigned char *bitmap, char *destination, uint32_t length, int font, int threshold)
{
    snprintf(destination, length, "%s", "");
    return SUCCESS;
}
