/*
 * Stand-in for xdwapi.dll, the host's native library, a Windows program that can't be had
 * here. Built into libxdwapi.so; it exports the entry points that XdwapiInternal declares, with the
 * same names, argument order and structure layouts, plus GlobalFree for the memory it hands out.
 * Images go through Debian's ImageMagick (convert, identify) and pdftoppm, auto-rotation and OCR
 * through tesseract, certificates through openssl.
 *
 * Its own file format, plain text, one record a line; H is the lowercase hex of bytes (strings UTF-8):
 *   XDWSTUB DOC
 *   attr <Hname> <Hvalue>                      document attribute
 *   orig <Hname> <Hdata>                       attached original
 *   form <pageform> <Hname> 0 <int>            page form attribute (1 <Hstring> for a string)
 *   page <width> <height> <rotation> <Himagetype> <Himage>   size in 1/100 mm, rotation in degrees
 *   text <Htext>                               text of the last page
 *   pfrm <Htext>                               page form result on the last page
 *   anno <id> <type> <x> <y>                   annotation on the last page
 *   aatt <Hname> 0 <int> | aatt <Hname> 1 <Hstring>          attribute of the last annotation
 *   sign 100 <page> <x> <y> <w> <h> <signed> <digest> <validdate> <Hname> <Howner> <Hremarks>
 *   sign 102 <page> <x> <y> <w> <h> <signed> <digest> <Hmodule> <Hremarks> <Hcertificate DER>
 * Times are seconds since 1970 UTC. A signature's digest is the FNV-1a 64-bit hash (16 hex digits)
 * of the document's lines other than the sign lines, each with its newline, as at signing.
 *   XDWSTUB BINDER <color> <size> <customcolor>
 *   form ...                                   as above, the binder's page forms
 *   doc <Hname> <Hdocument file>               each document, whole, in order
 * Pages, binder positions, link root folders and signatures count from 1. Paths may use backslashes.
 * Settings: xdwapi.ini beside this library (or $XDWAPI_INI): "info <index> <value>" lines answer
 * XDW_GetInformation, "linkroot <path> <name>" lines list the link root folders; a value that starts
 * with ./ is taken from the settings file's folder.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t W;
#define E_NOT_INSTALLED ((int)0x80040001)
#define E_INFO_NOT_FOUND ((int)0x80040002)
#define E_INSUFFICIENT_BUFFER ((int)0x8007007A)
#define E_FILE_NOT_FOUND ((int)0x80070002)
#define E_FILE_EXISTS ((int)0x80070050)
#define E_BAD_FORMAT ((int)0x8007000B)
#define E_WRITE_FAULT ((int)0x8007001D)
#define E_INVALIDARG ((int)0x80070057)
#define E_INVALID_ACCESS ((int)0x80040003)
#define E_INVALID_OPERATION ((int)0x80040004)
#define E_SIGNATURE_MODULE ((int)0x800E0010)
#define E_UNEXPECTED ((int)0x8000FFFF)
#define A4W 21000
#define A4H 29700

/* ---------- growable buffer, hex, UTF-16 ---------- */
typedef struct { char *p; size_t n, cap; } Buf;
static void bput(Buf *b, const void *s, size_t n)
{
    if (b->n + n + 1 > b->cap) { b->cap = (b->n + n + 1) * 2; b->p = realloc(b->p, b->cap); }
    memcpy(b->p + b->n, s, n); b->n += n; b->p[b->n] = 0;
}
static void bprintf(Buf *b, const char *f, ...)
{
    char t[512]; va_list a; va_start(a, f); int n = vsnprintf(t, sizeof t, f, a); va_end(a); bput(b, t, n);
}
static void bhex(Buf *b, const void *d, size_t n)
{
    static const char x[] = "0123456789abcdef"; const unsigned char *s = d;
    bput(b, " ", 1);
    if (!n) { bput(b, "-", 1); return; }
    for (size_t i = 0; i < n; i++) { char c[2] = { x[s[i] >> 4], x[s[i] & 15] }; bput(b, c, 2); }
}
static void bhexs(Buf *b, const char *s) { bhex(b, s, s ? strlen(s) : 0); }
static unsigned char *unhex(const char *h, size_t *len)
{
    size_t n = (h && strcmp(h, "-")) ? strlen(h) / 2 : 0; unsigned char *d = malloc(n + 1);
    for (size_t i = 0; i < n; i++) sscanf(h + 2 * i, "%2hhx", &d[i]);
    d[n] = 0; if (len) *len = n; return d;
}
static char *u8(const W *w)
{
    if (!w) return NULL;
    Buf b = { 0 }; bput(&b, "", 0);
    for (; *w; w++) {
        uint32_t c = *w; char o[4]; int n;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        if (c < 0x80) { o[0] = c; n = 1; }
        else if (c < 0x800) { o[0] = 0xC0 | c >> 6; o[1] = 0x80 | (c & 63); n = 2; }
        else if (c < 0x10000) { o[0] = 0xE0 | c >> 12; o[1] = 0x80 | (c >> 6 & 63); o[2] = 0x80 | (c & 63); n = 3; }
        else { o[0] = 0xF0 | c >> 18; o[1] = 0x80 | (c >> 12 & 63); o[2] = 0x80 | (c >> 6 & 63); o[3] = 0x80 | (c & 63); n = 4; }
        bput(&b, o, n);
    }
    return b.p;
}
/* UTF-8 to UTF-16; returns the count of units, writing at most cap units (with the terminator) to d. */
static int u16(W *d, int cap, const char *s)
{
    int n = 0; const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = (c & 7) << 18 | (p[0] & 63) << 12 | (p[1] & 63) << 6 | (p[2] & 63); p += 3; }
        else if (c >= 0xE0) { c = (c & 15) << 12 | (p[0] & 63) << 6 | (p[1] & 63); p += 2; }
        else if (c >= 0xC0) { c = (c & 31) << 6 | (p[0] & 63); p += 1; }
        if (c >= 0x10000) {
            if (d && n + 2 < cap) { d[n] = 0xD800 + ((c - 0x10000) >> 10); d[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF); }
            n += 2;
        } else { if (d && n + 1 < cap) d[n] = c; n++; }
    }
    if (d && cap > 0) d[n < cap ? n : cap - 1] = 0;
    return n;
}
static int give8(char *buf, int size, const char *s) /* the two-call string read: the size, then the string */
{
    int n = strlen(s) + 1; if (!buf) return n;
    if (size < n) return E_INSUFFICIENT_BUFFER;
    memcpy(buf, s, n); return n;
}
static int give16(W *buf, int size, const char *s)
{
    int n = u16(NULL, 0, s) + 1; if (!buf) return n;
    if (size < n) return E_INSUFFICIENT_BUFFER;
    u16(buf, size, s); return n;
}
static char *path8(const char *s)
{
    char *p = strdup(s ? s : "");
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}
static char *pathw(const W *w) { char *s = u8(w); char *p = path8(s); free(s); return p; }
static int exists(const char *p) { struct stat st; return stat(p, &st) == 0; }
static Buf readall(FILE *f)
{
    Buf b = { 0 }; char t[65536]; size_t n; bput(&b, "", 0);
    while ((n = fread(t, 1, sizeof t, f)) > 0) bput(&b, t, n);
    return b;
}
static char *readfile(const char *p, size_t *len)
{
    FILE *f = fopen(p, "rb"); if (!f) return NULL;
    Buf b = readall(f); fclose(f); if (len) *len = b.n; return b.p;
}
static int writefile(const char *p, const void *d, size_t n)
{
    FILE *f = fopen(p, "wb"); if (!f) return E_WRITE_FAULT;
    size_t w = fwrite(d, 1, n, f); fclose(f); return w == n ? 0 : E_WRITE_FAULT;
}
static const char *q(const char *s) /* single-quotes s for the shell; four rotating buffers */
{
    static char r[4][4096]; static int k; char *o = r[k++ & 3], *e = o + 4000; *o++ = '\'';
    char *start = o - 1;
    for (; *s && o < e; s++) { if (*s == '\'') { memcpy(o, "'\\''", 4); o += 4; } else *o++ = *s; }
    *o++ = '\''; *o = 0; return start;
}
static char *run(const char *fmt, ...) /* runs a shell command; its output, or NULL when it fails */
{
    char cmd[16384]; va_list a; va_start(a, fmt); vsnprintf(cmd, sizeof cmd, fmt, a); va_end(a);
    FILE *f = popen(cmd, "r"); if (!f) return NULL;
    Buf b = readall(f);
    if (pclose(f) != 0) { free(b.p); return NULL; }
    return b.p;
}
static char *tmpname(const char *ext)
{
    static int k; char *p = malloc(256);
    snprintf(p, 256, "/tmp/xdwstub-%d-%d-%ld%s", (int)getpid(), k++, (long)time(NULL), ext);
    return p;
}

