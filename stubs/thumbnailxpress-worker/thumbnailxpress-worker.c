/*
 * Stand-in for the ThumbnailXpress native worker (the thumbnail renderer behind the
 * ThumbnailXpress control of 004 and 005). It is not that renderer: it keeps each control's
 * settings, items, selection and filters, reads image files with libgdiplus (type, page count,
 * thumbnails), lays the items out on a virtual grid of cells, draws nothing on screen and reports
 * events through the callback the control registers. Built twice by
 * stubs/worker.targets: TN_WORKER_VERSION 5 (004) and 6 (005) differ only in
 * TN_SetPDFWorkerDLL. It unlocks nothing: licence values are stored and compared with nothing.
 *
 * Conventions of the callers (004/005 src/WorkerImports.cs under Mono on Linux):
 * - every TN_* returns 1 on success, 0 on failure with the ErrorInfo (when passed) filled;
 * - IntPtr ID is this file's Tn*; plain strings and StringBuilders are UTF-8, BStr strings
 *   UTF-16 (see bstr()); bool is a 4-byte int;
 * - "UniqueItemID" parameters, and the "Index" of TN_GetItemStatus/TN_GetItemType, are item IDs
 *   (1, 2, ... never reused); ID 0 is an item not in a collection, answered from its ItemInfo;
 * - rectangles come back as x, y, width, height;
 * - TN_GetDisplayRect is called with a NULL ID before TN_Initialize.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fnmatch.h>
#include <limits.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>
#include "../utf16.h"

#ifndef TN_WORKER_VERSION
#define TN_WORKER_VERSION 6
#endif

/* Error numbers shared with the managed side (005 src/InternalConstants.cs). */
enum { ERR_PARAM = 16002, ERR_RANGE = 16003, ERR_FILE = 16005, ERR_UNSUPPORTED = 16007, ERR_ILLEGAL = 16010 };
/* ThumbnailType, ThumbnailStatus and ThumbnailOpBits values (005 ThumbnailXpressEvents.cs). */
enum { T_UNKNOWN = 0, T_UNSUPPORTED = 2, T_IMAGE = 3, T_PARENT = 6, T_SUBDIR = 7 };
enum { S_NOTVALIDATED = 0, S_VALIDATED = 1, S_GENERATED = 3, S_FAILED = 4, S_CANCELED = 6 };
enum { OP_MEMORY = 1, OP_MULTIPAGE = 2 };
/* Event types: SelectedIndexChange 0, ItemComplete 2, Error 3, LoadFromStream 4. */
enum { EV_SELECTION = 0, EV_COMPLETE = 2, EV_ERROR = 3, EV_STREAM = 4 };

/*
 * ErrorInfo, a formatted class passed [In, Out]:
 *   int32 Number (offset 0); char Message[1024] (offset 4, ByValTStr, UTF-8 on Mono). Size 1028.
 */
typedef struct { int32_t Number; char Message[1024]; } ErrorInfo;

/*
 * ItemInfo, a formatted class passed [In, Out], all int32 then UTF-8 ByValTStr arrays:
 *   ID 0, OpMask 4, Type 8, Status 12, PageNum 16, PageCount 20, CellBackColor 24,
 *   CellBorderColor 28, AnnotationDataType 32, ErrorNumber 36, PdfRepair 40 (BOOL),
 *   Filename[2084] 44, Descriptor[1024] 2128, DescriptorExt[1024] 3152, PdfPassword[260] 4176,
 *   AnnotationsFilename[260] 4436, ErrorDescription[1024] 4696. Size 5720.
 */
typedef struct {
    int32_t ID, OpMask, Type, Status, PageNum, PageCount, CellBackColor, CellBorderColor;
    int32_t AnnotationDataType, ErrorNumber, PdfRepair;
    char Filename[2084], Descriptor[1024], DescriptorExt[1024], PdfPassword[260];
    char AnnotationsFilename[260], ErrorDescription[1024];
} ItemInfo;

/*
 * SystemTime, a formatted class (Win32 SYSTEMTIME): eight uint16 fields Year 0, Month 2,
 * DayOfWeek 4, Day 6, Hour 8, Minute 10, Second 12, Milliseconds 14, in UTC. Size 16.
 */
typedef struct { uint16_t Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds; } SystemTime;

/*
 * FilterItemInfo, a formatted class passed [In, Out]:
 *   char FilterName[260] 0 (UTF-8 ByValTStr); int32 Type 260 (FilterType); int32 Comparison 264
 *   (FilterComparison); char FilenamePattern[260] 268; SystemTime Date 528; int32 Size 544;
 *   int32 BOOLs CaseSensitive 548, IncludeParentDirectory 552, IncludeSubDirectory 556,
 *   IncludeHidden 560, MatchAppliesToDirectory 564, Enabled 568. Size 572.
 */
typedef struct {
    char FilterName[260];
    int32_t Type, Comparison;
    char FilenamePattern[260];
    SystemTime Date;
    int32_t Size, CaseSensitive, IncludeParentDirectory, IncludeSubDirectory, IncludeHidden;
    int32_t MatchAppliesToDirectory, Enabled;
} FilterItemInfo;

/*
 * LogFont (Win32 LOGFONT) never crosses as a struct: ThumbnailXpress.Font passes its fields to
 * TN_SetFont as 13 ints (lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight, then the eight
 * bytes lfItalic .. lfPitchAndFamily widened) and lfFaceName[32] as a UTF-8 string.
 */

_Static_assert(sizeof(ErrorInfo) == 1028, "ErrorInfo layout");
_Static_assert(sizeof(ItemInfo) == 5720, "ItemInfo layout");
_Static_assert(sizeof(SystemTime) == 16, "SystemTime layout");
_Static_assert(sizeof(FilterItemInfo) == 572, "FilterItemInfo layout");

/* The libgdiplus flat API this file uses (Debian's libgdiplus, linked with -lgdiplus). */
typedef void GpImage;
typedef void GpGraphics;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef struct { uint32_t GdiplusVersion; void *DebugEventCallback; int SuppressBackgroundThread, SuppressExternalCodecs; } GdiplusStartupInput;
int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipLoadImageFromFile(const uint16_t *filename, GpImage **image);
int GdipDisposeImage(GpImage *image);
int GdipGetImageWidth(GpImage *image, uint32_t *width);
int GdipGetImageHeight(GpImage *image, uint32_t *height);
int GdipImageGetFrameDimensionsCount(GpImage *image, uint32_t *count);
int GdipImageGetFrameDimensionsList(GpImage *image, GUID *dimensions, uint32_t count);
int GdipImageGetFrameCount(GpImage *image, const GUID *dimension, uint32_t *count);
int GdipImageSelectActiveFrame(GpImage *image, const GUID *dimension, uint32_t index);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, GpImage **bitmap);
int GdipGetImageGraphicsContext(GpImage *image, GpGraphics **graphics);
int GdipGraphicsClear(GpGraphics *graphics, uint32_t argb);
int GdipDrawImageRectI(GpGraphics *graphics, GpImage *image, int x, int y, int width, int height);
int GdipDeleteGraphics(GpGraphics *graphics);
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A
#define PIXEL_FORMAT_32BPP_PARGB 0xE200B /* drawn in place into memory the caller gives */

/* The control's size is not passed to the worker (its window is a Mono handle, not one the
 * worker can ask), so the grid is laid out on the control's designed size, 200 x 200. */
#define DISPLAY_SIZE 200

typedef void (*EventCallback)(int type, void *dummy, void *info);
typedef int (*DesignRunProc)(void *user);

/* Integer settings, each read back by its TN_Get* (keys of Tn.s). */
enum {
    K_BACKCOLOR, K_TEXTBACKCOLOR, K_SELECTBACKCOLOR, K_FORECOLOR, K_SPACINGCOLOR, K_BORDERSTYLE,
    K_CELLHEIGHT, K_CELLHSPACING, K_CELLBORDERCOLOR, K_CELLBORDERWIDTH, K_CELLVSPACING, K_CELLWIDTH,
    K_DEBUG, K_ALIGNMENT, K_DISPLAY, K_ERRORACTION, K_LOGLEVEL, K_MAXBITDEPTH, K_MAXTHREADS,
    K_SCROLLDIR, K_LEFT, K_TOP, K_RIGHT, K_BOTTOM, K_DEFAULTICON, K_HOURGLASS, K_REQUEST, K_HUNG,
    K_PRESERVEBLACK, K_CAMERARAW, K_CAMERARAWTHUMB, K_PDFREPAIR, K_PDFONLY, K_DRILLDOWN,
    K_INTERDRAG, K_INTRADRAG, K_DRAGSOURCE, K_DROPTARGET, K_EVALMODE, K_CACHELIMIT, K_SELMODE,
    K_SCROLLBAR, K_COUNT
};
/* String settings (keys of Tn.str). */
enum {
    Z_LOGFILE, Z_FTPUSER, Z_FTPPASSWORD, Z_PROXY, Z_PDFPASSWORD, Z_SOLUTION, Z_OEMKEY, Z_IXSOLUTION,
    Z_IXOEMKEY, Z_PDFXSOLUTION, Z_PDFXOEMKEY, Z_PDFWORKER, Z_FONTFOLDER, Z_CMAPFOLDER, Z_FACE,
    Z_COUNT
};

