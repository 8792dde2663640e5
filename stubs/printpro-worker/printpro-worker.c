/*
 * Stand-in for the PrintPro native worker (the printer device and renderer behind the PP_ calls of
 * 002 and 003 WorkerImports.cs), built as the PrintPro8 and the PrintPro7 worker. It is a plain
 * stand-in: it drives no real printer. It offers two stand-in printers (the first is the default)
 * with papers, bins, resolutions, duplex and a printable area, stores every setting and reads it
 * back exactly, and accepts each dialog at once. A job records each drawing, text and DIB call per
 * page; PP_EndPrintDoc writes that record as plain text to the job's output file for a file
 * printer, else to $DRARIVAN_PRINTPRO_SPOOL/<printer name>/ (default /tmp/drarivan-printpro-spool).
 * Licensing values are stored and compared with nothing: every record says it was made unlicensed,
 * in evaluation mode. Under Mono an HDC is a libgdiplus GpGraphics* and an HBITMAP a GpBitmap*, so
 * each page is a libgdiplus bitmap (the page at the printer's resolution, divided by the preview
 * scale for previews) that PP_GethDC/PP_GethMetaDC draw on; the recorded calls are not rendered.
 * Marshalling as Mono does it on Linux: LPTStr is UTF-8, BStr is UTF-16 with its byte length before
 * it (returned ones are malloc'ed for Mono to free), VariantBool is a 16-bit -1/0, bool a 32-bit BOOL.
 * Return codes: 0 success; 5000 no printer DC, 5001 document already started, 5002 document not
 * started, 5010 out of memory, 5011 invalid printer number or name, 5012 invalid parameter,
 * 5016 cannot set printer property (duplex without duplex), 5017 invalid DIB handle, 5019 no DIB,
 * 5021 cannot write to printer (spool), 5023 invalid preview page, 5024 no print preview,
 * 5025 no metafile DC, 5031 file write error, 5036 no template, 5043 invalid bin, 5044 invalid
 * paper (also PP_PaperNum's answer for a user-defined paper), 5400 invalid worker.
 */
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>
#include "../utf16.h"

/* The libgdiplus flat API used here. */
typedef struct { int X, Y, Width, Height; } GpRect;
/* libgdiplus writes its own fields after the GDI+ ones (Mono's BitmapData has room for them too). */
typedef struct { uint32_t Width, Height; int32_t Stride, PixelFormat; void *Scan0; uintptr_t Reserved; char libgdiplus[128]; } BitmapData;
typedef struct { uint32_t GdiplusVersion; void *DebugEventCallback; int32_t SuppressBackgroundThread, SuppressExternalCodecs; } GdiplusStartupInput;
int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
int GdipBitmapSetResolution(void *bitmap, float xdpi, float ydpi);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipGraphicsClear(void *graphics, uint32_t argb);
int GdipDeleteGraphics(void *graphics);
int GdipDisposeImage(void *image);
int GdipGetImageWidth(void *image, uint32_t *width);
int GdipGetImageHeight(void *image, uint32_t *height);
int GdipBitmapLockBits(void *bitmap, const GpRect *rect, uint32_t flags, int format, BitmapData *data);
int GdipBitmapUnlockBits(void *bitmap, BitmapData *data);
#define GDIP_NOT_INITIALIZED 18
#define PIXEL_FORMAT_24RGB 0x00021808
#define PIXEL_FORMAT_32ARGB 0x0026200A
#define LOCK_READ 1

enum {
    E_NODC = 5000, E_STARTED = 5001, E_NOTSTARTED = 5002, E_MEMORY = 5010, E_PRINTER = 5011,
    E_PARAM = 5012, E_SETPROP = 5016, E_DIBHANDLE = 5017, E_NODIB = 5019, E_SPOOL = 5021,
    E_PAGE = 5023, E_NOPREVIEW = 5024, E_METADC = 5025, E_FILEWRITE = 5031, E_TEMPLATE = 5036,
    E_BIN = 5043, E_PAPER = 5044, E_WORKER = 5400
};

/* A paper (DMPAPER_ code, size in twips) or a bin (DMBIN_ code, no size); margins are in twips too. */
typedef struct { int id; const char *name; float width, height; } Form;
typedef struct {
    const char *name, *driver, *port;
    int duplex, colorMode, maxCopies, dpi, dpis[4], margin[4]; /* margin: left, top, right, bottom */
    Form papers[5];
    Form bins[4];
} PrinterDef;

static const PrinterDef printers[] = {
    { "Drarivan Stand-in Laser", "Drarivan Stand-in PCL Driver", "STANDIN1:", 1, 1, 999, 300, { 150, 300, 600 },
      { 360, 360, 360, 360 },
      { { 1, "Letter", 12240, 15840 }, { 5, "Legal", 12240, 20160 }, { 9, "A4", 11906, 16838 } },
      { { 7, "Automatically Select" }, { 1, "Tray 1" }, { 4, "Manual Feed" } } },
    { "Drarivan Stand-in Inkjet", "Drarivan Stand-in Inkjet Driver", "STANDIN2:", 0, 2, 99, 180, { 180, 360 },
      { 180, 180, 180, 720 },
      { { 1, "Letter", 12240, 15840 }, { 9, "A4", 11906, 16838 }, { 11, "A5", 8391, 11906 }, { 20, "Envelope #10", 5940, 13680 } },
      { { 1, "Sheet Feeder" }, { 4, "Manual Feed" } } },
};
#define NUM_PRINTERS ((int)(sizeof printers / sizeof printers[0]))
#define USER_PAPER 256 /* DMPAPER_USER: codes from here on are user-defined papers */

