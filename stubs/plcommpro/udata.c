/*
 * Stand-in for the U-disk functions of the panel SDK "plcommpro.dll" that RemovableDiskDataManager
 * imports: BufferToProtocolData and ProtocolDataToBuffer turn a table's records between the text
 * the back end handles and the bytes of the panel's "<table>.u" file.
 *  - a row description (one line of tabledesc.u) reads "table=number,column=type,column=type,...";
 *  - a .u file is the table number (4 bytes, little-endian) followed by the records, each holding
 *    its values in the description's column order, every value as a 4-byte little-endian length
 *    and that many bytes of text.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include "plcommpro.h"

typedef struct {
    char name[64];
    int number;
    char *cols[MAX_COLS];
    int ncols;
} RowDesc;

static void freeDesc(RowDesc *d)
{
    for (int i = 0; i < d->ncols; i++)
        free(d->cols[i]);
    d->ncols = 0;
}

/* "table=number,column=type,..." (a line break ends it) */
static int parseDesc(const char *text, RowDesc *d)
{
    memset(d, 0, sizeof(*d));
    if (!text)
        return ERR_BAD_PARAM;
    const char *p = text;
    int first = 1;
    while (*p && *p != '\r' && *p != '\n') {
        const char *end = p;
        while (*end && *end != ',' && *end != '\r' && *end != '\n') end++;
        const char *eq = memchr(p, '=', end - p);
        if (!eq || eq == p) {
            freeDesc(d);
            return ERR_BAD_PARAM;
        }
        size_t n = eq - p;
        if (first) {
            if (n >= sizeof(d->name)) n = sizeof(d->name) - 1;
            memcpy(d->name, p, n);
            d->name[n] = 0;
            d->number = atoi(eq + 1);
            first = 0;
        } else if (d->ncols < MAX_COLS) {
            d->cols[d->ncols] = malloc(n + 1);
            memcpy(d->cols[d->ncols], p, n);
            d->cols[d->ncols][n] = 0;
            d->ncols++;
        }
        p = *end == ',' ? end + 1 : end;
    }
    if (first || d->ncols == 0) {
        freeDesc(d);
        return ERR_BAD_PARAM;
    }
    return 0;
}

static uint32_t getU32(const unsigned char *b)
{
    return (uint32_t)b[0] | ((uint32_t)b[1] << 8) | ((uint32_t)b[2] << 16) | ((uint32_t)b[3] << 24);
}

static void putU32(unsigned char *b, uint32_t v)
{
    b[0] = v & 0xff; b[1] = (v >> 8) & 0xff; b[2] = (v >> 16) & 0xff; b[3] = (v >> 24) & 0xff;
}

/* Turns the bytes of a .u file (Datalen of them) into comma-separated text in the same buffer:
   a header line of the column names, then one line per record, each ended by \r\n, then \0.
   The caller's buffer holds three times Datalen. Returns the number of records. */
int BufferToProtocolData(const char *proStruct, unsigned char *buffer, int datalen)
{
    RowDesc d;
    int ret = parseDesc(proStruct, &d);
    if (ret < 0)
        return ret;
    if (datalen < 4) {
        freeDesc(&d);
        return ERR_BAD_PARAM;
    }
    if ((int)getU32(buffer) != d.number) {
        freeDesc(&d);
        return ERR_TABLE_MISMATCH;
    }
    size_t cap = (size_t)datalen * 3;
    char *text = malloc(cap + 1);
    size_t len = 0;
    int records = 0;
    ret = 0;
    for (int c = 0; c < d.ncols; c++) {
        size_t n = strlen(d.cols[c]);
        if (len + n + 3 > cap) { ret = ERR_BUFFER_SMALL; goto done; }
        if (c) text[len++] = ',';
        memcpy(text + len, d.cols[c], n);
        len += n;
    }
    text[len++] = '\r';
    text[len++] = '\n';
    size_t pos = 4;
    while (pos < (size_t)datalen) {
        for (int c = 0; c < d.ncols; c++) {
            if (pos + 4 > (size_t)datalen) { ret = ERR_BAD_PARAM; goto done; }
            uint32_t n = getU32(buffer + pos);
            pos += 4;
            if (n > (size_t)datalen - pos) { ret = ERR_BAD_PARAM; goto done; }
            if (len + n + 3 > cap) { ret = ERR_BUFFER_SMALL; goto done; }
            if (c) text[len++] = ',';
            memcpy(text + len, buffer + pos, n);
            len += n;
            pos += n;
        }
        text[len++] = '\r';
        text[len++] = '\n';
        records++;
    }
    memcpy(buffer, text, len);
    /* clear what is left of the file's bytes, so the text ends at the first \0 */
    memset(buffer + len, 0, (size_t)datalen > len ? (size_t)datalen - len : 1);
    ret = records;
done:
    free(text);
    freeDesc(&d);
    return ret;
}

/* Turns "column=value" records (tab-separated pairs, one record per line) into the bytes of the
   .u file of tableName, written to Buffer. Returns the number of bytes written. */
int ProtocolDataToBuffer(unsigned char *buffer, const char *datas, const char *proStruct, const char *tableName)
{
    RowDesc d;
    int ret = parseDesc(proStruct, &d);
    if (ret < 0)
        return ret;
    if (!tableName || strcasecmp(tableName, d.name) != 0) {
        freeDesc(&d);
        return ERR_TABLE_MISMATCH;
    }
    if (!datas)
        datas = "";
    size_t cap = strlen(datas), len = 4; /* the caller sizes the buffer by the bytes of Datas */
    const char *vals[MAX_COLS];
    size_t vlens[MAX_COLS];
    ret = 0;
    if (cap < 4) { ret = ERR_BUFFER_SMALL; goto done; }
    putU32(buffer, (uint32_t)d.number);
    const char *p = datas;
    while (*p) {
        const char *end = p;
        while (*end && *end != '\r' && *end != '\n') end++;
        if (end > p) {
            for (int c = 0; c < d.ncols; c++) { vals[c] = ""; vlens[c] = 0; }
            const char *f = p;
            while (f < end) {
                const char *fe = f;
                while (fe < end && *fe != '\t') fe++;
                if (fe > f) {
                    const char *eq = memchr(f, '=', fe - f);
                    if (!eq) { ret = ERR_BAD_PARAM; goto done; }
                    int c;
                    for (c = 0; c < d.ncols; c++)
                        if (strlen(d.cols[c]) == (size_t)(eq - f) && strncasecmp(d.cols[c], f, eq - f) == 0)
                            break;
                    if (c == d.ncols) { ret = ERR_NO_FIELD; goto done; }
                    vals[c] = eq + 1;
                    vlens[c] = fe - eq - 1;
                }
                f = fe < end ? fe + 1 : end;
            }
            for (int c = 0; c < d.ncols; c++) {
                if (len + 4 + vlens[c] > cap) { ret = ERR_BUFFER_SMALL; goto done; }
                putU32(buffer + len, (uint32_t)vlens[c]);
                memcpy(buffer + len + 4, vals[c], vlens[c]);
                len += 4 + vlens[c];
            }
        }
        p = end;
        while (*p == '\r' || *p == '\n') p++;
    }
    ret = (int)len;
done:
    freeDesc(&d);
    return ret;
}
