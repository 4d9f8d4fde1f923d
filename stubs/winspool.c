/*
 * Stand-in for the Windows print spooler (winspool.drv), which is not on these machines.
 * It answers OpenPrinterW, GetPrinterW (level 5), XcvDataW and ClosePrinter from a plain text
 * file named by the environment variable DEVICEIO_SPOOLER_FILE, read at each call. Its lines,
 * fields separated by tabs, '#' starting a comment:
 *   printer <server> <printer name> <port name>
 *   xcv     <server> <port name>    <data name> <value>
 * <server> is "." for this machine. Names match without regard to ASCII case, as the spooler's
 * do. An unknown printer or port fails as the spooler does: a zero return and a last error
 * (errno, which Mono reads for SetLastError).
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t WCHAR;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801

typedef struct {
    char server[256];
    char name[1024];   /* printer name, or port name for an XcvPort handle */
    int xcv;
} Handle;

typedef struct {
    WCHAR *pPrinterName;
    WCHAR *pPortName;
    uint32_t Attributes;
    uint32_t DeviceNotSelectedTimeout;
    uint32_t TransmissionRetryTimeout;
} PRINTER_INFO_5W;

/* UTF-16 to UTF-8, at most size-1 bytes. */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (in[1] - 0xDC00);
            in++;
        }
        char b[4];
        int len = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
        if (len == 1) b[0] = (char)c;
        else {
            for (int i = len - 1; i > 0; i--) { b[i] = (char)(0x80 | (c & 0x3F)); c >>= 6; }
            b[0] = (char)((0xF00 >> len) | c);
        }
        if (n + len >= size) break;
        memcpy(out + n, b, len);
        n += len;
    }
    out[n] = 0;
}

/* UTF-8 to UTF-16 with its terminator; returns the count of units written or needed. */
static size_t to_utf16(const char *in, WCHAR *out)
{
    size_t n = 0;
    const unsigned char *s = (const unsigned char *)in;
    while (*s) {
        uint32_t c = *s;
        int len = c < 0x80 ? 1 : c < 0xE0 ? 2 : c < 0xF0 ? 3 : 4;
        if (len > 1) c &= 0x3F >> (len - 1);
        for (int i = 1; i < len && s[i]; i++) c = (c << 6) | (s[i] & 0x3F);
        s += len;
        if (c >= 0x10000) {
            if (out) { out[n] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10)); out[n + 1] = (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF)); }
            n += 2;
        } else {
            if (out) out[n] = (WCHAR)c;
            n++;
        }
    }
    if (out) out[n] = 0;
    return n + 1;
}

/*
 * Finds the first line of the kind whose fields after the kind match want (NULL matches any)
 * and copies the field at index into value.
 */
static int lookup(const char *kind, int count, const char *const *want, int index, char *value, size_t size)
{
    const char *path = getenv("DEVICEIO_SPOOLER_FILE");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[2048];
    int found = 0;
    while (f && !found && fgets(line, sizeof line, f)) {
        char *field[8], *rest = line, *t;
        int n = 0;
        line[strcspn(line, "\r\n")] = 0;
        while (n < 8 && (t = strsep(&rest, "\t")) != NULL) field[n++] = t;
        if (n != count + 1 || strcmp(field[0], kind) != 0) continue;
        found = 1;
        for (int i = 0; i < count; i++)
            if (want[i] && strcasecmp(field[i + 1], want[i]) != 0) found = 0;
        if (found) snprintf(value, size, "%s", field[index + 1]);
    }
    if (f) fclose(f);
    return found;
}

int OpenPrinterW(const WCHAR *pPrinterName, void **phPrinter, void *pDefault)
{
    char full[1024], value[1024];
    const char *name = full;
    Handle h = { ".", "", 0 };
    (void)pDefault;
    to_utf8(pPrinterName, full, sizeof full);
    if (strncmp(full, "\\\\", 2) == 0) {
        const char *slash = strchr(full + 2, '\\');
        if (!slash) { errno = ERROR_INVALID_PRINTER_NAME; return 0; }
        snprintf(h.server, sizeof h.server, "%.*s", (int)(slash - full - 2), full + 2);
        name = slash + 1;
    }
    if (strncmp(name, ",XcvPort ", 9) == 0) {
        h.xcv = 1;
        name += 9;
    }
    snprintf(h.name, sizeof h.name, "%s", name);
    /* a port is known when a printer of the server uses it */
    const char *want[3] = { h.server, h.xcv ? NULL : h.name, h.xcv ? h.name : NULL };
    int known = lookup("printer", 3, want, 2, value, sizeof value);
    if (!known) { errno = ERROR_INVALID_PRINTER_NAME; return 0; }
    Handle *p = malloc(sizeof *p);
    *p = h;
    *phPrinter = p;
    return 1;
}

int GetPrinterW(void *hPrinter, uint32_t Level, unsigned char *pPrinter, uint32_t cbBuf, uint32_t *pcbNeeded)
{
    Handle *h = hPrinter;
    char port[1024];
    const char *want[3] = { h ? h->server : NULL, h ? h->name : NULL, NULL };
    if (!h || h->xcv || !lookup("printer", 3, want, 2, port, sizeof port)) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (Level != 5) { errno = ERROR_INVALID_LEVEL; return 0; }
    size_t nameUnits = to_utf16(h->name, NULL), portUnits = to_utf16(port, NULL);
    *pcbNeeded = (uint32_t)(sizeof(PRINTER_INFO_5W) + (nameUnits + portUnits) * sizeof(WCHAR));
    if (!pPrinter || cbBuf < *pcbNeeded) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    PRINTER_INFO_5W *info = (PRINTER_INFO_5W *)pPrinter;
    memset(info, 0, sizeof *info);
    info->pPrinterName = (WCHAR *)(pPrinter + sizeof *info);
    info->pPortName = info->pPrinterName + nameUnits;
    to_utf16(h->name, info->pPrinterName);
    to_utf16(port, info->pPortName);
    return 1;
}

int XcvDataW(void *hXcv, const WCHAR *pszDataName, const void *pInputData, uint32_t cbInputData,
             unsigned char *pOutputData, uint32_t cbOutputData, uint32_t *pcbOutputNeeded, uint32_t *pdwStatus)
{
    Handle *h = hXcv;
    char data[256], value[1024];
    (void)pInputData; (void)cbInputData;
    if (!h || !h->xcv) { errno = ERROR_INVALID_HANDLE; return 0; }
    to_utf8(pszDataName, data, sizeof data);
    *pcbOutputNeeded = 0;
    const char *want[4] = { h->server, h->name, data, NULL };
    if (!lookup("xcv", 4, want, 3, value, sizeof value)) { *pdwStatus = ERROR_INVALID_PARAMETER; return 1; }
    *pcbOutputNeeded = (uint32_t)(to_utf16(value, NULL) * sizeof(WCHAR));
    if (!pOutputData || cbOutputData < *pcbOutputNeeded) { *pdwStatus = ERROR_INSUFFICIENT_BUFFER; return 1; }
    to_utf16(value, (WCHAR *)pOutputData);
    *pdwStatus = 0;
    return 1;
}

int ClosePrinter(void *hPrinter)
{
    if (!hPrinter) { errno = ERROR_INVALID_HANDLE; return 0; }
    free(hPrinter);
    return 1;
}