static int default_printer = 1;
static int spool_count;

/* Device settings: reset to the printer's defaults whenever a printer is selected. */
typedef struct {
    int copies, collate, colorMode, dither, duplex, media, orientation, quality, requestedDpi, ttOptions, zoom, paper, bin;
} Settings;

typedef struct {
    int printer; /* 1-based */
    Settings s;
    char *component, *solutionName, *oemKey, *debugLog, *docName, *outputFile, *templateFile, *monitorProfile, *printerProfile;
    uint32_t key[4];
    int evaluation, debug, errorLevel, autoMargin;
    int pdEnable, pdRange, pdFrom, pdTo, pdMin, pdMax;
    int toFile, saveType, previewOnly, previewScale;
    int hardwareMargin;
    float leftMargin, topMargin, bottomMargin;
    int icmProof, icmIntent, icmMethod, icmRender;
    int foreColor, backColor, fillColor, backStyle, fillStyle, drawMode, drawStyle, drawWidth, alignment, wordWrap;
    float currentX, currentY;
    int fontHeight, fontWeight, fontItalic;
    const uint8_t *dib;
    int started, preview, page, pageOpen, selected;
    char *log;
    size_t logLength;
    void **bitmaps, **graphics; /* per page (index page - 1), made on first use */
    int surfaces;
} Worker;

#define CHECK if (w == NULL) return E_WORKER
#define P(w) (&printers[(w)->printer - 1])
#define STR(s) ((s) ? (s) : "")

/* ---- strings ---- */

/* A BStr argument as a new UTF-8 string (NULL stays NULL). */
static char *from_bstr(const uint16_t *s)
{
    uint32_t n;
    if (s == NULL)
        return NULL;
    n = ((const uint32_t *)s)[-1] / 2;
    return utf16_to_utf8(s, n, malloc(n * 3 + 6), n * 3 + 6);
}

/* A UTF-8 string as a BStr that Mono frees with g_free(bstr - 4) (NULL stays NULL). */
static uint16_t *to_bstr(const char *s)
{
    size_t size;
    uint8_t *base;
    uint16_t *out;
    if (s == NULL)
        return NULL;
    size = strlen(s) + 2;
    base = malloc(4 + 2 * size);
    out = (uint16_t *)(base + 4);
    *(uint32_t *)base = (uint32_t)utf8_to_utf16(s, out, size) * 2;
    return out;
}

static uint32_t bstr_chars(const uint16_t *s) { return s ? ((const uint32_t *)s)[-1] / 2 : 0; }

static void set_string(char **field, char *value)
{
    free(*field);
    *field = value;
}

static char *copy_lptstr(const char *s) { return s ? strdup(s) : NULL; }

/* ---- the record of a job ---- */

static void record(Worker *w, const char *format, ...)
{
    va_list ap;
    int n;
    va_start(ap, format);
    n = vsnprintf(NULL, 0, format, ap);
    va_end(ap);
    w->log = realloc(w->log, w->logLength + (size_t)n + 1);
    va_start(ap, format);
    vsnprintf(w->log + w->logLength, (size_t)n + 1, format, ap);
    va_end(ap);
    w->logLength += (size_t)n;
}

/* ---- printers, papers and the page ---- */

static int count_forms(const Form *f, int max) { int n = 0; while (n < max && f[n].id) n++; return n; }
static int count_dpis(const PrinterDef *p) { int n = 0; while (n < 4 && p->dpis[n]) n++; return n; }
#define PAPERS(w) P(w)->papers, count_forms(P(w)->papers, 5)
#define BINS(w) P(w)->bins, count_forms(P(w)->bins, 4)

/* The 1-based position of a paper or bin code, 0 if the printer has none such. */
static int form_pos(const Form *f, int n, int id)
{
    int i;
    for (i = 0; i < n; i++)
        if (f[i].id == id)
            return i + 1;
    return 0;
}

static void select_printer(Worker *w, int number)
{
    const PrinterDef *p = &printers[number - 1];
    Settings s = { 1, 0, p->colorMode, 1, 1, 1, 1, p->dpi, 0, 1, 100, p->papers[0].id, p->bins[0].id };
    w->printer = number;
    w->s = s;
}

static int landscape(const Worker *w) { return w->s.orientation != 1; }

/* The paper in twips as the page is oriented (a user-defined paper keeps the first paper's size). */
static float paper_width(const Worker *w)
{
    int pos = form_pos(PAPERS(w), w->s.paper);
    const Form *paper = &P(w)->papers[pos ? pos - 1 : 0];
    return landscape(w) ? paper->height : paper->width;
}

static float paper_height(const Worker *w)
{
    int pos = form_pos(PAPERS(w), w->s.paper);
    const Form *paper = &P(w)->papers[pos ? pos - 1 : 0];
    return landscape(w) ? paper->width : paper->height;
}

/* Hardware margins as the page is oriented: 0 left, 1 top, 2 right, 3 bottom. */
static int margin(const Worker *w, int side) { return P(w)->margin[landscape(w) ? (side + 1) % 4 : side]; }

/* Dots per inch for the print quality: a dpi, or High (-4), Medium (-3), Low (-2), Draft (-1). */
static int resolution(const Worker *w)
{
    const PrinterDef *p = P(w);
    int q = w->s.quality;
    return q > 0 ? q : q == -4 ? p->dpis[count_dpis(p) - 1] : q == -3 ? p->dpi : p->dpis[0];
}