typedef struct { ItemInfo i; unsigned char *data; int length; } Item;
typedef struct { int type, includeExtension; char prefix[260], suffix[260]; } Rule;
typedef struct { int type; struct { int a, b; char message[1024]; } info; } Event;

typedef struct {
    int s[K_COUNT];
    char str[Z_COUNT][2084];
    uint32_t keys[3][4];
    int pdfCodes[4], font[13], enabled[11], top, locks[3], updates, pdfControl, pdfVersion, logged;
    void *window, *errorIcon, *generatingIcon, *notateXpress;
    EventCallback callback;
    Event *queue;
    int queued, delivered;
    Item **items;
    int count, nextId;
    int *selected, nselected;
    FilterItemInfo *filters;
    int nfilters;
    Rule *rules;
    int nrules;
} Tn;

static DesignRunProc designRun;
static void *designRunUser;

/* ---- helpers ---------------------------------------------------------------------------- */

/* snprintf that may cut its output short, as every fixed buffer here does. */
static void format(char *dst, size_t size, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(dst, size, fmt, ap);
    va_end(ap);
}

static void copy(char *dst, size_t size, const char *src) { format(dst, size, "%s", src ? src : ""); }

static int fail(ErrorInfo *e, int number, const char *message)
{
    if (e != NULL) {
        e->Number = number;
        copy(e->Message, sizeof e->Message, message);
    }
    return 0;
}

/* Writes s into a caller's buffer of size bytes (a StringBuilder of that capacity). */
static int put(char *buf, int size, const char *s)
{
    if (buf == NULL || size <= 0)
        return 0;
    copy(buf, (size_t)size, s);
    return 1;
}

/* A BStr as Mono passes it: NUL-terminated UTF-16 code units, turned into UTF-8. */
static char *bstr(const uint16_t *w, char *out, size_t size)
{
    size_t n = 0;
    while (w != NULL && w[n])
        n++;
    return utf16_to_utf8(w, n, out, size);
}

static const char *base_name(const char *path)
{
    const char *b = strrchr(path, '/');
    return b ? b + 1 : path;
}

/* An insert position: -1 or count appends, 0..count-1 inserts; -2 when out of range. */
static int position(int pos, int count) { return pos == -1 ? count : pos >= 0 && pos <= count ? pos : -2; }

static void *insert(void *array, int *count, int at, const void *value, size_t size)
{
    char *a = realloc(array, (size_t)(*count + 1) * size);
    memmove(a + (size_t)(at + 1) * size, a + (size_t)at * size, (size_t)(*count - at) * size);
    memcpy(a + (size_t)at * size, value, size);
    (*count)++;
    return a;
}

static void erase(void *array, int *count, int at, size_t size)
{
    char *a = array;
    memmove(a + (size_t)at * size, a + (size_t)(at + 1) * size, (size_t)(*count - at - 1) * size);
    (*count)--;
}

/* Appends a line to the debug log when debug logging is on; the first line says the worker
 * runs unlicensed. */