/* ---------- the document model ---------- */
typedef struct { char *name; int type, ival; char *sval; } Attr;
typedef struct { int n; Attr *a; } Attrs;
typedef struct { int id, type, x, y; Attrs at; } Anno;
typedef struct { int w, h, rot; char *imgtype, *img, *text, *pform; size_t imglen; int nanno; Anno *anno; } Page;
typedef struct Doc {
    int binder, color, size, custom, npage, nsig, ndoc, nextid;
    Attrs attrs, forms[5]; char *origname, *orig; size_t origlen;
    Page *pages; char **sigs; struct Doc *docs; char **names;
} Doc;
#define PUSH(arr, n) (arr = realloc(arr, ((n) + 1) * sizeof *(arr)), memset(&(arr)[n], 0, sizeof *(arr)), &(arr)[(n)++])

static void setattr(Attrs *as, const char *name, int type, int ival, const char *sval)
{
    Attr *a = NULL;
    for (int i = 0; i < as->n; i++) if (!strcmp(as->a[i].name, name)) a = &as->a[i];
    if (!a) { a = PUSH(as->a, as->n); a->name = strdup(name); }
    a->type = type; a->ival = ival; free(a->sval); a->sval = sval ? strdup(sval) : NULL;
}
static const char *getattrs(Attrs *as, const char *name)
{
    for (int i = 0; i < as->n; i++) if (!strcmp(as->a[i].name, name) && as->a[i].type == 1) return as->a[i].sval;
    return NULL;
}
static void putattr(Buf *b, const char *tag, Attr *a)
{
    bput(b, tag, strlen(tag)); bhexs(b, a->name);
    if (a->type == 1) { bput(b, " 1", 2); bhexs(b, a->sval); } else bprintf(b, " %d %d", a->type, a->ival);
    bput(b, "\n", 1);
}
static void freedoc(Doc *d);
static void serialize(Doc *d, Buf *b, int withsigs)
{
    if (d->binder) bprintf(b, "XDWSTUB BINDER %d %d %d\n", d->color, d->size, d->custom);
    else bput(b, "XDWSTUB DOC\n", 12);
    for (int i = 0; i < d->attrs.n; i++) { bput(b, "attr", 4); bhexs(b, d->attrs.a[i].name); bhexs(b, d->attrs.a[i].sval); bput(b, "\n", 1); }
    if (d->orig) { bput(b, "orig", 4); bhexs(b, d->origname); bhex(b, d->orig, d->origlen); bput(b, "\n", 1); }
    for (int f = 0; f < 5; f++) for (int i = 0; i < d->forms[f].n; i++) { char t[16]; sprintf(t, "form %d", f); putattr(b, t, &d->forms[f].a[i]); }
    for (int i = 0; i < d->npage; i++) {
        Page *p = &d->pages[i];
        bprintf(b, "page %d %d %d", p->w, p->h, p->rot); bhexs(b, p->imgtype); bhex(b, p->img, p->imglen); bput(b, "\n", 1);
        if (p->text) { bput(b, "text", 4); bhexs(b, p->text); bput(b, "\n", 1); }
        if (p->pform) { bput(b, "pfrm", 4); bhexs(b, p->pform); bput(b, "\n", 1); }
        for (int j = 0; j < p->nanno; j++) {
            Anno *a = &p->anno[j];
            bprintf(b, "anno %d %d %d %d\n", a->id, a->type, a->x, a->y);
            for (int k = 0; k < a->at.n; k++) putattr(b, "aatt", &a->at.a[k]);
        }
    }
    for (int i = 0; i < d->ndoc; i++) {
        Buf s = { 0 }; serialize(&d->docs[i], &s, 1);
        bput(b, "doc", 3); bhexs(b, d->names[i]); bhex(b, s.p, s.n); bput(b, "\n", 1); free(s.p);
    }
    if (withsigs) for (int i = 0; i < d->nsig; i++) { bput(b, d->sigs[i], strlen(d->sigs[i])); bput(b, "\n", 1); }
}
static int parse(Doc *d, char *text)
{
    memset(d, 0, sizeof *d); d->custom = -1; d->nextid = 1;
    if (!strncmp(text, "XDWSTUB BINDER", 14)) { d->binder = 1; sscanf(text + 14, "%d %d %d", &d->color, &d->size, &d->custom); }
    else if (strncmp(text, "XDWSTUB DOC", 11)) return E_BAD_FORMAT;
    char *save, *line = strtok_r(text, "\n", &save);
    Page *p = NULL; Anno *an = NULL;
    while ((line = strtok_r(NULL, "\n", &save))) {
        char t[8] = "", *rest;
        sscanf(line, "%7s", t); rest = line + strlen(t) + (line[strlen(t)] ? 1 : 0);
        if (!strcmp(t, "sign")) { *PUSH(d->sigs, d->nsig) = strdup(line); continue; }
        char *tok[8] = { 0 }; int nt = 0; char *cp = strdup(rest), *s2;
        for (char *w = strtok_r(cp, " ", &s2); w && nt < 8; w = strtok_r(NULL, " ", &s2)) tok[nt++] = w;
        if (!strcmp(t, "attr") && nt >= 2) { char *k = (char *)unhex(tok[0], 0), *v = (char *)unhex(tok[1], 0); setattr(&d->attrs, k, 1, 0, v); free(k); free(v); }
        else if (!strcmp(t, "orig") && nt >= 2) { d->origname = (char *)unhex(tok[0], 0); d->orig = (char *)unhex(tok[1], &d->origlen); }
        else if ((!strcmp(t, "form") && nt >= 4) || (!strcmp(t, "aatt") && nt >= 3)) {
            int o = t[0] == 'f'; int f = o ? atoi(tok[0]) : 0;
            if (o && (f < 0 || f > 4)) { free(cp); return E_BAD_FORMAT; }
            char *k = (char *)unhex(tok[o], 0); int ty = atoi(tok[o + 1]); char *v = ty == 1 ? (char *)unhex(tok[o + 2], 0) : NULL;
            if (o) setattr(&d->forms[f], k, ty, atoi(tok[o + 2]), v);
            else if (an) setattr(&an->at, k, ty, atoi(tok[o + 2]), v);
            free(k); free(v);
        }
        else if (!strcmp(t, "page") && nt >= 5) {
            p = PUSH(d->pages, d->npage); an = NULL;
            p->w = atoi(tok[0]); p->h = atoi(tok[1]); p->rot = atoi(tok[2]);
            p->imgtype = (char *)unhex(tok[3], 0); p->img = (char *)unhex(tok[4], &p->imglen);
        }
        else if (!strcmp(t, "text") && p && nt >= 1) p->text = (char *)unhex(tok[0], 0);
        else if (!strcmp(t, "pfrm") && p && nt >= 1) p->pform = (char *)unhex(tok[0], 0);
        else if (!strcmp(t, "anno") && p && nt >= 4) {
            an = PUSH(p->anno, p->nanno); an->id = atoi(tok[0]); an->type = atoi(tok[1]); an->x = atoi(tok[2]); an->y = atoi(tok[3]);
            if (an->id >= d->nextid) d->nextid = an->id + 1;
        }
        else if (!strcmp(t, "doc") && d->binder && nt >= 2) {
            Doc *sub = PUSH(d->docs, d->ndoc); d->names = realloc(d->names, d->ndoc * sizeof *d->names);
            d->names[d->ndoc - 1] = (char *)unhex(tok[0], 0);
            char *s = (char *)unhex(tok[1], 0); int r = parse(sub, s); free(s);
            if (r) { free(cp); return r; }
        }
        else { free(cp); return E_BAD_FORMAT; }
        free(cp);
    }
    return 0;
}
static int load(const char *path, Doc *d)
{
    if (!exists(path)) return E_FILE_NOT_FOUND;
    char *t = readfile(path, NULL); if (!t) return E_INVALID_ACCESS;
    int r = parse(d, t); free(t);
    if (r) freedoc(d);
    return r;
}
static int store(Doc *d, const char *path)
{
    Buf b = { 0 }; serialize(d, &b, 1); int r = writefile(path, b.p, b.n); free(b.p); return r;
}
static void freeattrs(Attrs *a) { for (int i = 0; i < a->n; i++) { free(a->a[i].name); free(a->a[i].sval); } free(a->a); }
static void freedoc(Doc *d)
{
    freeattrs(&d->attrs); for (int f = 0; f < 5; f++) freeattrs(&d->forms[f]);
    free(d->origname); free(d->orig);
    for (int i = 0; i < d->npage; i++) {
        Page *p = &d->pages[i]; free(p->imgtype); free(p->img); free(p->text); free(p->pform);
        for (int j = 0; j < p->nanno; j++) freeattrs(&p->anno[j].at);
        free(p->anno);
    }
    free(d->pages);
    for (int i = 0; i < d->nsig; i++) free(d->sigs[i]);
    free(d->sigs);
    for (int i = 0; i < d->ndoc; i++) { freedoc(&d->docs[i]); free(d->names[i]); }
    free(d->docs); free(d->names); memset(d, 0, sizeof *d);
}
static int pages(Doc *d) { if (!d->binder) return d->npage; int n = 0; for (int i = 0; i < d->ndoc; i++) n += d->docs[i].npage; return n; }
static Page *page_at(Doc *d, int n) /* page n (from 1) of a document, across the whole of a binder */
{
    if (n < 1) return NULL;
    if (!d->binder) return n <= d->npage ? &d->pages[n - 1] : NULL;
    for (int i = 0; i < d->ndoc; i++) { if (n <= d->docs[i].npage) return &d->docs[i].pages[n - 1]; n -= d->docs[i].npage; }
    return NULL;
}