static void free_surface(Worker *w, int page)
{
    if (page < 1 || page > w->surfaces || w->bitmaps[page - 1] == NULL)
        return;
    GdipDeleteGraphics(w->graphics[page - 1]);
    GdipDisposeImage(w->bitmaps[page - 1]);
    w->bitmaps[page - 1] = w->graphics[page - 1] = NULL;
}

static void end_job(Worker *w)
{
    int i;
    for (i = 1; i <= w->surfaces; i++)
        free_surface(w, i);
    w->started = w->pageOpen = w->selected = 0;
}

/* The bitmap of a page, white on first use, and a graphics context on it. */
static int surface(Worker *w, int page, void **bitmap, void **graphics)
{
    if (page > w->surfaces) {
        w->bitmaps = realloc(w->bitmaps, sizeof(void *) * (size_t)page);
        w->graphics = realloc(w->graphics, sizeof(void *) * (size_t)page);
        memset(w->bitmaps + w->surfaces, 0, sizeof(void *) * (size_t)(page - w->surfaces));
        memset(w->graphics + w->surfaces, 0, sizeof(void *) * (size_t)(page - w->surfaces));
        w->surfaces = page;
    }
    if (w->bitmaps[page - 1] == NULL) {
        int scale = w->preview ? w->previewScale : 1, dpi = resolution(w);
        int width = (int)(paper_width(w) * dpi / 1440 / scale), height = (int)(paper_height(w) * dpi / 1440 / scale);
        void *b = NULL, *g = NULL;
        int status = GdipCreateBitmapFromScan0(width, height, 0, PIXEL_FORMAT_32ARGB, NULL, &b);
        if (status == GDIP_NOT_INITIALIZED) {
            GdiplusStartupInput input = { 1, NULL, 0, 0 };
            uintptr_t token;
            GdiplusStartup(&token, &input, NULL);
            status = GdipCreateBitmapFromScan0(width, height, 0, PIXEL_FORMAT_32ARGB, NULL, &b);
        }
        if (status != 0 || GdipGetImageGraphicsContext(b, &g) != 0) {
            if (b)
                GdipDisposeImage(b);
            return E_MEMORY;
        }
        GdipBitmapSetResolution(b, (float)dpi / scale, (float)dpi / scale);
        GdipGraphicsClear(g, 0xFFFFFFFF);
        w->bitmaps[page - 1] = b;
        w->graphics[page - 1] = g;
    }
    if (bitmap)
        *bitmap = w->bitmaps[page - 1];
    if (graphics)
        *graphics = w->graphics[page - 1];
    return 0;
}

/* A packed DIB: BITMAPINFOHEADER, palette, bottom-up rows padded to 4 bytes; freed by PP_DestroyDib. */
static uint8_t *new_dib(int width, int height, int bpp, uint32_t colors, uint8_t **rows, int *rowSize)
{
    int stride = ((width * bpp + 31) / 32) * 4;
    uint8_t *dib = calloc(1, 40 + 4 * (size_t)colors + (size_t)stride * (size_t)height);
    int32_t header[4] = { 40, width, height, 1 | bpp << 16 };
    if (dib == NULL)
        return NULL;
    memcpy(dib, header, sizeof header);
    ((uint32_t *)dib)[5] = (uint32_t)(stride * height);
    ((uint32_t *)dib)[8] = colors;
    *rows = dib + 40 + 4 * colors;
    *rowSize = stride;
    return dib;
}

static void describe_dib(const uint8_t *dib, int *width, int *height, int *bpp)
{
    *width = ((const int32_t *)dib)[1];
    *height = ((const int32_t *)dib)[2];
    *bpp = ((const uint16_t *)dib)[7];
}

/* ---- start-up, licensing, debug ---- */

int WorkerCanDestroy(void) { return 1; }

int PP_WrkrInit(Worker **id, const char *componentDll, int32_t controlType, void *designRunProc, void *user)
{
    Worker *w;
    (void)controlType; (void)designRunProc; (void)user;
    if (id == NULL)
        return E_PARAM;
    w = calloc(1, sizeof *w);
    if (w == NULL)
        return E_MEMORY;
    select_printer(w, default_printer);
    w->component = copy_lptstr(componentDll);
    w->pdRange = 1; w->pdFrom = w->pdMin = 1; w->pdTo = w->pdMax = 1;
    w->previewScale = 1;
    w->icmIntent = 1; w->icmMethod = 1; w->icmRender = -1;
    w->foreColor = 0; w->backColor = w->fillColor = 0xFFFFFF; w->backStyle = 0; w->fillStyle = 1;
    w->drawMode = 13; w->drawStyle = 1; w->drawWidth = 1;
    *id = w;
    return 0;
}

void PP_FreeWorkspace(Worker **id)
{
    Worker *w = id ? *id : NULL;
    if (w == NULL)
        return;
    end_job(w);
    free(w->bitmaps); free(w->graphics); free(w->log);
    free(w->component); free(w->solutionName); free(w->oemKey); free(w->debugLog); free(w->docName);
    free(w->outputFile); free(w->templateFile); free(w->monitorProfile); free(w->printerProfile);
    free(w);
    *id = NULL;
}

/* An unrelated print-session pair that nothing calls. */
int PS_Initialize(void **id, void *peg, int32_t allocateBuffer) { (void)peg; (void)allocateBuffer; if (id) *id = NULL; return 0; }
int PS_Destroy(void **id) { if (id) *id = NULL; return 0; }

int PP_SetSolutionName(Worker *w, const char *name) { CHECK; set_string(&w->solutionName, copy_lptstr(name)); return 0; }
int PP_SetOEMLicenseKey(Worker *w, const char *key) { CHECK; set_string(&w->oemKey, copy_lptstr(key)); return 0; }