static void note_log(Tn *t, const char *format, ...)
{
    FILE *f;
    va_list ap;
    if (!t->s[K_DEBUG] || !t->str[Z_LOGFILE][0] || (f = fopen(t->str[Z_LOGFILE], "a")) == NULL)
        return;
    if (!t->logged++)
        fprintf(f, "ThumbnailXpress worker stand-in: unlicensed, evaluation mode %s\n",
                t->s[K_EVALMODE] == 1 ? "Watermark" : "TrialDialog");
    va_start(ap, format);
    vfprintf(f, format, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

/* ---- events ------------------------------------------------------------------------------ */

/* Queues an event; flush() delivers the queue once the state is committed. Events raised before
 * TN_SetEventCallback wait in the queue until it is called. */
static void emit(Tn *t, int type, int a, int b, const char *message)
{
    Event *ev;
    if (type != EV_STREAM && !t->enabled[type])
        return;
    t->queue = realloc(t->queue, (size_t)(t->queued + 1) * sizeof *t->queue);
    ev = &t->queue[t->queued++];
    ev->type = type;
    ev->info.a = a;
    ev->info.b = b;
    copy(ev->info.message, sizeof ev->info.message, message);
}

/* Calls back synchronously; a handler may call into the worker again. */
static void flush(Tn *t)
{
    while (t->callback != NULL && t->delivered < t->queued) {
        Event ev = t->queue[t->delivered++];
        t->callback(ev.type, NULL, ev.type == EV_SELECTION ? NULL : &ev.info);
    }
    if (t->delivered == t->queued)
        t->queued = t->delivered = 0;
}

/* The events of item k after it was (re)generated. */
static void generated(Tn *t, int k)
{
    ItemInfo *i = &t->items[k]->i;
    if (i->Status == S_GENERATED)
        emit(t, EV_COMPLETE, k, 0, NULL);
    else if (i->Status == S_FAILED)
        emit(t, EV_ERROR, k, i->ErrorNumber, i->ErrorDescription);
    else if (i->Status == S_NOTVALIDATED && (i->OpMask & OP_MEMORY))
        emit(t, EV_STREAM, i->ID, 0, NULL);
    note_log(t, "item %d (%s, page %d): type %d, status %d%s%s", i->ID, i->Filename, i->PageNum,
             i->Type, i->Status, i->ErrorNumber ? ", " : "", i->ErrorDescription);
}

/* ---- images ------------------------------------------------------------------------------ */

/* Opens the item's image (its file, or the bytes it was given) with libgdiplus. */
static GpImage *open_image(const ItemInfo *i, const unsigned char *data, int length)
{
    uint16_t name[PATH_MAX];
    char temp[] = "/tmp/thumbnailxpress-XXXXXX";
    GpImage *image = NULL;
    int fd = -1;
    if (data != NULL) {
        if ((fd = mkstemp(temp)) < 0 || write(fd, data, (size_t)length) != length) {
            if (fd >= 0)
                close(fd), unlink(temp);
            return NULL;
        }
        close(fd);
    }
    utf8_to_utf16(data != NULL ? temp : i->Filename, name, PATH_MAX);
    if (GdipLoadImageFromFile(name, &image) != 0)
        image = NULL;
    if (data != NULL)
        unlink(temp);
    return image;
}

/* The number of frames of the image's first frame dimension (pages of a TIFF). */
static int frames(GpImage *image, GUID *dimension)
{
    uint32_t n = 0, count = 0;
    GUID list[8];
    if (GdipImageGetFrameDimensionsCount(image, &n) != 0 || n == 0 || n > 8
        || GdipImageGetFrameDimensionsList(image, list, n) != 0
        || GdipImageGetFrameCount(image, &list[0], &count) != 0 || count == 0)
        return 1;
    if (dimension != NULL)
        *dimension = list[0];
    return (int)count;
}

/* The first external annotation file the search order finds beside the item's file. */
static void annotations(Tn *t, ItemInfo *i)
{
    const char *b = base_name(i->Filename), *dot = strrchr(b, '.');
    int r;
    i->AnnotationDataType = -1;
    i->AnnotationsFilename[0] = 0;
    for (r = 0; r < t->nrules && !(i->OpMask & OP_MEMORY); r++) {
        Rule *rule = &t->rules[r];
        char path[PATH_MAX];
        int stem = rule->includeExtension || dot == NULL ? (int)strlen(b) : (int)(dot - b);
        if (rule->type < 1 || rule->type > 4)
            continue; /* internal annotations (types 0, 5, 6) live inside the image file */
        format(path, sizeof path, "%.*s%s%.*s%s", (int)(b - i->Filename), i->Filename,
                 rule->prefix, stem, b, rule->suffix);
        if (access(path, R_OK) == 0) {
            i->AnnotationDataType = rule->type;
            copy(i->AnnotationsFilename, sizeof i->AnnotationsFilename, path);
            return;
        }
    }
}

static void item_error(ItemInfo *i, int type, int number, const char *message)
{
    if (type != T_IMAGE)
        i->PageCount = 0;
    i->Type = type;
    i->Status = S_FAILED;
    i->ErrorNumber = number;
    copy(i->ErrorDescription, sizeof i->ErrorDescription, message);
}

/* Reads the item: its type, page count, status and error. */
static void classify(Tn *t, ItemInfo *i, const unsigned char *data, int length)
{
    struct stat st;
    GpImage *image;
    i->ErrorNumber = 0;
    i->ErrorDescription[0] = 0;
    i->OpMask &= ~OP_MULTIPAGE;
    annotations(t, i);
    if ((i->OpMask & OP_MEMORY) && data == NULL) {
        i->Type = T_UNKNOWN; /* waits for TN_SetItemLoadFromMemoryBuffer */
        i->Status = S_NOTVALIDATED;
        return;
    }
    if (data == NULL && stat(i->Filename, &st) == 0 && S_ISDIR(st.st_mode)) {
        i->Type = i->Type == T_PARENT ? T_PARENT : T_SUBDIR;
        i->PageNum = i->PageCount = 0;
        i->Status = S_VALIDATED;
        return;
    }
    if (data == NULL && access(i->Filename, R_OK) != 0) {
        item_error(i, T_UNKNOWN, ERR_FILE, strerror(errno));
        return;
    }
    if ((image = open_image(i, data, length)) == NULL) {
        item_error(i, T_UNSUPPORTED, ERR_UNSUPPORTED, "The file is not an image this worker can read.");
        return;
    }
    i->Type = T_IMAGE;
    i->PageCount = frames(image, NULL);
    GdipDisposeImage(image);
    if (i->PageCount > 1)
        i->OpMask |= OP_MULTIPAGE;
    if (i->PageNum < 1)
        i->PageNum = 1;
    if (i->PageNum > i->PageCount)
        item_error(i, T_IMAGE, ERR_RANGE, "The page number is beyond the last page of the file.");
    else
        i->Status = S_GENERATED;
}

/* Draws the item's page scaled to fit a cell: a libgdiplus bitmap in *bitmap, or a packed
 * 32-bit bottom-up DIB (malloc'ed, freed by the caller) in *dib. NULL when there is no image. */
static void thumbnail(Tn *t, const ItemInfo *i, const unsigned char *data, int length, GpImage **bitmap, void **dib)
{
    GpImage *image = i->Type == T_PARENT || i->Type == T_SUBDIR ? NULL : open_image(i, data, length), *bmp = NULL;
    GpGraphics *g = NULL;
    GUID dimension;
    uint32_t iw = 0, ih = 0;
    long long w, h;
    uint8_t *pixels = NULL;
    if (bitmap)
        *bitmap = NULL;
    if (dib)
        *dib = NULL;
    if (image == NULL)
        return;
    if (frames(image, &dimension) > 1 && i->PageNum > 1)
        GdipImageSelectActiveFrame(image, &dimension, (uint32_t)i->PageNum - 1);
    GdipGetImageWidth(image, &iw);
    GdipGetImageHeight(image, &ih);
    w = iw ? iw : 1;
    h = ih ? ih : 1;
    if (w > t->s[K_CELLWIDTH]) {
        h = h * t->s[K_CELLWIDTH] / w > 0 ? h * t->s[K_CELLWIDTH] / w : 1;
        w = t->s[K_CELLWIDTH];
    }
    if (h > t->s[K_CELLHEIGHT]) {
        w = w * t->s[K_CELLHEIGHT] / h > 0 ? w * t->s[K_CELLHEIGHT] / h : 1;
        h = t->s[K_CELLHEIGHT];
    }
    if (dib != NULL)
        pixels = malloc((size_t)(w * h * 4));
    if (GdipCreateBitmapFromScan0((int)w, (int)h, pixels ? (int)w * 4 : 0,
                                  pixels ? PIXEL_FORMAT_32BPP_PARGB : PIXEL_FORMAT_32BPP_ARGB, pixels, &bmp) == 0
        && GdipGetImageGraphicsContext(bmp, &g) == 0) {
        GdipGraphicsClear(g, 0xFFFFFFFF);
        GdipDrawImageRectI(g, image, 0, 0, (int)w, (int)h);
        GdipDeleteGraphics(g);
    }
    GdipDisposeImage(image);
    if (dib == NULL) {
        *bitmap = bmp;
        return;
    }
    if (bmp != NULL) {
        int32_t header[10] = { 40, (int32_t)w, (int32_t)h, 1 | 32 << 16, 0, (int32_t)(w * h * 4) };
        uint8_t *d = malloc(sizeof header + (size_t)(w * h * 4));
        long long y;
        GdipDisposeImage(bmp);
        memcpy(d, header, sizeof header);
        for (y = 0; y < h; y++)
            memcpy(d + sizeof header + (size_t)(y * w * 4), pixels + (size_t)((h - 1 - y) * w * 4), (size_t)(w * 4));
        *dib = d;
    }
    free(pixels);
}

/* ---- items ------------------------------------------------------------------------------- */

static int index_of(Tn *t, int id)
{
    int k;
    for (k = 0; id != 0 && k < t->count; k++)
        if (t->items[k]->i.ID == id)
            return k;
    return -1;
}

static Item *by_id(Tn *t, int id, ErrorInfo *e)
{
    int k = t != NULL ? index_of(t, id) : -1;
    if (k < 0)
        fail(e, ERR_RANGE, "No item has that ID.");
    return k < 0 ? NULL : t->items[k];
}

static Item *by_index(Tn *t, int k, ErrorInfo *e)
{
    if (t == NULL || k < 0 || k >= t->count) {
        fail(e, ERR_RANGE, "The item index is out of range.");
        return NULL;
    }
    return t->items[k];
}

/* The caption of a cell, from the descriptor display flags (None 0, Default 1, LongFilename 2,
 * ShortFilename 4, IncludePage 8, Custom 16). */
static void describe(Tn *t, ItemInfo *i)
{
    int d = t->s[K_DISPLAY];
    const char *s = d & 16 ? i->Descriptor : d & 2 ? i->Filename : d & 5 ? base_name(i->Filename) : "";
    if ((d & 8) && i->PageNum > 0)
        format(i->DescriptorExt, sizeof i->DescriptorExt, "%s (%d)", s, i->PageNum);
    else
        copy(i->DescriptorExt, sizeof i->DescriptorExt, s);
}

static void fill(Tn *t, const Item *it, ItemInfo *out)
{
    *out = it->i;
    describe(t, out);
}

static Item *new_item(Tn *t, const char *file, int page, int type)
{
    Item *it = calloc(1, sizeof *it);
    it->i.ID = ++t->nextId;
    it->i.Type = type;
    it->i.PageNum = page;
    it->i.PageCount = -1;
    it->i.CellBackColor = t->s[K_BACKCOLOR];
    it->i.CellBorderColor = t->s[K_CELLBORDERCOLOR];
    copy(it->i.Filename, sizeof it->i.Filename, file);
    classify(t, &it->i, NULL, 0);
    return it;
}

static void free_item(Item *it)
{
    free(it->data);
    free(it);
}

/* Gives item k a new ID (its file or page changed), keeping it selected. */
static void renew(Tn *t, Item *it)
{
    int s;
    for (s = 0; s < t->nselected; s++)
        if (t->selected[s] == it->i.ID)
            t->selected[s] = t->nextId + 1;
    it->i.ID = ++t->nextId;
}

/* Removes item k; returns 1 when it was selected. */
static int remove_at(Tn *t, int k)
{
    int s, was = 0;
    for (s = 0; s < t->nselected; s++)
        if (t->selected[s] == t->items[k]->i.ID) {
            erase(t->selected, &t->nselected, s, sizeof(int));
            was = 1;
            break;
        }
    free_item(t->items[k]);
    erase(t->items, &t->count, k, sizeof(Item *));
    return was;
}

/* ---- filters ----------------------------------------------------------------------------- */

static int compare(int comparison, long long a, long long b)
{
    switch (comparison) {
    case 0: return a < b;
    case 1: return a <= b;
    case 2: return a == b;
    case 3: return a >= b;
    default: return a > b;
    }
}

static int name_matches(const FilterItemInfo *f, const char *name)
{
    char patterns[260], *p, *save = NULL;
    copy(patterns, sizeof patterns, f->FilenamePattern);
    for (p = strtok_r(patterns, ";", &save); p != NULL; p = strtok_r(NULL, ";", &save))
        if (fnmatch(p, name, f->CaseSensitive ? 0 : FNM_CASEFOLD) == 0)
            return 1;
    return 0;
}

static long long seconds(const SystemTime *d)
{
    struct tm tm = { 0 };
    tm.tm_year = d->Year - 1900;
    tm.tm_mon = d->Month - 1;
    tm.tm_mday = d->Day;
    tm.tm_hour = d->Hour;
    tm.tm_min = d->Minute;
    tm.tm_sec = d->Second;
    return (long long)timegm(&tm);
}

/* Windows attribute bits of a file: READONLY 1, HIDDEN 2, DIRECTORY 0x10, ARCHIVE 0x20. */
static int attributes(const char *path, const struct stat *st)
{
    return (access(path, W_OK) != 0 ? 1 : 0) | (base_name(path)[0] == '.' ? 2 : 0)
        | (S_ISDIR(st->st_mode) ? 0x10 : 0x20);
}

/* Whether a file passes every enabled filter. A filter is tested on a directory only when it
 * says MatchAppliesToDirectory. Each filter compares the file's value with its own: Filename
 * (pattern match, else name order), FileAttributes (the bits of Size that the file has, against
 * Size), FileCreationDate (status change time on Linux) and FileModificationDate (against Date,
 * UTC), FileSize (bytes, against Size), SupportedFileType (0 for an image libgdiplus reads). */
static int passes(Tn *t, const char *path, const struct stat *st)
{
    const char *name = base_name(path);
    int k;
    for (k = 0; k < t->nfilters; k++) {
        FilterItemInfo *f = &t->filters[k];
        long long a = 0, b = 0;
        if (!f->Enabled || (S_ISDIR(st->st_mode) && !f->MatchAppliesToDirectory))
            continue;
        switch (f->Type) {
        case 0:
            a = name_matches(f, name) ? 0 : (f->CaseSensitive ? strcmp : strcasecmp)(name, f->FilenamePattern);
            break;
        case 1: a = attributes(path, st) & f->Size; b = f->Size; break;
        case 2: a = st->st_ctime; b = seconds(&f->Date); break;
        case 3: a = st->st_mtime; b = seconds(&f->Date); break;
        case 4: a = st->st_size; b = f->Size; break;
        default: {
            ItemInfo probe = { .PageNum = 1 };
            copy(probe.Filename, sizeof probe.Filename, path);
            classify(t, &probe, NULL, 0);
            a = probe.Type == T_IMAGE ? 0 : 1;
        }
        }
        if (!compare(f->Comparison, a, b))
            return 0;
    }
    return 1;
}

/* What a directory listing includes: sub-directories unless enabled filters say otherwise, the
 * parent entry and hidden files when an enabled filter asks for them. */
static void listing(Tn *t, int *parent, int *subdirs, int *hidden)
{
    int k, any = 0;
    *parent = *subdirs = *hidden = 0;
    for (k = 0; k < t->nfilters; k++)
        if (t->filters[k].Enabled) {
            any = 1;
            *parent |= t->filters[k].IncludeParentDirectory != 0;
            *subdirs |= t->filters[k].IncludeSubDirectory != 0;
            *hidden |= t->filters[k].IncludeHidden != 0;
        }
    if (!any)
        *subdirs = 1;
}

static FilterItemInfo *filter(Tn *t, const char *name, ErrorInfo *e)
{
    int k;
    for (k = 0; t != NULL && k < t->nfilters; k++)
        if (strcmp(t->filters[k].FilterName, name) == 0)
            return &t->filters[k];
    fail(e, ERR_PARAM, "No filter has that name.");
    return NULL;
}

/* ---- geometry ---------------------------------------------------------------------------- */

typedef struct { int x, y, dx, dy, cols, rows, per, visible, lines, vertical; } Grid;

static void display(Tn *t, int r[4])
{
    int b = t == NULL ? 0 : t->s[K_BORDERSTYLE];
    r[0] = r[1] = b;
    r[2] = r[3] = DISPLAY_SIZE - 2 * b;
}

/* Cells flow along rows (vertical scrolling) or columns (horizontal); the scroll position is a
 * line of cells, kept within range. */
static Grid grid(Tn *t)
{
    Grid g;
    int r[4], last;
    display(t, r);
    g.dx = t->s[K_CELLWIDTH] + t->s[K_CELLHSPACING];
    g.dy = t->s[K_CELLHEIGHT] + t->s[K_CELLVSPACING];
    g.x = r[0] + t->s[K_LEFT];
    g.y = r[1] + t->s[K_TOP];
    g.cols = (r[2] - t->s[K_LEFT] - t->s[K_RIGHT] + t->s[K_CELLHSPACING]) / g.dx;
    g.rows = (r[3] - t->s[K_TOP] - t->s[K_BOTTOM] + t->s[K_CELLVSPACING]) / g.dy;
    g.cols = g.cols > 0 ? g.cols : 1;
    g.rows = g.rows > 0 ? g.rows : 1;
    g.vertical = t->s[K_SCROLLDIR] == 1;
    g.per = g.vertical ? g.cols : g.rows;
    g.visible = g.vertical ? g.rows : g.cols;
    g.lines = (t->count + g.per - 1) / g.per;
    last = g.lines > g.visible ? g.lines - g.visible : 0;
    t->top = t->top < 0 ? 0 : t->top > last ? last : t->top;
    return g;
}

/* ---- lifecycle --------------------------------------------------------------------------- */

int WorkerCanDestroy(void) { return 1; }

int TN_DesignRun(int controlType, DesignRunProc proc, void *user)
{
    (void)controlType;
    designRun = proc;
    designRunUser = user;
    return 1;
}

int TN_Initialize(Tn **id, void **peg, void *hwnd, const char *codebase, ErrorInfo *e, int pdfControlType, int ixControlType)
{
    static const int defaults[K_COUNT] = {
        [K_BACKCOLOR] = 0xFFFFFF, [K_TEXTBACKCOLOR] = 0xFFFFFF, [K_SELECTBACKCOLOR] = 0xFF9933,
        [K_SPACINGCOLOR] = 0xFFFFFF, [K_CELLBORDERCOLOR] = 0x808080, [K_CELLWIDTH] = 80, [K_CELLHEIGHT] = 80,
        [K_CELLHSPACING] = 5, [K_CELLVSPACING] = 5, [K_CELLBORDERWIDTH] = 1, [K_LEFT] = 5, [K_TOP] = 5,
        [K_RIGHT] = 5, [K_BOTTOM] = 5, [K_ALIGNMENT] = 1 | 32, [K_DISPLAY] = 1, [K_MAXBITDEPTH] = 24,
        [K_MAXTHREADS] = 4, [K_SCROLLDIR] = 1, [K_DEFAULTICON] = 1, [K_HOURGLASS] = 1,
        [K_REQUEST] = 1000, [K_HUNG] = 30000, [K_DRILLDOWN] = 1, [K_SELMODE] = 1, [K_SCROLLBAR] = 1,
    };
    static uintptr_t token;
    Tn *t;
    (void)hwnd, (void)codebase, (void)pdfControlType, (void)ixControlType;
    if (token == 0) {
        GdiplusStartupInput input = { 1, NULL, 0, 0 };
        char output[64];
        if (GdiplusStartup(&token, &input, output) != 0)
            return fail(e, 16004, "libgdiplus could not be started.");
    }
    if ((t = calloc(1, sizeof *t)) == NULL)
        return fail(e, 16004, "Out of memory.");
    memcpy(t->s, defaults, sizeof t->s);
    *id = t;
    if (peg != NULL)
        *peg = NULL;
    return 1;
}

int TN_Shutdown(Tn *t)
{
    if (t == NULL)
        return 0;
    t->callback = NULL;
    return 1;
}

int TN_Destroy(Tn *t)
{
    if (t == NULL)
        return 0;
    while (t->count > 0)
        remove_at(t, t->count - 1);
    free(t->items);
    free(t->selected);
    free(t->filters);
    free(t->rules);
    free(t->queue);
    free(t);
    return 1;
}

int TN_SetWindow(Tn *t, void *hwnd, ErrorInfo *e)
{
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    t->window = hwnd;
    return 1;
}

int TN_SetEventCallback(Tn *t, void *dummy, EventCallback callback)
{
    (void)dummy;
    if (t == NULL)
        return 0;
    t->callback = callback;
    flush(t);
    return 1;
}

/* Types 0-4 and the drag-and-drop types 100-105. */
int TN_EnableEvent(Tn *t, int type, int enable)
{
    int k = type >= 100 ? type - 95 : type > 4 ? -1 : type;
    if (t == NULL || k < 0 || k > 10)
        return 0;
    t->enabled[k] = enable != 0;
    return 1;
}

/* ---- settings ---------------------------------------------------------------------------- */

#define GET(name, k) int TN_Get##name(Tn *t, int *v) { if (t == NULL) return 0; *v = t->s[k]; return 1; }
#define SET(name, k) int TN_Set##name(Tn *t, int v) { if (t == NULL) return 0; t->s[k] = v; return 1; }
#define SETR(name, k, lo, hi) int TN_Set##name(Tn *t, int v, ErrorInfo *e) \
    { if (t == NULL) return 0; if (v < (lo) || v > (hi)) return fail(e, ERR_PARAM, "Invalid value for " #name "."); t->s[k] = v; return 1; }
#define PROP(name, k) GET(name, k) SET(name, k)
#define PROPR(name, k, lo, hi) GET(name, k) SETR(name, k, lo, hi)
#define GETS(name, k) int TN_Get##name(Tn *t, char *v, int size) { return t != NULL && put(v, size, t->str[k]); }
#define SETS(name, k) int TN_Set##name(Tn *t, const char *v) { return set_text(t, k, v); }
#define SETSE(name, k) int TN_Set##name(Tn *t, const char *v, ErrorInfo *e) { (void)e; return set_text(t, k, v); }

static int set_text(Tn *t, int k, const char *v)
{
    if (t == NULL)
        return 0;
    copy(t->str[k], sizeof t->str[k], v);
    return 1;
}

PROP(BackgroundColor, K_BACKCOLOR)
PROP(TextBackgroundColor, K_TEXTBACKCOLOR)
PROP(SelectBackgroundColor, K_SELECTBACKCOLOR)
SET(ForeColor, K_FORECOLOR)
PROP(CellSpacingColor, K_SPACINGCOLOR)
PROP(CellBorderColor, K_CELLBORDERCOLOR)
PROPR(BorderStyle, K_BORDERSTYLE, 0, 2)
PROPR(CellHeight, K_CELLHEIGHT, 1, 4096)
PROPR(CellWidth, K_CELLWIDTH, 1, 4096)
PROPR(CellHorizontalSpacing, K_CELLHSPACING, 0, 4096)
PROPR(CellVerticalSpacing, K_CELLVSPACING, 0, 4096)
PROPR(CellBorderWidth, K_CELLBORDERWIDTH, 0, 4096)
PROP(DebugLogging, K_DEBUG)
PROPR(DescriptorAlignment, K_ALIGNMENT, 1, 63)
PROPR(DescriptorDisplay, K_DISPLAY, 0, 31)
PROPR(ErrorAction, K_ERRORACTION, 0, 1)
PROPR(LoggingLevel, K_LOGLEVEL, 0, 2)
PROPR(MaxBitDepth, K_MAXBITDEPTH, 1, 32)
PROPR(MaxThreadCount, K_MAXTHREADS, 1, 64)
PROPR(ScrollDirection, K_SCROLLDIR, 0, 1)
PROPR(LeftMargin, K_LEFT, 0, 4096)
PROPR(TopMargin, K_TOP, 0, 4096)
PROPR(RightMargin, K_RIGHT, 0, 4096)
PROPR(BottomMargin, K_BOTTOM, 0, 4096)
PROP(EnableDefaultIcon, K_DEFAULTICON)
PROP(ShowHourglass, K_HOURGLASS)
PROPR(RequestDurationThreshold, K_REQUEST, 0, INT_MAX)
PROPR(HungRequestTimeoutThreshold, K_HUNG, 0, INT_MAX)
PROP(PreserveBlackEnabled, K_PRESERVEBLACK)
PROP(CameraRawEnabled, K_CAMERARAW)
PROP(UseCameraRawThumbnailEnabled, K_CAMERARAWTHUMB)
PROP(PDFRepair, K_PDFREPAIR)
PROP(UsePdfXpressForPDFsOnly, K_PDFONLY)
PROP(DblClickDirDrillDown, K_DRILLDOWN)
PROP(EnableInterComponentInternalDragDrop, K_INTERDRAG)
PROP(EnableIntraComponentInternalDragDrop, K_INTRADRAG)
PROP(EnableAsDragSourceForExternalDragDrop, K_DRAGSOURCE)
PROP(EnableAsDropTargetForExternalDragDrop, K_DROPTARGET)
PROP(EvalMode, K_EVALMODE)
PROPR(CacheMemoryLimit, K_CACHELIMIT, 0, INT_MAX)
GET(SelectionMode, K_SELMODE)

GETS(DebugLogFilename, Z_LOGFILE)
SETS(DebugLogFilename, Z_LOGFILE)
GETS(FTPUserName, Z_FTPUSER)
SETSE(FTPUserName, Z_FTPUSER)
GETS(FTPPassword, Z_FTPPASSWORD)
SETSE(FTPPassword, Z_FTPPASSWORD)
GETS(ProxyServer, Z_PROXY)
SETSE(ProxyServer, Z_PROXY)
GETS(PDFPassword, Z_PDFPASSWORD)
SETSE(PDFPassword, Z_PDFPASSWORD)

int TN_SetFont(Tn *t, int height, int width, int escapement, int orientation, int weight, int italic, int underline,
               int strikeOut, int charSet, int outPrecision, int clipPrecision, int quality, int pitchAndFamily, const char *face)
{
    int f[13] = { height, width, escapement, orientation, weight, italic, underline, strikeOut, charSet,
                  outPrecision, clipPrecision, quality, pitchAndFamily };
    if (t == NULL)
        return 0;
    memcpy(t->font, f, sizeof f);
    copy(t->str[Z_FACE], 32, face);
    return 1;
}

/* Icon handles are kept as given; none has been given until a Set. */
int TN_GetCustomErrorIcon(Tn *t, void **icon) { return t != NULL && (*icon = t->errorIcon) != NULL; }
int TN_SetCustomErrorIcon(Tn *t, void *icon, ErrorInfo *e) { return t == NULL ? fail(e, ERR_PARAM, "No worker.") : (t->errorIcon = icon, 1); }
int TN_GetCustomGeneratingIcon(Tn *t, void **icon) { return t != NULL && (*icon = t->generatingIcon) != NULL; }
int TN_SetCustomGeneratingIcon(Tn *t, void *icon, ErrorInfo *e) { return t == NULL ? fail(e, ERR_PARAM, "No worker.") : (t->generatingIcon = icon, 1); }
int TN_GetNotateXpressInstance(Tn *t, void **handle) { return t != NULL && (*handle = t->notateXpress, 1); }
int TN_SetNotateXpressInstance(Tn *t, void *handle) { return t != NULL && (t->notateXpress = handle, 1); }

int TN_SetAnnotationSearchOrderSize(Tn *t, int size)
{
    if (t == NULL || size < 0)
        return 0;
    t->rules = realloc(t->rules, (size_t)(size ? size : 1) * sizeof *t->rules);
    if (size > t->nrules)
        memset(t->rules + t->nrules, 0, (size_t)(size - t->nrules) * sizeof *t->rules);
    t->nrules = size;
    return 1;
}

int TN_SetAnnotationSearchOrder(Tn *t, int index, int type, const char *prefix, const char *suffix, int includeExtension)
{
    if (t == NULL || index < 0 || index >= t->nrules)
        return 0;
    t->rules[index].type = type;
    t->rules[index].includeExtension = includeExtension != 0;
    copy(t->rules[index].prefix, sizeof t->rules[index].prefix, prefix);
    copy(t->rules[index].suffix, sizeof t->rules[index].suffix, suffix);
    return 1;
}

/* ---- licensing: stored, compared with nothing ---------------------------------------------- */

SETS(SolutionName, Z_SOLUTION)
SETS(OEMLicenseKey, Z_OEMKEY)
SETS(IXSolutionName, Z_IXSOLUTION)
SETS(IXOEMLicenseKey, Z_IXOEMKEY)
SETS(PDFXSolutionName, Z_PDFXSOLUTION)
SETS(PDFXOEMLicenseKey, Z_PDFXOEMKEY)

static int keys(Tn *t, int which, uint32_t a, uint32_t b, uint32_t c, uint32_t d)
{
    if (t == NULL)
        return 0;
    t->keys[which][0] = a, t->keys[which][1] = b, t->keys[which][2] = c, t->keys[which][3] = d;
    return 1;
}

int TN_SetSolutionKey(Tn *t, uint32_t a, uint32_t b, uint32_t c, uint32_t d) { return keys(t, 0, a, b, c, d); }
int TN_SetIXSolutionKey(Tn *t, uint32_t a, uint32_t b, uint32_t c, uint32_t d) { return keys(t, 1, a, b, c, d); }
int TN_SetPDFXSolutionKey(Tn *t, uint32_t a, uint32_t b, uint32_t c, uint32_t d) { return keys(t, 2, a, b, c, d); }

/* Its result tells whether PDF Xpress 4 was unlocked: never. */
int TN_SetPDFLicenseCodes(Tn *t, int a, int b, int c, int d)
{
    if (t != NULL)
        t->pdfCodes[0] = a, t->pdfCodes[1] = b, t->pdfCodes[2] = c, t->pdfCodes[3] = d;
    return 0;
}

/* The PDF worker is recorded; PDF files stay unsupported, since this worker renders none. */
#if TN_WORKER_VERSION >= 6
int TN_SetPDFWorkerDLL(Tn *t, const char *file, const char *fontFolder, const char *cmapFolder, int controlType,
                       int version, ErrorInfo *e, void *pdfHandle)
#else
int TN_SetPDFWorkerDLL(Tn *t, const char *file, int controlType, int version, ErrorInfo *e, void *pdfHandle)
#endif
{
    (void)pdfHandle;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    copy(t->str[Z_PDFWORKER], sizeof t->str[Z_PDFWORKER], file);
#if TN_WORKER_VERSION >= 6
    copy(t->str[Z_FONTFOLDER], sizeof t->str[Z_FONTFOLDER], fontFolder);
    copy(t->str[Z_CMAPFOLDER], sizeof t->str[Z_CMAPFOLDER], cmapFolder);
#endif
    t->pdfControl = controlType;
    t->pdfVersion = version;
    return 1;
}

/* ---- view and geometry -------------------------------------------------------------------- */

int TN_GetDisplayRect(Tn *t, int *x, int *y, int *width, int *height)
{
    int r[4];
    display(t, r);
    *x = r[0], *y = r[1], *width = r[2], *height = r[3];
    return 1;
}

int TN_GetVisibleColumnCount(Tn *t, int *v) { return t != NULL && (*v = grid(t).cols, 1); }
int TN_GetVisibleRowCount(Tn *t, int *v) { return t != NULL && (*v = grid(t).rows, 1); }

int TN_GetTopVisibleItem(Tn *t, int *index)
{
    Grid g;
    if (t == NULL)
        return 0;
    g = grid(t);
    *index = t->top * g.per < t->count ? t->top * g.per : -1;
    return 1;
}

int TN_GetItemRect(Tn *t, int index, int *x, int *y, int *width, int *height, ErrorInfo *e)
{
    Grid g;
    int line, along;
    if (by_index(t, index, e) == NULL)
        return 0;
    g = grid(t);
    line = index / g.per - t->top;
    along = index % g.per;
    *x = g.x + (g.vertical ? along : line) * g.dx;
    *y = g.y + (g.vertical ? line : along) * g.dy;
    *width = t->s[K_CELLWIDTH];
    *height = t->s[K_CELLHEIGHT];
    return 1;
}

int TN_GetItemIndexFromPoint(Tn *t, int x, int y, int *index, ErrorInfo *e)
{
    Grid g;
    int r[4], col, row, along, line;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    g = grid(t);
    display(t, r);
    *index = -1;
    x -= g.x, y -= g.y;
    if (x < 0 || y < 0 || x + g.x >= r[0] + r[2] || y + g.y >= r[1] + r[3]
        || x % g.dx >= t->s[K_CELLWIDTH] || y % g.dy >= t->s[K_CELLHEIGHT])
        return 1;
    col = x / g.dx, row = y / g.dy;
    along = g.vertical ? col : row;
    line = t->top + (g.vertical ? row : col);
    if (along < g.per && line * g.per + along < t->count)
        *index = line * g.per + along;
    return 1;
}

/* ScrollItemsType: LargeDecrease 0, SmallDecrease 1, LargeIncrease 2, SmallIncrease 3 move by
 * value pages or lines; ThumbPosition 4 goes to line value; ItemIndex 5 to item value's line. */
int TN_Scroll(Tn *t, int type, int value, ErrorInfo *e)
{
    Grid g;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    g = grid(t);
    switch (type) {
    case 0: t->top -= value * g.visible; break;
    case 1: t->top -= value; break;
    case 2: t->top += value * g.visible; break;
    case 3: t->top += value; break;
    case 4: t->top = value; break;
    case 5:
        if (by_index(t, value, e) == NULL)
            return 0;
        t->top = value / g.per;
        break;
    default:
        return fail(e, ERR_PARAM, "Invalid scroll type.");
    }
    grid(t);
    return 1;
}

int TN_EnsureVisible(Tn *t, int index, ErrorInfo *e)
{
    Grid g;
    int line;
    if (by_index(t, index, e) == NULL)
        return 0;
    g = grid(t);
    line = index / g.per;
    if (line < t->top)
        t->top = line;
    else if (line >= t->top + g.visible)
        t->top = line - g.visible + 1;
    return 1;
}

int TN_ShowScrollBar(Tn *t, int show, ErrorInfo *e) { return t == NULL ? fail(e, ERR_PARAM, "No worker.") : (t->s[K_SCROLLBAR] = show, 1); }
int TN_BeginUpdate(Tn *t) { return t != NULL && (t->updates++, 1); }
int TN_EndUpdate(Tn *t) { return t != NULL && (t->updates -= t->updates > 0, 1); }

/* ---- item collection ----------------------------------------------------------------------- */

/* The enumerator locks are counters: every call completes before it returns, so nothing changes
 * under an enumeration that the caller does not change itself. */
int TN_EnumeratorLockItemList(Tn *t) { return t != NULL && (t->locks[0]++, 1); }
int TN_EnumeratorUnlockItemList(Tn *t) { return t != NULL && (t->locks[0] -= t->locks[0] > 0, 1); }
int TN_EnumeratorLockSelectedItemList(Tn *t) { return t != NULL && (t->locks[1]++, 1); }
int TN_EnumeratorUnlockSelectedItemList(Tn *t) { return t != NULL && (t->locks[1] -= t->locks[1] > 0, 1); }
int TN_EnumeratorLockFilterList(Tn *t) { return t != NULL && (t->locks[2]++, 1); }
int TN_EnumeratorUnlockFilterList(Tn *t) { return t != NULL && (t->locks[2] -= t->locks[2] > 0, 1); }

int TN_GetItemCount(Tn *t, int *count) { return t != NULL && (*count = t->count, 1); }

/* Inserts new items at position at and raises their events. */
static void add_items(Tn *t, int at, Item **items, int n)
{
    int k;
    for (k = 0; k < n; k++)
        t->items = insert(t->items, &t->count, at + k, &items[k], sizeof(Item *));
    for (k = 0; k < n; k++)
        generated(t, at + k);
    flush(t);
}

int TN_AddItem(Tn *t, int index, ItemInfo *info, int verify, int *newIndex, const unsigned char *data, int length, ErrorInfo *e)
{
    int at = t != NULL ? position(index, t->count) : -2;
    Item *it;
    if (at < 0)
        return fail(e, ERR_RANGE, "The insert position is out of range.");
    if (data == NULL && !(info->OpMask & OP_MEMORY) && verify && access(info->Filename, F_OK) != 0)
        return fail(e, ERR_FILE, "The file does not exist.");
    it = calloc(1, sizeof *it);
    it->i = *info;
    it->i.ID = ++t->nextId;
    if (data != NULL && length > 0) {
        it->data = malloc((size_t)length);
        memcpy(it->data, data, (size_t)length);
        it->length = length;
        it->i.OpMask |= OP_MEMORY;
    }
    classify(t, &it->i, it->data, it->length);
    fill(t, it, info);
    *newIndex = at;
    add_items(t, at, &it, 1);
    return 1;
}

int TN_AddFileItems(Tn *t, const uint16_t *file, int insertPosition, int expandMultiPage, int *addCount, ErrorInfo *e)
{
    char path[PATH_MAX];
    struct stat st;
    Item *first, **items;
    int at = t != NULL ? position(insertPosition, t->count) : -2, n = 1, k;
    *addCount = 0;
    if (at < 0)
        return fail(e, ERR_RANGE, "The insert position is out of range.");
    bstr(file, path, sizeof path);
    if (stat(path, &st) == 0 && !passes(t, path, &st))
        return 1;
    first = new_item(t, path, 1, T_UNKNOWN);
    if (expandMultiPage && first->i.Status == S_GENERATED)
        n = first->i.PageCount;
    items = malloc((size_t)n * sizeof *items);
    items[0] = first;
    for (k = 1; k < n; k++) {
        items[k] = malloc(sizeof *first);
        *items[k] = *first;
        items[k]->i.ID = ++t->nextId;
        items[k]->i.PageNum = k + 1;
    }
    *addCount = n;
    add_items(t, at, items, n);
    free(items);
    return 1;
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

/* Lists the parent entry, then sub-directories, then files, each in name order. */
int TN_AddDirectoryItems(Tn *t, const uint16_t *directory, int insertPosition, int *addCount, ErrorInfo *e)
{
    char dir[PATH_MAX], path[PATH_MAX];
    char **names = NULL;
    Item **items;
    struct dirent *entry;
    struct stat st;
    DIR *d;
    int at = t != NULL ? position(insertPosition, t->count) : -2, parent, subdirs, hidden, count = 0, n = 0, pass, k;
    *addCount = 0;
    if (at < 0)
        return fail(e, ERR_RANGE, "The insert position is out of range.");
    bstr(directory, dir, sizeof dir);
    if ((d = opendir(dir)) == NULL)
        return fail(e, ERR_FILE, strerror(errno));
    while ((entry = readdir(d)) != NULL) {
        names = realloc(names, (size_t)(count + 1) * sizeof *names);
        names[count++] = strdup(entry->d_name);
    }
    closedir(d);
    qsort(names, (size_t)count, sizeof *names, by_name);
    listing(t, &parent, &subdirs, &hidden);
    items = malloc((size_t)(count + 1) * sizeof *items);
    if (parent) {
        format(path, sizeof path, "%s/..", dir);
        items[n++] = new_item(t, path, 0, T_PARENT);
    }
    for (pass = 0; pass < 2; pass++)
        for (k = 0; k < count; k++) {
            format(path, sizeof path, "%s/%s", dir, names[k]);
            if (!strcmp(names[k], ".") || !strcmp(names[k], "..") || (names[k][0] == '.' && !hidden)
                || stat(path, &st) != 0 || S_ISDIR(st.st_mode) != (pass == 0) || (pass == 0 && !subdirs)
                || !passes(t, path, &st))
                continue;
            items[n++] = new_item(t, path, pass == 0 ? 0 : 1, T_UNKNOWN);
        }
    for (k = 0; k < count; k++)
        free(names[k]);
    free(names);
    *addCount = n;
    note_log(t, "%s: %d items", dir, n);
    add_items(t, at, items, n);
    free(items);
    return 1;
}

static void selection_changed(Tn *t, int changed)
{
    if (changed)
        emit(t, EV_SELECTION, 0, 0, NULL);
    flush(t);
}

int TN_RemoveItem(Tn *t, ItemInfo *info, int *removedIndex, ErrorInfo *e)
{
    int k = t != NULL ? index_of(t, info->ID) : -1;
    if (k < 0)
        return fail(e, ERR_RANGE, "No item has that ID.");
    *removedIndex = k;
    selection_changed(t, remove_at(t, k));
    return 1;
}

int TN_RemoveItemByIndex(Tn *t, int index, ErrorInfo *e)
{
    if (by_index(t, index, e) == NULL)
        return 0;
    selection_changed(t, remove_at(t, index));
    return 1;
}

int TN_ClearItems(Tn *t)
{
    int changed;
    if (t == NULL)
        return 0;
    changed = t->nselected > 0;
    while (t->count > 0)
        remove_at(t, t->count - 1);
    selection_changed(t, changed);
    return 1;
}

/* Reads every file again; a file that no longer passes the filters leaves the collection. */
int TN_RefreshItems(Tn *t, int *didChange, int *total, ErrorInfo *e)
{
    int k = 0, unselected = 0;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    *didChange = 0;
    while (k < t->count) {
        Item *it = t->items[k];
        ItemInfo before = it->i;
        struct stat st;
        if (it->i.Status == S_CANCELED) {
            k++;
            continue;
        }
        if (!(it->i.OpMask & OP_MEMORY) && it->i.Type != T_PARENT && stat(it->i.Filename, &st) == 0
            && !passes(t, it->i.Filename, &st)) {
            unselected |= remove_at(t, k);
            *didChange = 1;
            continue;
        }
        classify(t, &it->i, it->data, it->length);
        *didChange |= before.Type != it->i.Type || before.Status != it->i.Status
            || before.PageCount != it->i.PageCount || before.ErrorNumber != it->i.ErrorNumber;
        generated(t, k++);
    }
    *total = t->count;
    selection_changed(t, unselected);
    return 1;
}

int TN_Cancel(Tn *t)
{
    int k;
    if (t == NULL)
        return 0;
    for (k = 0; k < t->count; k++)
        if (t->items[k]->i.Status == S_NOTVALIDATED)
            t->items[k]->i.Status = S_CANCELED;
    return 1;
}

/* Index -1 resets every canceled item. */
int TN_ResetCanceledItem(Tn *t, int index, ErrorInfo *e)
{
    int k;
    if (index != -1 && by_index(t, index, e) == NULL)
        return 0;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    for (k = index == -1 ? 0 : index; k < (index == -1 ? t->count : index + 1); k++)
        if (t->items[k]->i.Status == S_CANCELED) {
            Item *it = t->items[k];
            classify(t, &it->i, it->data, it->length);
            generated(t, k);
        }
    flush(t);
    return 1;
}

int TN_CacheClearAll(Tn *t) { return t != NULL; } /* thumbnails are drawn when asked, never cached */

/* ---- one item -------------------------------------------------------------------------------- */

int TN_GetItem(Tn *t, int index, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_index(t, index, e);
    if (it != NULL)
        fill(t, it, info);
    return it != NULL;
}

int TN_GetItemFromID(Tn *t, int id, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it != NULL)
        fill(t, it, info);
    return it != NULL;
}

int TN_IsItemIDValid(Tn *t, int id, int *valid) { return t != NULL && (*valid = index_of(t, id) >= 0, 1); }

int TN_GetItemIndex(Tn *t, ItemInfo *info, int *index, ErrorInfo *e)
{
    *index = t != NULL ? index_of(t, info->ID) : -1;
    return *index >= 0 ? 1 : fail(e, ERR_RANGE, "The item is not in the collection.");
}

/* An item in the collection is read back whole; one outside it (ID 0) is read from its file. */
static int read_item(Tn *t, int id, ItemInfo *info, ErrorInfo *e)
{
    Item *it;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    if (id == 0) {
        classify(t, info, NULL, 0);
        return 1;
    }
    if ((it = by_id(t, id, e)) != NULL)
        fill(t, it, info);
    return it != NULL;
}

int TN_GetItemType(Tn *t, int id, ItemInfo *info, ErrorInfo *e) { return read_item(t, id, info, e); }
int TN_GetItemPageCount(Tn *t, int id, ItemInfo *info, ErrorInfo *e) { return read_item(t, id, info, e); }

static int get_item_int(Tn *t, int id, size_t field, int *v, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    return it != NULL && (memcpy(v, (char *)&it->i + field, sizeof *v), 1);
}

int TN_GetItemStatus(Tn *t, int id, int *v, ErrorInfo *e) { return get_item_int(t, id, offsetof(ItemInfo, Status), v, e); }
int TN_GetItemPage(Tn *t, int id, int *v, ErrorInfo *e) { return get_item_int(t, id, offsetof(ItemInfo, PageNum), v, e); }
int TN_GetItemPdfRepair(Tn *t, int id, int *v, ErrorInfo *e) { return get_item_int(t, id, offsetof(ItemInfo, PdfRepair), v, e); }
int TN_GetItemCellBorderColor(Tn *t, int id, int *v, ErrorInfo *e) { return get_item_int(t, id, offsetof(ItemInfo, CellBorderColor), v, e); }
int TN_GetItemCellBackColor(Tn *t, int id, int *v, ErrorInfo *e) { return get_item_int(t, id, offsetof(ItemInfo, CellBackColor), v, e); }

static int get_text(Tn *t, int id, size_t field, char *buf, int size, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    ItemInfo info;
    if (it == NULL)
        return 0;
    fill(t, it, &info);
    return put(buf, size, (char *)&info + field) ? 1 : fail(e, ERR_PARAM, "No buffer.");
}

int TN_GetItemFilename(Tn *t, int id, char *buf, int size, ErrorInfo *e) { return get_text(t, id, offsetof(ItemInfo, Filename), buf, size, e); }
int TN_GetItemAnnotationsFilename(Tn *t, int id, char *buf, int size, ErrorInfo *e) { return get_text(t, id, offsetof(ItemInfo, AnnotationsFilename), buf, size, e); }
int TN_GetItemDescriptor(Tn *t, int id, char *buf, int size, ErrorInfo *e) { return get_text(t, id, offsetof(ItemInfo, Descriptor), buf, size, e); }
int TN_GetItemDescriptorExt(Tn *t, int id, char *buf, int size, ErrorInfo *e) { return get_text(t, id, offsetof(ItemInfo, DescriptorExt), buf, size, e); }
int TN_GetItemPdfPassword(Tn *t, int id, char *buf, int size, ErrorInfo *e) { return get_text(t, id, offsetof(ItemInfo, PdfPassword), buf, size, e); }

int TN_SetItemDescriptor(Tn *t, int id, const uint16_t *descriptor, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it != NULL)
        bstr(descriptor, it->i.Descriptor, sizeof it->i.Descriptor);
    return it != NULL;
}

/* The item is read again (under a new ID) and its events raised. */
static int regenerate(Tn *t, Item *it, ItemInfo *info)
{
    int k = index_of(t, it->i.ID);
    renew(t, it);
    classify(t, &it->i, it->data, it->length);
    fill(t, it, info);
    generated(t, k);
    flush(t);
    return 1;
}

int TN_SetItemFilename(Tn *t, int id, const uint16_t *file, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it == NULL)
        return 0;
    bstr(file, it->i.Filename, sizeof it->i.Filename);
    it->i.Type = T_UNKNOWN;
    it->i.PageNum = 1;
    return regenerate(t, it, info);
}

int TN_SetItemPage(Tn *t, int id, int page, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it == NULL)
        return 0;
    if (it->i.Type == T_PARENT || it->i.Type == T_SUBDIR)
        return fail(e, ERR_ILLEGAL, "A directory has no pages.");
    if (page < 1 || (it->i.PageCount > 0 && page > it->i.PageCount))
        return fail(e, ERR_RANGE, "The page number is out of range.");
    it->i.PageNum = page;
    return regenerate(t, it, info);
}

int TN_SetItemPdfPassword(Tn *t, int id, const uint16_t *password, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it == NULL)
        return 0;
    bstr(password, it->i.PdfPassword, sizeof it->i.PdfPassword);
    fill(t, it, info);
    return 1;
}