/* ---------- handles ---------- */
typedef struct { Doc d; char *path; int update; } Handle;
typedef struct { char *in, *out; int withorg, pages; Doc d; } Creation;
#define H(h) Handle *hd = (Handle *)(h); if (!hd) return E_INVALIDARG
#define PAGE(n) Page *pg = page_at(&hd->d, n); if (!pg) return E_INVALIDARG

typedef struct { int nOption, nAuthMode; } OPEN_MODE;
static int open_handle(const W *path, void **h, OPEN_MODE *mode)
{
    if (!h) return E_INVALIDARG;
    char *p = pathw(path); Handle *hd = calloc(1, sizeof *hd);
    int r = load(p, &hd->d);
    if (r) { free(p); free(hd); return r; }
    hd->path = p; hd->update = mode && mode->nOption == 1; *h = hd; return 0;
}
int XDW_OpenDocumentHandleW(const W *path, void **h, OPEN_MODE *mode) { return open_handle(path, h, mode); }
int XDW_OpenDocumentHandleExW(const W *path, void **h, OPEN_MODE *mode) { return open_handle(path, h, mode); }
int XDW_CloseDocumentHandle(void *h, void *r) { H(h); freedoc(&hd->d); free(hd->path); free(hd); return 0; }
int XDW_SaveDocument(void *h, void *r) { H(h); if (!hd->update) return E_INVALID_ACCESS; return store(&hd->d, hd->path); }
int XDW_Finalize(void *r) { return 0; }
void *GlobalFree(void *p) { free(p); return NULL; }

typedef struct { int nPages, nVersion, nOriginalData, nDocType, nPermission, nShowAnnotations, nDocuments, nBinderColor, nBinderSize; } DOCUMENT_INFO;
static void docinfo(Doc *d, DOCUMENT_INFO *i)
{
    i->nPages = pages(d); i->nVersion = 7; i->nOriginalData = d->orig ? 1 : 0; i->nDocType = d->binder;
    i->nPermission = 30; i->nShowAnnotations = 1; i->nDocuments = d->binder ? d->ndoc : 1;
    i->nBinderColor = d->color; i->nBinderSize = d->size;
}
int XDW_GetDocumentInformation(void *h, DOCUMENT_INFO *i, void *r) { H(h); if (!i) return E_INVALIDARG; docinfo(&hd->d, i); return 0; }