int PP_SetSolutionKey(Worker *w, uint32_t k0, uint32_t k1, uint32_t k2, uint32_t k3)
{
    CHECK;
    w->key[0] = k0; w->key[1] = k1; w->key[2] = k2; w->key[3] = k3;
    return 0;
}

/* ---- plain stored properties ---- */

#define INT_GET(Name, f) int PP_Get##Name(Worker *w, int32_t *v) { CHECK; *v = w->f; return 0; }
#define INT_SET(Name, f, lo, hi) \
    int PP_Set##Name(Worker *w, int32_t v) { CHECK; if (v < (lo) || v > (hi)) return E_PARAM; w->f = v; return 0; }
#define INT_PROP(Name, f, lo, hi) INT_GET(Name, f) INT_SET(Name, f, lo, hi)
#define FLOAT_PROP(Name, f) \
    int PP_Get##Name(Worker *w, float *v) { CHECK; *v = w->f; return 0; } \
    int PP_Set##Name(Worker *w, float v) { CHECK; w->f = v; return 0; }
#define VB_GET(Name, f) int PP_Get##Name(Worker *w, int16_t *v) { CHECK; *v = w->f ? -1 : 0; return 0; }
#define VB_SET(Name, f) int PP_Set##Name(Worker *w, int16_t v) { CHECK; w->f = v != 0; return 0; }
#define VB_PROP(Name, f) VB_GET(Name, f) VB_SET(Name, f)
#define STRING_GET(Name, f) int PP_Get##Name(Worker *w, uint16_t **v) { CHECK; *v = to_bstr(w->f); return 0; }
#define STRING_SET(Name, f) int PP_Set##Name(Worker *w, const uint16_t *v) { CHECK; set_string(&w->f, from_bstr(v)); return 0; }
#define STRING_PROP(Name, f) STRING_GET(Name, f) STRING_SET(Name, f)

INT_PROP(Debug, debug, INT32_MIN, INT32_MAX)
STRING_PROP(DebugLogFile, debugLog)
INT_PROP(ErrorLevel, errorLevel, 0, 2)
INT_PROP(EvaluationMode, evaluation, 0, 1)

VB_PROP(AutoMargin, autoMargin)
VB_PROP(Collate, s.collate)
INT_PROP(ColorMode, s.colorMode, 1, 2)
INT_GET(Copies, s.copies)
INT_PROP(DitherType, s.dither, 1, INT32_MAX)
INT_GET(Duplex, s.duplex)
INT_PROP(MediaType, s.media, 1, INT32_MAX)
INT_PROP(Orientation, s.orientation, 1, 3)
INT_GET(PrintQuality, s.quality)
INT_PROP(RequestedDpi, s.requestedDpi, 0, INT32_MAX)
INT_PROP(TTOptions, s.ttOptions, 1, 4)
INT_PROP(Zoom, s.zoom, 1, INT32_MAX)
INT_GET(PaperSize, s.paper)
INT_GET(PaperBin, s.bin)

INT_SET(PdRangeEnable, pdEnable, INT32_MIN, INT32_MAX)
INT_PROP(PdRange, pdRange, 0, 3)
INT_PROP(PdFromPage, pdFrom, INT32_MIN, INT32_MAX)
INT_PROP(PdToPage, pdTo, INT32_MIN, INT32_MAX)
INT_SET(PdMinPage, pdMin, INT32_MIN, INT32_MAX)
INT_SET(PdMaxPage, pdMax, INT32_MIN, INT32_MAX)

VB_SET(PrintToFile, toFile)
STRING_SET(OutputFileName, outputFile)
INT_SET(SaveFileType, saveType, 0, 14)
VB_SET(PrintPreviewOnly, previewOnly)
INT_PROP(PrintPreviewScale, previewScale, 1, 10)

STRING_PROP(DocName, docName)
STRING_PROP(TemplateFile, templateFile)
VB_PROP(HardwareMargin, hardwareMargin)
FLOAT_PROP(Lmargin, leftMargin)
FLOAT_PROP(TMargin, topMargin)
FLOAT_PROP(BMargin, bottomMargin)

VB_PROP(IcmWantProof, icmProof)
INT_PROP(IcmIntent, icmIntent, 1, 3)
INT_PROP(IcmMethod, icmMethod, 1, 5)
INT_PROP(IcmProfileRenderIntent, icmRender, -1, 3)
STRING_PROP(IcmMonitorProfileName, monitorProfile)
STRING_PROP(IcmPrinterProfileName, printerProfile)

INT_PROP(ForeColor, foreColor, INT32_MIN, INT32_MAX)
INT_PROP(BackColor, backColor, INT32_MIN, INT32_MAX)
INT_PROP(FillColor, fillColor, INT32_MIN, INT32_MAX)
INT_PROP(BackStyle, backStyle, 0, 1)
INT_PROP(FillStyle, fillStyle, INT32_MIN, INT32_MAX)
INT_PROP(DrawMode, drawMode, INT32_MIN, INT32_MAX)
INT_PROP(DrawStyle, drawStyle, 0, 5)
INT_PROP(DrawWidth, drawWidth, 1, INT32_MAX)
INT_SET(Alignment, alignment, 0, 8)
VB_SET(WordWrap, wordWrap)
FLOAT_PROP(CurrentX, currentX)
FLOAT_PROP(CurrentY, currentY)