static int set_item_int(Tn *t, int id, size_t field, int v, ItemInfo *info, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it == NULL)
        return 0;
    memcpy((char *)&it->i + field, &v, sizeof v);
    fill(t, it, info);
    return 1;
}

int TN_SetItemPdfRepair(Tn *t, int id, int v, ItemInfo *info, ErrorInfo *e) { return set_item_int(t, id, offsetof(ItemInfo, PdfRepair), v != 0, info, e); }
int TN_SetItemCellBorderColor(Tn *t, int id, int v, ItemInfo *info, ErrorInfo *e) { return set_item_int(t, id, offsetof(ItemInfo, CellBorderColor), v, info, e); }
int TN_SetItemCellBackColor(Tn *t, int id, int v, ItemInfo *info, ErrorInfo *e) { return set_item_int(t, id, offsetof(ItemInfo, CellBackColor), v, info, e); }

/* Mono cannot marshal the VARIANT argument, so no call arrives; annotation data is not read. */
int TN_SetItemAnnotations(Tn *t, int id, void *variant, ErrorInfo *e)
{
    (void)t, (void)id, (void)variant;
    return fail(e, ERR_UNSUPPORTED, "This worker reads no annotation data.");
}

/* The bytes of a stream item that was added without them. */
int TN_SetItemLoadFromMemoryBuffer(Tn *t, int id, const unsigned char *data, int length, ErrorInfo *e)
{
    Item *it = by_id(t, id, e);
    if (it == NULL)
        return 0;
    if (!(it->i.OpMask & OP_MEMORY))
        return fail(e, ERR_ILLEGAL, "The item was not added from a stream.");
    if (data == NULL || length <= 0)
        return fail(e, ERR_PARAM, "No data.");
    free(it->data);
    it->data = malloc((size_t)length);
    memcpy(it->data, data, (size_t)length);
    it->length = length;
    classify(t, &it->i, it->data, it->length);
    generated(t, index_of(t, id));
    flush(t);
    return 1;
}