/* ---------- settings ---------- */
static char *setting(const char *key, int nth) /* value of the nth (from 1) line "key ..." */
{
    Dl_info di; char ini[4096];
    if (getenv("XDWAPI_INI")) snprintf(ini, sizeof ini, "%s", getenv("XDWAPI_INI"));
    else { dladdr((void *)setting, &di); snprintf(ini, sizeof ini, "%s", di.dli_fname); char *s = strrchr(ini, '/'); strcpy(s ? s + 1 : ini, "xdwapi.ini"); }
    char *t = readfile(ini, NULL), *save, *res = NULL; if (!t) return NULL;
    for (char *l = strtok_r(t, "\n", &save); l && !res; l = strtok_r(NULL, "\n", &save)) {
        size_t k = strlen(key);
        if (strncmp(l, key, k) || l[k] != ' ' || --nth) continue;
        char *v = l + k + 1;
        if (!strncmp(v, "./", 2)) { char *s = strrchr(ini, '/'); if (s) s[1] = 0; else strcpy(ini, "./"); asprintf(&res, "%s%s", ini, v + 2); }
        else res = strdup(v);
    }
    free(t); return res;
}
int XDW_GetInformationW(int index, W *buf, int size, void *r)
{
    char key[32]; sprintf(key, "info %d", index);
    char *v = setting(key, 1); if (!v) return E_INFO_NOT_FOUND;
    int n = give16(buf, size, v); free(v); return n;
}
int XDW_GetLinkRootFolderNumberW(void *r) { int n = 0; char *v; while ((v = setting("linkroot", n + 1))) { free(v); n++; } return n; }
typedef struct { W szPath[256], szLinkRootFolderName[256]; } LINKROOTFOLDER_INFO;
int XDW_GetLinkRootFolderInformationW(int order, LINKROOTFOLDER_INFO *info, void *r)
{
    char *v = order >= 1 ? setting("linkroot", order) : NULL; if (!v) return E_INVALIDARG;
    if (info) { char *s = strchr(v, ' '); if (s) *s++ = 0; u16(info->szPath, 256, v); u16(info->szLinkRootFolderName, 256, s ? s : ""); }
    free(v); return 0;
}

/* ---------- making pages from files ---------- */
static void setimg(Page *p, const char *type, const char *file, double dpi) /* page from an image file, size where it says, else at dpi, else A4 */
{
    double w = 0, h = 0, x = 0, y = 0; char u[64] = "", m[64] = "";
    char *o = run("identify -format '%%w %%h %%x %%y %%U %%m' %s[0] 2>/dev/null", q(file));
    if (o) sscanf(o, "%lf %lf %lf %lf %63s %63s", &w, &h, &x, &y, u, m);
    double per = !strcmp(u, "PixelsPerInch") ? 2540 : !strcmp(u, "PixelsPerCentimeter") ? 1000 : 0;
    if (!per && dpi > 0) { per = 2540; x = y = dpi; }
    p->w = per && x > 0 ? (int)(w / x * per + .5) : A4W; p->h = per && y > 0 ? (int)(h / y * per + .5) : A4H;
    for (char *c = m; *c; c++) *c = *c >= 'A' && *c <= 'Z' ? *c + 32 : *c;
    p->imgtype = strdup(type ? type : m); p->img = readfile(file, &p->imglen); free(o);
}
static int isimage(const char *file) { char *o = run("identify %s[0] >/dev/null 2>&1 && echo ok", q(file)); int r = o != NULL; free(o); return r; }
static int ispdf(const char *file) { size_t n; char *t = readfile(file, &n); int r = t && n > 4 && !memcmp(t, "%PDF", 4); free(t); return r; }
static int pdfpages(Doc *d, const char *file) /* one page per PDF page, through pdftoppm at 150 dpi */
{
    char *base = tmpname(""); char *o = run("pdftoppm -r 150 -png %s %s", q(file), q(base));
    if (!o) { free(base); return E_BAD_FORMAT; }
    free(o);
    for (int i = 1; i < 10000; i++) {
        char f[512] = ""; for (int digits = 1; digits <= 6 && !exists(f); digits++) snprintf(f, sizeof f, "%s-%0*d.png", base, digits, i);
        if (!exists(f)) break;
        setimg(PUSH(d->pages, d->npage), "png", f, 150); unlink(f);
    }
    free(base);
    return d->npage ? 0 : E_BAD_FORMAT;
}
static int fromimage(Doc *d, const char *file)
{
    if (!isimage(file)) return E_BAD_FORMAT;
    setimg(PUSH(d->pages, d->npage), NULL, file, 0); return 0;
}

int XDW_CreateXdwFromImageFileW(const W *in, const W *out, void *opt)
{
    char *i = pathw(in), *o = pathw(out); Doc d = { 0 }; d.custom = -1; int r;
    if (!exists(i)) r = E_FILE_NOT_FOUND;
    else if (exists(o)) r = E_FILE_EXISTS;
    else if (!(r = fromimage(&d, i))) r = store(&d, o);
    freedoc(&d); free(i); free(o); return r;
}
int XDW_CreateXdwFromImageFileAndInsertDocumentW(void *h, int page, const W *in, void *opt, void *r)
{
    H(h); if (hd->d.binder || page < 0 || page > hd->d.npage) return E_INVALIDARG;
    char *i = pathw(in); Doc t = { 0 }; int ret = exists(i) ? fromimage(&t, i) : E_FILE_NOT_FOUND; free(i);
    if (ret) { freedoc(&t); return ret; }
    Doc *d = &hd->d; PUSH(d->pages, d->npage);
    memmove(&d->pages[page + 1], &d->pages[page], (d->npage - 1 - page) * sizeof(Page));
    d->pages[page] = t.pages[0]; free(t.pages); return 0;
}
int XDW_CreateXdwFromImagePdfFile(const char *in, const char *out, void *r)
{
    char *i = path8(in), *o = path8(out); Doc d = { 0 }; d.custom = -1; int ret;
    if (!exists(i)) ret = E_FILE_NOT_FOUND;
    else if (exists(o)) ret = E_FILE_EXISTS;
    else if (!ispdf(i)) ret = E_BAD_FORMAT;
    else if (!(ret = pdfpages(&d, i))) ret = store(&d, o);
    freedoc(&d); free(i); free(o); return ret;
}