/* A LOGFONT: only its encoding-free head (height, width, escapement, orientation, weight, italic) is read. */
int PP_SetFont(Worker *w, const int32_t *logFont)
{
    CHECK;
    if (logFont == NULL)
        return E_PARAM;
    w->fontHeight = logFont[0];
    w->fontWeight = logFont[4];
    w->fontItalic = ((const uint8_t *)logFont)[20] != 0;
    return 0;
}

/* ---- device settings with rules ---- */

int PP_SetCopies(Worker *w, int32_t v) { CHECK; if (v < 1 || v > P(w)->maxCopies) return E_PARAM; w->s.copies = v; return 0; }

int PP_SetDuplex(Worker *w, int32_t v)
{
    CHECK;
    if (v < 1 || v > 3)
        return E_PARAM;
    if (v != 1 && !P(w)->duplex)
        return E_SETPROP;
    w->s.duplex = v;
    return 0;
}

int PP_SetPrintQuality(Worker *w, int32_t v)
{
    int i;
    CHECK;
    for (i = 0; v > 0 && i < count_dpis(P(w)) && P(w)->dpis[i] != v; i++)
        ;
    if (v < -4 || v == 0 || (v > 0 && i == count_dpis(P(w))))
        return E_PARAM;
    w->s.quality = v;
    return 0;
}

int PP_GetNumCopies(Worker *w, int32_t *v) { CHECK; *v = P(w)->maxCopies; return 0; }
int PP_GetDuplexCap(Worker *w, int16_t *v) { CHECK; *v = P(w)->duplex ? -1 : 0; return 0; }
int PP_GetMaxDpi(Worker *w, int32_t *v) { CHECK; *v = P(w)->dpis[count_dpis(P(w)) - 1]; return 0; }
int PP_GetNumSupportedDpis(Worker *w, int32_t *v) { CHECK; *v = count_dpis(P(w)); return 0; }

int PP_GetSupportedDpis(Worker *w, int32_t index, int32_t *x, int32_t *y)
{
    CHECK;
    if (index < 0 || index >= count_dpis(P(w)))
        return E_PARAM;
    *x = *y = P(w)->dpis[index];
    return 0;
}

int PP_GetResX(Worker *w, int32_t *v) { CHECK; *v = resolution(w); return 0; }
int PP_GetResY(Worker *w, int32_t *v) { CHECK; *v = resolution(w); return 0; }
int PP_GetTwipsPerPixelX(Worker *w, float *v) { CHECK; *v = 1440.0f / resolution(w); return 0; }
int PP_GetTwipsPerPixelY(Worker *w, float *v) { CHECK; *v = 1440.0f / resolution(w); return 0; }
int PP_GetPWidth(Worker *w, float *v) { CHECK; *v = paper_width(w); return 0; }
int PP_GetPHeight(Worker *w, float *v) { CHECK; *v = paper_height(w); return 0; }
int PP_GetScaleWidth(Worker *w, float *v) { CHECK; *v = paper_width(w) - margin(w, 0) - margin(w, 2); return 0; }
int PP_GetScaleHeight(Worker *w, float *v) { CHECK; *v = paper_height(w) - margin(w, 1) - margin(w, 3); return 0; }
int PP_GetDisplayX(Worker *w, float *v) { CHECK; *v = (float)margin(w, 0); return 0; }
int PP_GetDisplayY(Worker *w, float *v) { CHECK; *v = (float)margin(w, 1); return 0; }

/* ---- papers and bins (positions are 1-based) ---- */

static int form_id(const Form *f, int n, int pos, int32_t *v, int error)
{
    if (pos < 1 || pos > n)
        return error;
    *v = f[pos - 1].id;
    return 0;
}

static int form_name(const Form *f, int n, int pos, uint16_t **v, int error)
{
    if (pos < 1 || pos > n)
        return error;
    *v = to_bstr(f[pos - 1].name);
    return 0;
}

static int form_num(const Form *f, int n, int id, int32_t *v, int error)
{
    *v = form_pos(f, n, id);
    return *v ? 0 : error;
}

int PP_GetNumPapers(Worker *w, int32_t *v) { CHECK; *v = count_forms(P(w)->papers, 5); return 0; }
int PP_PaperID(Worker *w, int32_t pos, int32_t *v) { CHECK; return form_id(PAPERS(w), pos, v, E_PAPER); }
int PP_PaperName(Worker *w, int32_t pos, uint16_t **v) { CHECK; return form_name(PAPERS(w), pos, v, E_PAPER); }
int PP_PaperNum(Worker *w, int32_t id, int32_t *v) { CHECK; return form_num(PAPERS(w), id, v, E_PAPER); }
int PP_GetNumBins(Worker *w, int32_t *v) { CHECK; *v = count_forms(P(w)->bins, 4); return 0; }
int PP_BinID(Worker *w, int32_t pos, int32_t *v) { CHECK; return form_id(BINS(w), pos, v, E_BIN); }
int PP_BinName(Worker *w, int32_t pos, uint16_t **v) { CHECK; return form_name(BINS(w), pos, v, E_BIN); }
int PP_BinNum(Worker *w, int32_t id, int32_t *v) { CHECK; return form_num(BINS(w), id, v, E_BIN); }

int PP_SetPaperSize(Worker *w, int32_t id)
{
    CHECK;
    if (!form_pos(PAPERS(w), id) && id < USER_PAPER)
        return E_PAPER;
    w->s.paper = id;
    return 0;
}

int PP_SetPaperBin(Worker *w, int32_t id)
{
    CHECK;
    if (!form_pos(BINS(w), id))
        return E_BIN;
    w->s.bin = id;
    return 0;
}

/* ---- printers and dialogs ---- */