/* The thumbnail of an item in the collection, or of one outside it (ID 0) from its ItemInfo. */
static int item_image(Tn *t, int id, ItemInfo *info, GpImage **bitmap, void **dib, ErrorInfo *e)
{
    Item *it = NULL;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    if (id != 0 && (it = by_id(t, id, e)) == NULL)
        return 0;
    thumbnail(t, it != NULL ? &it->i : info, it != NULL ? it->data : NULL, it != NULL ? it->length : 0, bitmap, dib);
    return 1;
}

/* method 0 (a duplicate) and 1 (the internal one, handed over) both give a new DIB: none is kept. */
int TN_GetItemHDib(Tn *t, int id, ItemInfo *info, void **dib, int method, ErrorInfo *e)
{
    (void)method;
    return item_image(t, id, info, NULL, dib, e);
}

/* Under Mono an HBITMAP is a libgdiplus GpBitmap*; the caller disposes it. */
int TN_GetItemHBitmap(Tn *t, int id, ItemInfo *info, GpImage **bitmap, ErrorInfo *e) { return item_image(t, id, info, bitmap, NULL, e); }

int TN_DisposeOfHBitmap(Tn *t, GpImage *bitmap)
{
    (void)t;
    return bitmap != NULL && GdipDisposeImage(bitmap) == 0;
}