/* ---------- documents from application files ---------- */
typedef struct { int bNoUseSpecifiedApp; } BEGIN_CREATE_OPTION;
typedef struct { int phase, nTotalPage, nPage; } CREATE_STATUS;
static void endcreation(Creation *c) { freedoc(&c->d); free(c->in); free(c->out); free(c); }
int XDW_BeginCreationFromAppFileW(const W *in, const W *out, int withorg, void **h, BEGIN_CREATE_OPTION *opt)
{
    if (!h) return E_INVALIDARG;
    Creation *c = calloc(1, sizeof *c); c->in = pathw(in); c->out = pathw(out); c->withorg = withorg; c->d.custom = -1;
    int r = !exists(c->in) ? E_FILE_NOT_FOUND : exists(c->out) ? E_FILE_EXISTS : 0;
    const char *dot = strrchr(c->in, '.');
    if (!r && ispdf(c->in)) r = pdfpages(&c->d, c->in);
    else if (!r && dot && !strcasecmp(dot, ".txt")) { Page *p = PUSH(c->d.pages, c->d.npage); p->w = A4W; p->h = A4H; p->imgtype = strdup(""); p->img = strdup(""); p->text = readfile(c->in, NULL); }
    else if (!r) r = fromimage(&c->d, c->in);
    if (r) { endcreation(c); return r; }
    c->pages = c->d.npage; *h = c; return 0;
}
int XDW_GetStatusCreationFromAppFile(void *h, CREATE_STATUS *s)
{
    Creation *c = h; if (!c) return E_INVALIDARG;
    if (s) { s->phase = 8; s->nTotalPage = c->pages; s->nPage = c->pages; }
    return 0;
}
int XDW_CancelCreationFromAppFile(void *h, void *r) { if (!h) return E_INVALIDARG; endcreation(h); return 0; }
int XDW_EndCreationFromAppFile(void *h, void *r)
{
    Creation *c = h; if (!c) return E_INVALIDARG;
    if (c->withorg) { const char *b = strrchr(c->in, '/'); c->d.origname = strdup(b ? b + 1 : c->in); c->d.orig = readfile(c->in, &c->d.origlen); }
    int ret = store(&c->d, c->out); endcreation(c); return ret;
}

/* ---------- whole-document transforms ---------- */
static const char SFX[] = "#!/bin/sh\n# self-extracting document: sh this-file output.xdw\ntail -n +4 \"$0\" > \"${1:-extracted.xdw}\"; exit 0\n";
static int transform(const W *in, const W *out, int mode) /* 0 optimize, 1 make SFX, 2 extract SFX */
{
    char *i = pathw(in), *o = pathw(out); size_t n = 0; char *t = NULL; int r = 0; Doc d;
    if (!exists(i)) r = E_FILE_NOT_FOUND;
    else if (exists(o)) r = E_FILE_EXISTS;
    else if (!(t = readfile(i, &n))) r = E_INVALID_ACCESS;
    else if (mode == 2) r = n > strlen(SFX) && !memcmp(t, SFX, strlen(SFX)) ? writefile(o, t + strlen(SFX), n - strlen(SFX)) : E_BAD_FORMAT;
    else if (!(r = load(i, &d))) {
        if (mode == 0) r = store(&d, o);
        else { Buf b = { 0 }; bput(&b, SFX, strlen(SFX)); serialize(&d, &b, 1); r = writefile(o, b.p, b.n); free(b.p); if (!r) chmod(o, 0755); }
        freedoc(&d);
    }
    free(t); free(i); free(o); return r;
}
int XDW_OptimizeDocumentW(const W *in, const W *out, void *r) { return transform(in, out, 0); }
int XDW_CreateSfxDocumentW(const W *in, const W *out, void *r) { return transform(in, out, 1); }
int XDW_ExtractFromSfxDocumentW(const W *in, const W *out, void *r) { return transform(in, out, 2); }
int XDW_SucceedAttributeW(void *h, const W *file, int document, int succession, void *r)
{
    H(h); char *p = pathw(file); Doc s; int ret = load(p, &s); free(p); if (ret) return ret;
    for (int i = 0; i < s.attrs.n; i++) setattr(&hd->d.attrs, s.attrs.a[i].name, 1, 0, s.attrs.a[i].sval);
    freedoc(&s); return 0;
}