int PP_GetNumPrinters(Worker *w, int32_t *v) { CHECK; *v = NUM_PRINTERS; return 0; }
int PP_GetPrinterNum(Worker *w, int32_t *v) { CHECK; *v = w->printer; return 0; }
int PP_GetPrinterName(Worker *w, uint16_t **v) { CHECK; *v = to_bstr(P(w)->name); return 0; }
int PP_GetPrinterDriverName(Worker *w, uint16_t **v) { CHECK; *v = to_bstr(P(w)->driver); return 0; }
int PP_GetPrinterPortName(Worker *w, uint16_t **v) { CHECK; *v = to_bstr(P(w)->port); return 0; }
int PP_SelectDefaultPrinter(Worker *w) { CHECK; select_printer(w, default_printer); return 0; }
int PP_SetDefaultPrinter(Worker *w) { CHECK; default_printer = w->printer; return 0; }

int PP_SelectPrinter(Worker *w, int32_t number)
{
    CHECK;
    if (number < 1 || number > NUM_PRINTERS)
        return E_PRINTER;
    select_printer(w, number);
    return 0;
}

int PP_SelectPrinterByName(Worker *w, const uint16_t *name)
{
    char *s;
    int i, found = 0;
    CHECK;
    s = from_bstr(name);
    for (i = 0; s && !found && i < NUM_PRINTERS; i++)
        if (strcasecmp(printers[i].name, s) == 0)
            found = i + 1;
    free(s);
    if (!found)
        return E_PRINTER;
    select_printer(w, found);
    return 0;
}

/* No window: both dialogs accept at once with the values already stored. */
int PP_PrintDialog(Worker *w) { CHECK; return 0; }
int PP_SetupDialog(Worker *w) { CHECK; return 0; }

/* ---- jobs ---- */

static void start_job(Worker *w, int preview)
{
    end_job(w);
    w->logLength = 0;
    w->started = 1;
    w->preview = preview;
    w->page = 1;
    w->pageOpen = preview;
    w->currentX = w->currentY = 0;
    record(w, "Page 1\n");
}

int PP_StartPrintDoc(Worker *w)
{
    CHECK;
    if (w->started)
        return E_STARTED;
    start_job(w, 0);
    return 0;
}

int PP_NewPage(Worker *w)
{
    CHECK;
    if (!w->started)
        return E_NOTSTARTED;
    if (!w->preview)
        free_surface(w, w->page);
    w->page++;
    w->currentX = w->currentY = 0;
    record(w, "Page %d\n", w->page);
    return 0;
}

int PP_GetPage(Worker *w, int32_t *v) { CHECK; *v = w->page; return 0; }

int PP_KillPrintDoc(Worker *w)
{
    CHECK;
    if (!w->started)
        return E_NOTSTARTED;
    end_job(w);
    return 0;
}

static int write_record(Worker *w)
{
    const PrinterDef *p = P(w);
    const char *spool = getenv("DRARIVAN_PRINTPRO_SPOOL");
    char path[4096];
    int pos = form_pos(PAPERS(w), w->s.paper), bin = form_pos(BINS(w), w->s.bin), failed;
    FILE *f;
    if (w->toFile) {
        if (w->outputFile == NULL || *w->outputFile == 0)
            return E_FILEWRITE;
        snprintf(path, sizeof path, "%s", w->outputFile);
    } else {
        snprintf(path, sizeof path, "%s", spool && *spool ? spool : "/tmp/drarivan-printpro-spool");
        mkdir(path, 0777);
        snprintf(path + strlen(path), sizeof path - strlen(path), "/%s", p->name);
        mkdir(path, 0777);
        snprintf(path + strlen(path), sizeof path - strlen(path), "/job-%d-%d.txt", (int)getpid(),
                 __sync_add_and_fetch(&spool_count, 1));
    }
    f = fopen(path, "w");
    if (f == NULL)
        return w->toFile ? E_FILEWRITE : E_SPOOL;
    fprintf(f, "Made unlicensed, in evaluation mode %s, by the PrintPro worker stand-in: no licence is checked and nothing is unlocked.\n",
            w->evaluation == 1 ? "Timeout" : "Automatic");
    fprintf(f, "Licensing values: solution name \"%s\", solution key %u-%u-%u-%u, OEM key \"%s\", component \"%s\"\n",
            STR(w->solutionName), w->key[0], w->key[1], w->key[2], w->key[3], STR(w->oemKey), STR(w->component));
    fprintf(f, "Printer: \"%s\", driver \"%s\", port \"%s\"\n", p->name, p->driver, p->port);
    fprintf(f, "Document: \"%s\"\n", STR(w->docName));
    if (w->toFile)
        fprintf(f, "Output: file \"%s\", save file type %d\n", w->outputFile, w->saveType);
    else
        fprintf(f, "Output: spool \"%s\"\n", path);
    fprintf(f, "Settings: copies %d, collate %d, color mode %d, duplex %d, orientation %d, print quality %d, resolution %d dpi, "
            "requested dpi %d, paper %d \"%s\", bin %d \"%s\", media %d, dither %d, TrueType %d, zoom %d\n",
            w->s.copies, w->s.collate, w->s.colorMode, w->s.duplex, w->s.orientation, w->s.quality, resolution(w), w->s.requestedDpi,
            w->s.paper, pos ? p->papers[pos - 1].name : "user-defined", w->s.bin, bin ? p->bins[bin - 1].name : "", w->s.media,
            w->s.dither, w->s.ttOptions, w->s.zoom);
    fprintf(f, "Page: %g x %g twips, printable %g x %g twips; margins left %g, top %g, bottom %g, hardware margin %d\n",
            paper_width(w), paper_height(w), paper_width(w) - margin(w, 0) - margin(w, 2), paper_height(w) - margin(w, 1) - margin(w, 3),
            w->leftMargin, w->topMargin, w->bottomMargin, w->hardwareMargin);
    fprintf(f, "ICM: method %d, intent %d, render intent %d, proof %d, monitor profile \"%s\", printer profile \"%s\"\n",
            w->icmMethod, w->icmIntent, w->icmRender, w->icmProof, STR(w->monitorProfile), STR(w->printerProfile));
    fwrite(w->log, 1, w->logLength, f);
    fprintf(f, "End of document: %d page(s)\n", w->page);
    failed = ferror(f);
    if (fclose(f) != 0 || failed)
        return w->toFile ? E_FILEWRITE : E_SPOOL;
    return 0;
}