/* ---- selection ------------------------------------------------------------------------------ */

int TN_GetSelectedItemCount(Tn *t, int *count) { return t != NULL && (*count = t->nselected, 1); }

int TN_GetSelectedItem(Tn *t, int index, ItemInfo *info, ErrorInfo *e)
{
    if (t == NULL || index < 0 || index >= t->nselected)
        return fail(e, ERR_RANGE, "The selection index is out of range.");
    return TN_GetItemFromID(t, t->selected[index], info, e);
}

int TN_GetSelectedItemIndex(Tn *t, ItemInfo *info, int *index, ErrorInfo *e)
{
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    for (*index = t->nselected - 1; *index >= 0 && t->selected[*index] != info->ID; (*index)--)
        ;
    return 1;
}

/* None 0 selects nothing, Single 1 keeps the latest item, MultiSimple 2 and MultiExtended 3 keep
 * a list; index -1 appends. */
int TN_AddSelectedItem(Tn *t, int addIndex, ItemInfo *info, int *newIndex, ErrorInfo *e)
{
    int at;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    if (t->s[K_SELMODE] == 0)
        return fail(e, ERR_ILLEGAL, "The selection mode is None.");
    if (index_of(t, info->ID) < 0)
        return fail(e, ERR_PARAM, "The item is not in the collection.");
    TN_GetSelectedItemIndex(t, info, newIndex, e);
    if (*newIndex >= 0)
        return 1;
    if (t->s[K_SELMODE] == 1)
        t->nselected = 0;
    if ((at = position(addIndex, t->nselected)) < 0)
        return fail(e, ERR_RANGE, "The selection index is out of range.");
    t->selected = insert(t->selected, &t->nselected, at, &info->ID, sizeof(int));
    *newIndex = at;
    selection_changed(t, 1);
    return 1;
}