/* ---------- page images ---------- */
/* Renders a page at dpi, rotation and colour applied (0 mono, 2 grey, else colour), into out in format fmt ("" for out's extension). */
static int render(Page *p, int dpi, int color, const char *extra, const char *fmt, const char *out)
{
    int w = (int)(p->w / 2540.0 * dpi + .5), h = (int)(p->h / 2540.0 * dpi + .5); char src[600]; char *tmp = NULL;
    if (w < 1) w = 1;
    if (h < 1) h = 1;
    if (p->imglen) { tmp = tmpname(""); writefile(tmp, p->img, p->imglen); snprintf(src, sizeof src, "%s[0] -resize %dx%d!", q(tmp), w, h); }
    else snprintf(src, sizeof src, "-size %dx%d xc:white", w, h);
    const char *col = color == 0 ? "-monochrome" : color == 2 ? "-colorspace Gray" : "-colorspace sRGB -type TrueColor";
    char target[4200]; snprintf(target, sizeof target, "%s%s", fmt, out);
    char *o = run("convert %s -rotate %d %s %s -density %d -units PixelsPerInch %s 2>&1", src, p->rot, col, extra, dpi, q(target));
    if (tmp) { unlink(tmp); free(tmp); }
    free(o); return o && exists(out) ? 0 : E_UNEXPECTED;
}
static int writepdf(Page *p, int dpi, int color, const char *out) /* a one-page PDF around a JPEG of the page */
{
    char *jpg = tmpname(".jpg"); int r = render(p, dpi, color == 0 ? 2 : color, "", "", jpg);
    size_t n = 0; char *data = r ? NULL : readfile(jpg, &n); unlink(jpg); free(jpg);
    if (!data) return E_UNEXPECTED;
    int w = 0, h = 0, gray = color == 0 || color == 2;
    for (size_t i = 2; i + 9 < n; ) { /* the JPEG's frame header gives its size */
        unsigned char *s = (unsigned char *)data + i;
        if (s[0] == 0xFF && s[1] >= 0xC0 && s[1] <= 0xC2) { h = s[5] << 8 | s[6]; w = s[7] << 8 | s[8]; break; }
        i += 2 + (s[2] << 8 | s[3]);
    }
    int rot = p->rot % 180; double pw = (rot ? p->h : p->w) / 2540.0 * 72, ph = (rot ? p->w : p->h) / 2540.0 * 72;
    Buf b = { 0 }; long off[6]; char content[128];
    int cl = snprintf(content, sizeof content, "q %.2f 0 0 %.2f 0 0 cm /Im0 Do Q\n", pw, ph);
    bput(&b, "%PDF-1.4\n", 9);
    off[1] = b.n; bprintf(&b, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
    off[2] = b.n; bprintf(&b, "2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
    off[3] = b.n; bprintf(&b, "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 %.2f %.2f] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>\nendobj\n", pw, ph);
    off[4] = b.n; bprintf(&b, "4 0 obj\n<< /Type /XObject /Subtype /Image /Width %d /Height %d /ColorSpace /%s /BitsPerComponent 8 /Filter /DCTDecode /Length %zu >>\nstream\n", w, h, gray ? "DeviceGray" : "DeviceRGB", n);
    bput(&b, data, n); bprintf(&b, "\nendstream\nendobj\n");
    off[5] = b.n; bprintf(&b, "5 0 obj\n<< /Length %d >>\nstream\n%sendstream\nendobj\n", cl, content);
    long x = b.n; bprintf(&b, "xref\n0 6\n0000000000 65535 f \n");
    for (int i = 1; i < 6; i++) bprintf(&b, "%010ld 00000 n \n", off[i]);
    bprintf(&b, "trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", x);
    r = writefile(out, b.p, b.n); free(b.p); free(data); return r;
}
typedef struct { int nDpi, nColor, nImageType; void *pDetailOption; } IMAGE_OPTION_EX;
typedef struct { int nCompress, nEndOfMultiPages; } IMAGE_OPTION_TIFF;
int XDW_ConvertPageToImageFileW(void *h, int page, const W *out, IMAGE_OPTION_EX *opt)
{
    H(h); PAGE(page);
    int dpi = opt && opt->nDpi > 0 ? opt->nDpi : 100, color = opt ? opt->nColor : 1, type = opt ? opt->nImageType : 0, r;
    char *o = pathw(out), extra[64] = "";
    if (type == 3) r = writepdf(pg, dpi, color, o);
    else {
        if (type == 1 && opt->pDetailOption) { int c = ((IMAGE_OPTION_TIFF *)opt->pDetailOption)->nCompress; snprintf(extra, sizeof extra, "-compress %s", c == 0 ? "None" : c == 1 || c == 2 ? "Group4" : c == 3 ? "JPEG" : "LZW"); }
        if (type == 2 && opt->pDetailOption) { int c = *(int *)opt->pDetailOption; snprintf(extra, sizeof extra, "-quality %d", c == 0 ? 85 : c == 1 ? 95 : 50); }
        r = render(pg, dpi, color, extra, type == 1 ? "TIFF:" : type == 2 ? "JPEG:" : "BMP3:", o);
    }
    free(o); return r;
}
static int dib(Page *pg, int dpi, int color, void **img) /* a DIB (BITMAPINFOHEADER and bits) in memory from malloc */
{
    char *f = tmpname(".bmp"), *t; size_t n; int r = render(pg, dpi, color, "", "BMP3:", f);
    t = r ? NULL : readfile(f, &n); unlink(f); free(f);
    if (!t || n < 54) { free(t); return E_UNEXPECTED; }
    uint32_t *sizeimage = (uint32_t *)(t + 14 + 20), off = *(uint32_t *)(t + 10);
    if (!*sizeimage) *sizeimage = n - off;
    *img = malloc(n - 14); memcpy(*img, t + 14, n - 14); free(t); return 0;
}
typedef struct { int nDpi, nColor; } IMAGE_OPTION;
int XDW_ConvertPageToImageHandle(void *h, int page, void **img, IMAGE_OPTION *opt)
{
    H(h); PAGE(page); if (!img) return E_INVALIDARG;
    return dib(pg, opt && opt->nDpi > 0 ? opt->nDpi : 100, opt ? opt->nColor : 1, img);
}
int XDW_GetThumbnailImageHandle(void *h, int page, void **img, void *r) { H(h); PAGE(page); if (!img) return E_INVALIDARG; return dib(pg, 10, 1, img); }
int XDW_GetPageImageW(void *h, int page, const W *out, void *r)
{
    H(h); PAGE(page); if (!pg->imglen) return E_INVALID_OPERATION;
    char *o = pathw(out); int ret = render(pg, 200, 1, "", "", o); free(o); return ret;
}
int XDW_GetCompressedPageImageW(void *h, int page, const W *out, void *r)
{
    H(h); PAGE(page); if (!pg->imglen) return E_INVALID_OPERATION;
    char *o = pathw(out); int ret = writefile(o, pg->img, pg->imglen); free(o); return ret;
}
typedef struct { int nDpi, nNoiseReduction, nPriority; } OCRIMAGE_OPTION;
int XDW_GetOcrImageW(void *h, int page, const W *out, OCRIMAGE_OPTION *opt, void *r)
{
    H(h); PAGE(page);
    char *o = pathw(out); int ret = render(pg, opt && opt->nDpi > 0 ? opt->nDpi : 300, 2, opt && opt->nNoiseReduction ? "-despeckle" : "", "", o);
    free(o); return ret;
}

/* ---------- auto-rotation and OCR (tesseract) ---------- */
static char *tesseract(Page *pg, const char *args, int *ret) /* tesseract's output on the page at 300 dpi grey */
{
    char *f = tmpname(".png"); *ret = render(pg, 300, 2, "", "", f);
    char *o = *ret ? NULL : run("tesseract %s - %s 2>/dev/null", q(f), args); unlink(f); free(f);
    return o;
}
int XDW_RotatePageAuto(void *h, int page, void *r)
{
    H(h); PAGE(page);
    int deg = -1, ret; char *o = tesseract(pg, "--psm 0", &ret);
    char *k = o ? strstr(o, "Rotate: ") : NULL;
    if (k) deg = atoi(k + 8);
    free(o);
    if (ret) return ret;
    if (deg > 0) pg->rot = (pg->rot + deg) % 360;
    return 0;
}
int XDW_ApplyOcr(void *h, int page, int engine, void *opt, void *r)
{
    H(h); PAGE(page);
    int ret; char *o = tesseract(pg, "-l eng", &ret);
    if (!o) return ret ? ret : E_UNEXPECTED;
    size_t n = strlen(o); while (n && (o[n - 1] == '\n' || o[n - 1] == '\f' || o[n - 1] == ' ')) o[--n] = 0;
    free(pg->text); pg->text = o; return 0;
}

/* ---------- text ---------- */
static char *fulltext(Doc *d)
{
    Buf b = { 0 }; bput(&b, "", 0);
    for (int i = 1; i <= pages(d); i++) { Page *p = page_at(d, i); if (p->text) bput(&b, p->text, strlen(p->text)); bput(&b, "\n", 1); }
    return b.p;
}
static int savetext(const char *path, const char *t, int wide)
{
    if (!wide) return writefile(path, t, strlen(t));
    int n = u16(NULL, 0, t) + 1; W *w = malloc((n + 1) * sizeof(W)); w[0] = 0xFEFF; u16(w + 1, n, t);
    int r = writefile(path, w, n * sizeof(W)); free(w); return r;
}
int XDW_GetPageText(void *h, int page, const char *out, void *r) { H(h); PAGE(page); char *o = path8(out); int ret = savetext(o, pg->text ? pg->text : "", 0); free(o); return ret; }
int XDW_GetFullText(void *h, const char *out, void *r) { H(h); char *o = path8(out), *t = fulltext(&hd->d); int ret = savetext(o, t, 0); free(t); free(o); return ret; }
int XDW_GetFullTextW(void *h, const W *out, void *r) { H(h); char *o = pathw(out), *t = fulltext(&hd->d); int ret = savetext(o, t, 1); free(t); free(o); return ret; }
int XDW_GetPageTextToMemory(void *h, int page, char *buf, int size, void *r) { H(h); PAGE(page); return give8(buf, size, pg->text ? pg->text : ""); }
int XDW_GetPageTextToMemoryW(void *h, int page, W *buf, int size, void *r) { H(h); PAGE(page); return give16(buf, size, pg->text ? pg->text : ""); }

/* ---------- binders ---------- */
#define BINDER(pos, last) H(h); Doc *d = &hd->d; if (!d->binder || pos < 1 || pos > d->ndoc + last) return E_INVALIDARG
int XDW_GetDocumentInformationInBinder(void *h, int pos, DOCUMENT_INFO *i, void *r) { BINDER(pos, 0); if (i) docinfo(&d->docs[pos - 1], i); return 0; }
int XDW_GetDocumentFromBinderW(void *h, int pos, const W *out, void *r)
{
    BINDER(pos, 0); char *o = pathw(out); int ret = exists(o) ? E_FILE_EXISTS : store(&d->docs[pos - 1], o); free(o); return ret;
}
typedef struct { int nSize, nBinderColor, nBinderSize, nBinderCustomColor; } BINDER_INITIAL_DATA;
int XDW_CreateBinderW(const W *out, BINDER_INITIAL_DATA *init, void *r)
{
    char *o = pathw(out); Doc d = { 0 }; d.binder = 1; d.color = 2; d.custom = -1;
    if (init) { d.color = init->nBinderColor; d.size = init->nBinderSize; if (init->nSize >= 16) d.custom = init->nBinderCustomColor; }
    int ret = exists(o) ? E_FILE_EXISTS : store(&d, o); free(o); return ret;
}
static int insert(void *h, int pos, char *p)
{
    Doc s; int ret = load(p, &s); const char *b = strrchr(p, '/'); char *name = strdup(b ? b + 1 : p), *dot = strrchr(name, '.');
    if (dot) *dot = 0;
    free(p);
    Handle *hd = h; Doc *d = &hd->d;
    if (!ret && s.binder) { freedoc(&s); ret = E_INVALIDARG; }
    if (ret) { free(name); return ret; }
    PUSH(d->docs, d->ndoc); d->names = realloc(d->names, d->ndoc * sizeof *d->names);
    memmove(&d->docs[pos], &d->docs[pos - 1], (d->ndoc - pos) * sizeof(Doc));
    memmove(&d->names[pos], &d->names[pos - 1], (d->ndoc - pos) * sizeof(char *));
    d->docs[pos - 1] = s; d->names[pos - 1] = name; return 0;
}
int XDW_InsertDocumentToBinder(void *h, int pos, const char *in, void *r) { BINDER(pos, 1); return insert(h, pos, path8(in)); }
int XDW_InsertDocumentToBinderW(void *h, int pos, const W *in, void *r) { BINDER(pos, 1); return insert(h, pos, pathw(in)); }
int XDW_DeleteDocumentInBinder(void *h, int pos, void *r)
{
    BINDER(pos, 0); freedoc(&d->docs[pos - 1]); free(d->names[pos - 1]); d->ndoc--;
    memmove(&d->docs[pos - 1], &d->docs[pos], (d->ndoc - pos + 1) * sizeof(Doc));
    memmove(&d->names[pos - 1], &d->names[pos], (d->ndoc - pos + 1) * sizeof(char *));
    return 0;
}
int XDW_GetDocumentNameInBinder(void *h, int pos, char *buf, int size, void *r) { BINDER(pos, 0); return give8(buf, size, d->names[pos - 1]); }
int XDW_GetDocumentNameInBinderW(void *h, int pos, W *buf, int size, int *type, unsigned cp, void *r)
{
    BINDER(pos, 0); if (type) *type = 2; return give16(buf, size, d->names[pos - 1]);
}
int XDW_SetDocumentNameInBinder(void *h, int pos, const char *name, void *r) { BINDER(pos, 0); free(d->names[pos - 1]); d->names[pos - 1] = strdup(name ? name : ""); return 0; }
int XDW_SetDocumentNameInBinderW(void *h, int pos, const W *name, int type, unsigned cp, void *r) { BINDER(pos, 0); free(d->names[pos - 1]); d->names[pos - 1] = u8(name); return 0; }

/* ---------- annotations and page forms ---------- */
int XDW_AddAnnotation(void *h, int type, int page, int x, int y, void *init, void **ah, void *r)
{
    H(h); PAGE(page); if (!ah) return E_INVALIDARG;
    Anno *a = PUSH(pg->anno, pg->nanno); a->id = hd->d.nextid++; a->type = type; a->x = x; a->y = y;
    *ah = (void *)(intptr_t)a->id; return 0;
}
static int setvalue(Attrs *as, const W *name, int type, void *value)
{
    if (!name || !value || (type != 0 && type != 1)) return E_INVALIDARG;
    char *n = u8(name), *s = type == 1 ? u8(value) : NULL;
    setattr(as, n, type, type == 0 ? *(int *)value : 0, s); free(n); free(s); return 0;
}
int XDW_SetAnnotationAttributeW(void *h, void *ah, const W *name, int type, void *value, void *r)
{
    H(h);
    for (int i = 1; i <= pages(&hd->d); i++) { Page *p = page_at(&hd->d, i); for (int j = 0; j < p->nanno; j++) if (p->anno[j].id == (intptr_t)ah) return setvalue(&p->anno[j].at, name, type, value); }
    return E_INVALIDARG;
}
int XDW_SetPageFormAttributeW(void *h, int form, const W *name, int type, void *value, void *r)
{
    H(h); if (form < 0 || form > 4) return E_INVALIDARG;
    return setvalue(&hd->d.forms[form], name, type, value);
}
int XDW_UpdatePageForm(void *h, int other, void *r) /* each page gets the forms' text, # as its page number */
{
    H(h);
    for (int i = 1; i <= pages(&hd->d); i++) {
        Page *p = page_at(&hd->d, i); Buf b = { 0 }; bput(&b, "", 0);
        for (int f = 0; f < 5; f++) {
            const char *t = getattrs(&hd->d.forms[f], "%Text"); if (!t) continue;
            if (b.n) bput(&b, "\n", 1);
            for (; *t; t++) if (*t == '#') bprintf(&b, "%d", i); else bput(&b, t, 1);
        }
        free(p->pform); p->pform = b.n ? b.p : NULL; if (!b.n) free(b.p);
    }
    return 0;
}

/* ---------- signatures ---------- */
typedef struct { int nSignatureType, nErrorStatus; } MODULE_STATUS;
typedef struct { int nSignatureType, nPage, nHorPos, nVerPos, nWidth, nHeight; int64_t nSignedTime; } SIGNATURE_INFO;
typedef struct { W name[256], owner[256]; int64_t nValidDate; W remarks[256]; int nDoc, nStamp; } STAMP_INFO;
typedef struct { W module[256], subjectDN[256], subject[256], issuerDN[256], issuer[256], notBefore[64], notAfter[64], serial[128];
                 void *cert; int certSize; W remarks[256], signingTime[64]; int nDoc, nType, nCert; } PKI_INFO;
typedef struct { int type, page, x, y, w, h; long long signed_at; char digest[17], *f[3], *der; size_t derlen; long long valid; } Sig;
static const char *field(const char *line, int n) /* what follows the nth space */
{
    for (int i = 0; i < n && line; i++) { line = strchr(line, ' '); if (line) line++; }
    return line;
}
static int getsig(Doc *d, int n, Sig *s)
{
    memset(s, 0, sizeof *s);
    if (d->binder || n < 1 || n > d->nsig) return E_INVALIDARG;
    char h[3][8192] = { "", "", "" };
    int k = sscanf(d->sigs[n - 1], "sign %d %d %d %d %d %d %lld %16s", &s->type, &s->page, &s->x, &s->y, &s->w, &s->h, &s->signed_at, s->digest);
    const char *rest = field(d->sigs[n - 1], 9);
    if (k < 8 || !rest) return E_BAD_FORMAT;
    if (s->type == 100) sscanf(rest, "%lld %8191s %8191s %8191s", &s->valid, h[0], h[1], h[2]);
    else { sscanf(rest, "%8191s %8191s", h[0], h[1]); s->der = (char *)unhex(field(rest, 2), &s->derlen); }
    for (int i = 0; i < 3; i++) s->f[i] = (char *)unhex(h[i], NULL);
    return 0;
}
static int modified(Doc *d, Sig *s) /* the document now against what the signature recorded */
{
    Buf b = { 0 }; serialize(d, &b, 0); uint64_t x = 0xcbf29ce484222325ULL;
    for (size_t i = 0; i < b.n; i++) { x ^= (unsigned char)b.p[i]; x *= 0x100000001b3ULL; }
    free(b.p); char t[17]; snprintf(t, sizeof t, "%016llx", (unsigned long long)x); return strcmp(t, s->digest) != 0;
}
typedef struct { char subject[256], subjectDN[256], issuer[256], issuerDN[256], notBefore[64], notAfter[64], serial[128]; time_t from, to; } Cert;
static time_t certtime(const char *s) { struct tm t = { 0 }; return strptime(s, "%b %d %H:%M:%S %Y", &t) ? timegm(&t) : 0; }
static int readcert(const char *der, size_t n, Cert *c) /* the certificate's fields, through openssl */
{
    memset(c, 0, sizeof *c); char *f = tmpname(".cer"); writefile(f, der, n);
    char *o = run("openssl x509 -inform DER -in %s -noout -subject -issuer -serial -startdate -enddate -nameopt RFC2253 2>/dev/null", q(f));
    unlink(f); free(f); if (!o) return E_BAD_FORMAT;
    char *save;
    for (char *l = strtok_r(o, "\n", &save); l; l = strtok_r(NULL, "\n", &save)) {
        char *v = strchr(l, '='); if (!v) continue;
        *v++ = 0;
        if (!strcmp(l, "subject")) snprintf(c->subjectDN, 256, "%s", v);
        else if (!strcmp(l, "issuer")) snprintf(c->issuerDN, 256, "%s", v);
        else if (!strcmp(l, "serial")) snprintf(c->serial, 128, "%s", v);
        else if (!strcmp(l, "notBefore")) { snprintf(c->notBefore, 64, "%s", v); c->from = certtime(v); }
        else if (!strcmp(l, "notAfter")) { snprintf(c->notAfter, 64, "%s", v); c->to = certtime(v); }
    }
    free(o);
    const char *dn[2] = { c->subjectDN, c->issuerDN }; char *cn[2] = { c->subject, c->issuer };
    for (int i = 0; i < 2; i++) { const char *p = strstr(dn[i], "CN="); snprintf(cn[i], 256, "%s", p ? p + 3 : dn[i]); char *e = strchr(cn[i], ','); if (e) *e = 0; }
    return 0;
}
static void freesig(Sig *s) { for (int i = 0; i < 3; i++) free(s->f[i]); free(s->der); }
/* Verifies signature n: the module status, and for the caller the document and certificate results. */
static int verify(Doc *d, int n, Sig *s, Cert *c, MODULE_STATUS *ms, int *doc, int *cert)
{
    int r = getsig(d, n, s); if (r) return r;
    int mod = modified(d, s); time_t now = time(NULL);
    if (ms) ms->nSignatureType = s->type;
    if (s->type == 100) {
        int expired = s->valid < now;
        *doc = mod ? 2 : 1; *cert = expired ? 2 : 1;
        if (ms) ms->nErrorStatus = expired ? 3 : 0;
        return expired ? E_SIGNATURE_MODULE : 0;
    }
    r = readcert(s->der, s->derlen, c);
    if (r) { if (ms) ms->nErrorStatus = 21; return E_SIGNATURE_MODULE; }
    int out = now < c->from || now > c->to, outsigned = s->signed_at < c->from || s->signed_at > c->to;
    *cert = out ? 4 : outsigned ? 5 : 1; *doc = out || outsigned ? 3 : mod ? 2 : 1;
    if (ms) ms->nErrorStatus = out ? 15 : 1;
    return out ? E_SIGNATURE_MODULE : 0;
}
int XDW_GetDocumentSignatureNumber(void *h, void *r) { H(h); return hd->d.binder ? 0 : hd->d.nsig; }
int XDW_UpdateSignatureStatus(void *h, int n, MODULE_STATUS *ms, void *r)
{
    H(h); Sig s; Cert c; int doc, cert; int ret = verify(&hd->d, n, &s, &c, ms, &doc, &cert);
    freesig(&s); return ret;
}
int XDW_GetSignatureInformation(void *h, int n, SIGNATURE_INFO *info, void *module, MODULE_STATUS *ms, void *r)
{
    H(h); Sig s; Cert c; int doc = 0, cert = 0; MODULE_STATUS m = { 0 };
    int ret = verify(&hd->d, n, &s, &c, &m, &doc, &cert);
    if (ret == E_INVALIDARG || ret == E_BAD_FORMAT) { freesig(&s); return ret; }
    if (ms) *ms = m;
    if (info) { info->nSignatureType = s.type; info->nPage = s.page; info->nHorPos = s.x; info->nVerPos = s.y; info->nWidth = s.w; info->nHeight = s.h; info->nSignedTime = s.signed_at; }
    if (module && s.type == 100) {
        STAMP_INFO *st = module; u16(st->name, 256, s.f[0]); u16(st->owner, 256, s.f[1]); u16(st->remarks, 256, s.f[2]);
        st->nValidDate = s.valid; st->nDoc = doc; st->nStamp = cert;
    } else if (module && s.type == 102) {
        PKI_INFO *p = module; char t[64]; time_t at = s.signed_at; strftime(t, sizeof t, "%Y-%m-%d %H:%M:%S UTC", gmtime(&at));
        u16(p->module, 256, s.f[0]); u16(p->remarks, 256, s.f[1]); u16(p->signingTime, 64, t);
        u16(p->subjectDN, 256, c.subjectDN); u16(p->subject, 256, c.subject); u16(p->issuerDN, 256, c.issuerDN); u16(p->issuer, 256, c.issuer);
        u16(p->notBefore, 64, c.notBefore); u16(p->notAfter, 64, c.notAfter); u16(p->serial, 128, c.serial);
        p->cert = s.der; p->certSize = (int)s.derlen; s.der = NULL; p->nDoc = doc; p->nType = 0; p->nCert = cert;
    }
    freesig(&s);
    return 0;
}