int PP_EndPrintDoc(Worker *w)
{
    int result = 0;
    CHECK;
    if (!w->started)
        return E_NOTSTARTED;
    if (!w->preview)
        result = write_record(w);
    end_job(w);
    return result;
}

/* ---- preview: a page is open between PP_StartPrintPreview and PP_EndPrintPreview ---- */

int PP_StartPrintPreview(Worker *w)
{
    CHECK;
    if (!w->started)
        start_job(w, 1);
    else if (w->preview && !w->pageOpen)
        w->pageOpen = 1;
    else
        return E_STARTED;
    return 0;
}

int PP_EndPrintPreview(Worker *w)
{
    CHECK;
    if (!w->started || !w->preview || !w->pageOpen)
        return E_NOPREVIEW;
    w->pageOpen = 0;
    return 0;
}

int PP_GetPrintPreview(Worker *w, int32_t page)
{
    CHECK;
    if (!w->preview)
        return E_NOPREVIEW;
    if (page < 1 || page > w->page || (page == w->page && w->pageOpen))
        return E_PAGE;
    w->selected = page;
    return 0;
}

int PP_GetPrintPreviewDdb(Worker *w, void **v)
{
    CHECK;
    if (!w->preview || !w->selected)
        return E_PAGE;
    return surface(w, w->selected, v, NULL);
}

int PP_GetPrintPreviewDib(Worker *w, void **v)
{
    void *bitmap;
    BitmapData data;
    GpRect rect = { 0, 0, 0, 0 };
    uint8_t *rows, *dib;
    int result, y, rowSize;
    CHECK;
    if (!w->preview || !w->selected)
        return E_PAGE;
    result = surface(w, w->selected, &bitmap, NULL);
    if (result)
        return result;
    GdipGetImageWidth(bitmap, (uint32_t *)&rect.Width);
    GdipGetImageHeight(bitmap, (uint32_t *)&rect.Height);
    if (GdipBitmapLockBits(bitmap, &rect, LOCK_READ, PIXEL_FORMAT_24RGB, &data) != 0)
        return E_MEMORY;
    dib = new_dib(rect.Width, rect.Height, 24, 0, &rows, &rowSize);
    for (y = 0; dib && y < rect.Height; y++)
        memcpy(rows + (size_t)(rect.Height - 1 - y) * rowSize, (uint8_t *)data.Scan0 + (size_t)y * data.Stride, (size_t)rect.Width * 3);
    GdipBitmapUnlockBits(bitmap, &data);
    *v = dib;
    return dib ? 0 : E_MEMORY;
}

/* ---- device contexts: a libgdiplus graphics on the current page's bitmap ---- */

int PP_GethDC(Worker *w, void **v) { CHECK; if (!w->started) return E_NODC; return surface(w, w->page, NULL, v); }
int PP_GethMetaDC(Worker *w, void **v) { CHECK; if (!w->started) return E_METADC; return surface(w, w->page, NULL, v); }

/* ---- DIBs ---- */

int PP_PixelDataToDib(const uint8_t *scan0, int32_t width, int32_t height, int32_t stride, uint32_t bpp,
                      const int32_t *palette, uint32_t paletteLength, int32_t pixelFormat, uint8_t **out)
{
    uint32_t colors = bpp <= 8 && palette ? paletteLength : 0;
    uint8_t *rows, *dib;
    int y, rowSize;
    (void)pixelFormat; /* bpp gives the layout; the record needs no more */
    if (scan0 == NULL || out == NULL || width <= 0 || height <= 0 ||
        (bpp != 1 && bpp != 4 && bpp != 8 && bpp != 16 && bpp != 24 && bpp != 32))
        return E_PARAM;
    if (bpp <= 8 && colors > 1u << bpp)
        colors = 1u << bpp;
    dib = new_dib(width, height, (int)bpp, colors, &rows, &rowSize);
    if (dib == NULL)
        return E_MEMORY;
    for (y = 0; y < (int)colors; y++)
        ((uint32_t *)(dib + 40))[y] = (uint32_t)palette[y] & 0xFFFFFF;
    for (y = 0; y < height; y++)
        memcpy(rows + (size_t)(height - 1 - y) * rowSize, scan0 + (ptrdiff_t)y * stride, ((size_t)width * bpp + 7) / 8);
    *out = dib;
    return 0;
}

int PP_DestroyDib(void **dib)
{
    if (dib == NULL)
        return E_PARAM;
    free(*dib);
    *dib = NULL;
    return 0;
}

int PP_SethDib(Worker *w, const uint8_t *dib)
{
    CHECK;
    if (dib && *(const uint32_t *)dib != 40)
        return E_DIBHANDLE;
    w->dib = dib;
    return 0;
}