int TN_RemoveSelectedItemByIndex(Tn *t, int index, ErrorInfo *e)
{
    if (t == NULL || index < 0 || index >= t->nselected)
        return fail(e, ERR_RANGE, "The selection index is out of range.");
    erase(t->selected, &t->nselected, index, sizeof(int));
    selection_changed(t, 1);
    return 1;
}

int TN_RemoveSelectedItemByUniqueID(Tn *t, int id, int *removedIndex, ErrorInfo *e)
{
    ItemInfo key;
    key.ID = id;
    if (!TN_GetSelectedItemIndex(t, &key, removedIndex, e))
        return 0;
    if (*removedIndex < 0)
        return fail(e, ERR_PARAM, "The item is not selected.");
    return TN_RemoveSelectedItemByIndex(t, *removedIndex, e);
}

int TN_ClearSelectedItems(Tn *t)
{
    int changed;
    if (t == NULL)
        return 0;
    changed = t->nselected > 0;
    t->nselected = 0;
    selection_changed(t, changed);
    return 1;
}

int TN_SetSelectionMode(Tn *t, int mode, ErrorInfo *e)
{
    int before;
    if (t == NULL)
        return fail(e, ERR_PARAM, "No worker.");
    if (mode < 0 || mode > 3)
        return fail(e, ERR_PARAM, "Invalid value for SelectionMode.");
    t->s[K_SELMODE] = mode;
    before = t->nselected;
    if (mode == 0)
        t->nselected = 0;
    else if (mode == 1 && t->nselected > 1) {
        t->selected[0] = t->selected[t->nselected - 1];
        t->nselected = 1;
    }
    selection_changed(t, before != t->nselected);
    return 1;
}

/* ---- filters ------------------------------------------------------------------------------- */

int TN_GetFilterCount(Tn *t, int *count) { return t != NULL && (*count = t->nfilters, 1); }

int TN_GetFilterItem(Tn *t, int index, FilterItemInfo *info, ErrorInfo *e)
{
    if (t == NULL || index < 0 || index >= t->nfilters)
        return fail(e, ERR_RANGE, "The filter index is out of range.");
    *info = t->filters[index];
    return 1;
}

int TN_GetFilterName(Tn *t, int index, char *buf, int size, ErrorInfo *e)
{
    if (t == NULL || index < 0 || index >= t->nfilters)
        return fail(e, ERR_RANGE, "The filter index is out of range.");
    return put(buf, size, t->filters[index].FilterName) ? 1 : fail(e, ERR_PARAM, "No buffer.");
}

int TN_AddFilterItem(Tn *t, int index, FilterItemInfo *info, int *newIndex, ErrorInfo *e)
{
    int at = t != NULL ? position(index, t->nfilters) : -2;
    if (at < 0)
        return fail(e, ERR_RANGE, "The filter index is out of range.");
    if (!info->FilterName[0] || filter(t, info->FilterName, NULL) != NULL)
        return fail(e, ERR_PARAM, "A filter needs a name no other filter has.");
    t->filters = insert(t->filters, &t->nfilters, at, info, sizeof *info);
    *newIndex = at;
    return 1;
}

int TN_FindFilterItemIndex(Tn *t, FilterItemInfo *info, int *index)
{
    FilterItemInfo *f = filter(t, info->FilterName, NULL);
    *index = f != NULL ? (int)(f - t->filters) : -1;
    return t != NULL;
}

int TN_RemoveFilterItemByIndex(Tn *t, int index, ErrorInfo *e)
{
    if (t == NULL || index < 0 || index >= t->nfilters)
        return fail(e, ERR_RANGE, "The filter index is out of range.");
    erase(t->filters, &t->nfilters, index, sizeof *t->filters);
    return 1;
}

int TN_RemoveFilterItem(Tn *t, FilterItemInfo *info, ErrorInfo *e)
{
    FilterItemInfo *f = filter(t, info->FilterName, e);
    return f != NULL && TN_RemoveFilterItemByIndex(t, (int)(f - t->filters), e);
}

int TN_ClearFilters(Tn *t) { return t != NULL && (t->nfilters = 0, 1); }

/* Filters are named in UTF-8 when read and in BStr when written. */
#define FILTER_GET(name, field) int TN_GetFilter##name(Tn *t, const char *filterName, int *v, ErrorInfo *e) \
    { FilterItemInfo *f = filter(t, filterName, e); return f != NULL && (*v = f->field, 1); }
#define FILTER_SET(name, field, lo, hi) int TN_SetFilter##name(Tn *t, const uint16_t *filterName, int v, ErrorInfo *e) \
    { char n[260]; FilterItemInfo *f = filter(t, bstr(filterName, n, sizeof n), e); \
      if (f != NULL && (v < (lo) || v > (hi))) return fail(e, ERR_PARAM, "Invalid filter " #name "."); \
      return f != NULL && (f->field = v, 1); }
#define FILTER_INT(name, field, lo, hi) FILTER_GET(name, field) FILTER_SET(name, field, lo, hi)

FILTER_INT(Type, Type, 0, 5)
FILTER_INT(Comparison, Comparison, 0, 4)
FILTER_INT(Size, Size, INT_MIN, INT_MAX)
FILTER_INT(CaseSensitive, CaseSensitive, INT_MIN, INT_MAX)
FILTER_INT(IncludeParentDirectory, IncludeParentDirectory, INT_MIN, INT_MAX)
FILTER_INT(IncludeSubDirectory, IncludeSubDirectory, INT_MIN, INT_MAX)
FILTER_INT(IncludeHidden, IncludeHidden, INT_MIN, INT_MAX)
FILTER_INT(MatchAppliesToDirectory, MatchAppliesToDirectory, INT_MIN, INT_MAX)
FILTER_INT(Enabled, Enabled, INT_MIN, INT_MAX)

int TN_SetFilterName(Tn *t, const uint16_t *current, const uint16_t *newName, ErrorInfo *e)
{
    char c[260], n[260];
    FilterItemInfo *f = filter(t, bstr(current, c, sizeof c), e), *other;
    if (f == NULL)
        return 0;
    other = filter(t, bstr(newName, n, sizeof n), NULL);
    if (!n[0] || (other != NULL && other != f))
        return fail(e, ERR_PARAM, "A filter needs a name no other filter has.");
    copy(f->FilterName, sizeof f->FilterName, n);
    return 1;
}

int TN_GetFilterFilenamePattern(Tn *t, const char *filterName, char *buf, int size, ErrorInfo *e)
{
    FilterItemInfo *f = filter(t, filterName, e);
    return f != NULL && (put(buf, size, f->FilenamePattern) || fail(e, ERR_PARAM, "No buffer."));
}

int TN_SetFilterFilenamePattern(Tn *t, const uint16_t *filterName, const char *pattern, ErrorInfo *e)
{
    char n[260];
    FilterItemInfo *f = filter(t, bstr(filterName, n, sizeof n), e);
    if (f != NULL)
        copy(f->FilenamePattern, sizeof f->FilenamePattern, pattern);
    return f != NULL;
}

int TN_GetFilterDate(Tn *t, const char *filterName, SystemTime *date, ErrorInfo *e)
{
    FilterItemInfo *f = filter(t, filterName, e);
    return f != NULL && (*date = f->Date, 1);
}

int TN_SetFilterDate(Tn *t, const uint16_t *filterName, const SystemTime *date, ErrorInfo *e)
{
    char n[260];
    FilterItemInfo *f = filter(t, bstr(filterName, n, sizeof n), e);
    if (f == NULL)
        return 0;
    if (date == NULL || date->Month < 1 || date->Month > 12 || date->Day < 1 || date->Day > 31)
        return fail(e, ERR_PARAM, "Invalid filter date.");
    f->Date = *date;
    return 1;
}