int PP_PrintDIB(Worker *w, float x1, float y1, float width1, float height1, float x2, float y2, float width2, float height2, int16_t aspect)
{
    int width, height, bpp;
    CHECK;
    if (!w->started)
        return E_NOTSTARTED;
    if (w->dib == NULL)
        return E_NODIB;
    describe_dib(w->dib, &width, &height, &bpp);
    record(w, "  PrintDIB to %g,%g size %gx%g twips, from %g,%g size %gx%g pixels, keep aspect %d; DIB %dx%d, %d bpp\n",
           x1, y1, width1, height1, x2, y2, width2, height2, aspect != 0, width, height, bpp);
    return 0;
}

int PP_PrintTemplateDIB(Worker *w, int32_t line)
{
    int width, height, bpp;
    CHECK;
    if (!w->started)
        return E_NOTSTARTED;
    if (w->templateFile == NULL || *w->templateFile == 0)
        return E_TEMPLATE;
    if (w->dib == NULL)
        return E_NODIB;
    describe_dib(w->dib, &width, &height, &bpp);
    record(w, "  PrintTemplateDIB line %d of template \"%s\"; DIB %dx%d, %d bpp\n", line, w->templateFile, width, height, bpp);
    return 0;
}

/* ---- text and drawing (coordinates in twips) ---- */

/* The VB character cell: 120 twips wide, 240 high. */
int PP_TextWidth(Worker *w, const uint16_t *text, float *v) { CHECK; *v = 120.0f * bstr_chars(text); return 0; }
int PP_TextHeight(Worker *w, const uint16_t *text, float *v) { CHECK; (void)text; *v = 240.0f; return 0; }

static int text(Worker *w, const uint16_t *value, const char *format, ...)
{
    char *s, head[256];
    va_list ap;
    if (!w->started)
        return E_NOTSTARTED;
    va_start(ap, format);
    vsnprintf(head, sizeof head, format, ap);
    va_end(ap);
    s = from_bstr(value);
    record(w, "  %s, font height %d weight %d italic %d, color %d: \"%s\"\n", head, w->fontHeight, w->fontWeight, w->fontItalic, w->foreColor, STR(s));
    free(s);
    return 0;
}

int PP_PrintText(Worker *w, const uint16_t *value)
{
    int result;
    CHECK;
    result = text(w, value, "PrintText at %g,%g", w->currentX, w->currentY);
    if (result == 0)
        w->currentY += 240;
    return result;
}

int PP_PrintTextAligned(Worker *w, const uint16_t *value, float x1, float y1, float x2, float y2)
{
    CHECK;
    return text(w, value, "PrintTextAligned in %g,%g-%g,%g, alignment %d, word wrap %d", x1, y1, x2, y2, w->alignment, w->wordWrap);
}

int PP_PrintTextRotated(Worker *w, float x, float y, const uint16_t *value, int32_t angle, int32_t mode)
{
    CHECK;
    return text(w, value, "PrintTextRotated at %g,%g, angle %d, pivot %d", x, y, angle, mode);
}

#define DRAWING if (w == NULL) return E_WORKER; if (!w->started) return E_NOTSTARTED

int PP_DrawLine(Worker *w, float x1, float y1, float x2, float y2, int32_t color, int16_t box, int16_t fill)
{
    DRAWING;
    record(w, "  DrawLine %g,%g-%g,%g, color %d, box %d, fill %d, width %d, style %d\n",
           x1, y1, x2, y2, color, box != 0, fill != 0, w->drawWidth, w->drawStyle);
    return 0;
}

int PP_DrawArc(Worker *w, float x1, float y1, float x2, float y2, double start, double end, int32_t color)
{
    DRAWING;
    record(w, "  DrawArc %g,%g-%g,%g, angles %g-%g, color %d\n", x1, y1, x2, y2, start, end, color);
    return 0;
}

int PP_DrawPie(Worker *w, float x1, float y1, float x2, float y2, double start, double end, int32_t color)
{
    DRAWING;
    record(w, "  DrawPie %g,%g-%g,%g, angles %g-%g, color %d, fill style %d\n", x1, y1, x2, y2, start, end, color, w->fillStyle);
    return 0;
}

int PP_DrawCircle(Worker *w, float x, float y, float radius, int32_t color, double aspect)
{
    DRAWING;
    record(w, "  DrawCircle at %g,%g, radius %g, color %d, aspect %g, fill style %d\n", x, y, radius, color, aspect, w->fillStyle);
    return 0;
}

int PP_DrawCurve(Worker *w, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, int32_t color)
{
    DRAWING;
    record(w, "  DrawCurve %g,%g %g,%g %g,%g %g,%g, color %d\n", x1, y1, x2, y2, x3, y3, x4, y4, color);
    return 0;
}

int PP_DrawPolygon(Worker *w, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4,
                   float x5, float y5, float x6, float y6, int32_t color, int32_t numPoints)
{
    float points[12] = { x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6 };
    int i;
    DRAWING;
    if (numPoints < 2 || numPoints > 6)
        return E_PARAM;
    record(w, "  DrawPolygon");
    for (i = 0; i < numPoints; i++)
        record(w, " %g,%g", points[2 * i], points[2 * i + 1]);
    record(w, ", color %d, fill style %d\n", color, w->fillStyle);
    return 0;
}

int PP_DrawRoundRect(Worker *w, float x1, float y1, float x2, float y2, float roundWidth, float roundHeight, int32_t color)
{
    DRAWING;
    record(w, "  DrawRoundRect %g,%g-%g,%g, corner %gx%g, color %d\n", x1, y1, x2, y2, roundWidth, roundHeight, color);
    return 0;
}
