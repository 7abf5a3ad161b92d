/*
 * Stand-in for the access-control panel and its SDK "plcommpro.dll" (the functions that DevServer
 * imports): panels kept in memory, one per connection address, reached through connection handles.
 * Each panel holds its device tables (rows of text values), its parameters, its doors, files and
 * the events it records for GetRTLog.
 *  - records are "key=value" pairs split by tabs, one record per line (\r\n);
 *  - filters have the same form: the pairs of a line must all match, any line may match;
 *    an empty filter matches every row;
 *  - GetDeviceData answers text: a header line of comma-separated field names, then one line per
 *    row, each line ending in \r\n, the whole ended by \0;
 *  - functions return >= 0 on success, a negative error code (plcommpro.h) on failure.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <time.h>
#include <pthread.h>
#include "plcommpro.h"

/* ---------- the panel's tables ---------- */

#define TZ_COLS "TimezoneId", \
    "SunTime1", "SunTime2", "SunTime3", "MonTime1", "MonTime2", "MonTime3", \
    "TueTime1", "TueTime2", "TueTime3", "WedTime1", "WedTime2", "WedTime3", \
    "ThuTime1", "ThuTime2", "ThuTime3", "FriTime1", "FriTime2", "FriTime3", \
    "SatTime1", "SatTime2", "SatTime3", "Hol1Time1", "Hol1Time2", "Hol1Time3", \
    "Hol2Time1", "Hol2Time2", "Hol2Time3", "Hol3Time1", "Hol3Time2", "Hol3Time3"

const TableDef g_tableDefs[] = {
    { "user", 1, { "CardNo", "Pin", "Password", "Group", "StartTime", "EndTime", "Name", "Privilege" },
      "issiiisi", { "Pin" } },
    { "userauthorize", 2, { "Pin", "AuthorizeTimezoneId", "AuthorizeDoorId" }, "sii", { "Pin", "AuthorizeDoorId" } },
    { "timezone", 3, { TZ_COLS }, "iiiiiiiiiiiiiiiiiiiiiiiiiiiiiii", { "TimezoneId" } },
    { "holiday", 4, { "Holiday", "HolidayType", "Loop" }, "iii", { "Holiday" } },
    { "firstcard", 5, { "DoorID", "Pin", "TimezoneID" }, "isi", { "DoorID", "Pin" } },
    { "multimcard", 6, { "Index", "DoorId", "Group1", "Group2", "Group3", "Group4", "Group5" }, "iiiiiii", { "Index" } },
    { "inoutfun", 7, { "Index", "EventType", "InAddr", "OutType", "OutAddr", "OutTime", "Reserved" }, "iiiiiii", { "Index" } },
    { "templatev10", 8, { "Size", "UID", "Pin", "FingerID", "Valid", "Template", "Resverd", "EndTag" },
      "iisiisss", { "Pin", "FingerID" } },
    { "transaction", 9, { "Cardno", "Pin", "Verified", "DoorID", "EventType", "InOutState", "Time_second" },
      "isiiiii", { NULL } },
    { "fvtemplate", 10, { "Pin2", "FingerID", "Fv_ID_Index", "Size", "Duress", "UserCode", "Fv" },
      "siiiiss", { "Pin2", "FingerID", "Fv_ID_Index" } },
    { "ssrface7", 11, { "Pin", "FaceID", "Size", "Valid", "Reserved", "ActiveTime", "VfCount", "Face" },
      "siiiiiis", { "Pin", "FaceID" } },
    { "biotemplate", 12, { "Pin", "ValidFlag", "IsDuress", "Type", "MajorVer", "MinorVer", "Format", "No", "Index", "Tmp" },
      "siiiiiiiis", { "Pin", "Type", "No", "Index" } },
};
const int g_tableCount = sizeof(g_tableDefs) / sizeof(g_tableDefs[0]);

/* event codes, as OBMEVAN.Data.Model.PullSDK.EventType numbers them */
#define EV_ALARM        7
#define EV_DOOR_OPEN_1  100
#define EV_DOOR_CLOSE_1 200

#define DOOR_COUNT 4
#define MAX_EVENTS 1000

typedef struct {
    char **rows;  /* rows[r * ncols + c] */
    int nrows, cap, ncols;
} Table;

typedef struct {
    char name[64];
    unsigned char *data;
    int size;
} DevFile;

/* parameters the panel knows; values kept per panel */
static const char *g_paramNames[] = {
    "SerialNumber", "FirmVer", "DeviceName", "LockCount", "ReaderCount", "AuxInCount", "AuxOutCount",
    "ComPwd", "IPAddress", "NetMask", "GATEIPAddress",
    "Door1Drivertime", "Door2Drivertime", "Door3Drivertime", "Door4Drivertime",
};
#define PARAM_COUNT ((int)(sizeof(g_paramNames) / sizeof(g_paramNames[0])))

typedef struct Panel {
    char protocol[16];
    char address[64];   /* ip address, or serial port */
    int port;           /* tcp port, or RS485 device id */
    int index;
    Table tables[16];
    char *params[PARAM_COUNT];
    int doorState[DOOR_COUNT];  /* 0 closed, 1 open, 2 normally open */
    char *events[MAX_EVENTS];
    int nevents;
    DevFile files[16];
    int nfiles;
    struct Panel *next;
} Panel;

typedef struct Conn {
    Panel *panel;
    struct Conn *next;
} Conn;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static Panel *g_panels = NULL;
static Conn *g_conns = NULL;
static int g_panelCount = 0;
static __thread int g_lastError = 0;

static int fail(int code)
{
    g_lastError = code;
    return code;
}

static char *dupn(const char *s, size_t n)
{
    char *d = malloc(n + 1);
    memcpy(d, s, n);
    d[n] = 0;
    return d;
}

static int findTable(const char *name)
{
    for (int i = 0; i < g_tableCount; i++)
        if (name && strcasecmp(g_tableDefs[i].name, name) == 0)
            return i;
    return -1;
}

static int colCount(const TableDef *def)
{
    int n = 0;
    while (n < MAX_COLS && def->cols[n]) n++;
    return n;
}

static int findCol(const TableDef *def, const char *name, size_t len)
{
    for (int c = 0; c < MAX_COLS && def->cols[c]; c++)
        if (strlen(def->cols[c]) == len && strncasecmp(def->cols[c], name, len) == 0)
            return c;
    return -1;
}

static int findParam(const char *name, size_t len)
{
    for (int i = 0; i < PARAM_COUNT; i++)
        if (strlen(g_paramNames[i]) == len && strncasecmp(g_paramNames[i], name, len) == 0)
            return i;
    return -1;
}

static Panel *panelOf(intptr_t handle)
{
    for (Conn *c = g_conns; c; c = c->next)
        if ((intptr_t)c == handle)
            return c->panel;
    return NULL;
}

/* ---------- text records and filters ---------- */

/* one parsed line: column index and value per pair */
typedef struct {
    int col[MAX_COLS];
    char *val[MAX_COLS];
    int n;
} Pairs;

static void freePairs(Pairs *p, int count)
{
    for (int i = 0; i < count; i++)
        for (int j = 0; j < p[i].n; j++)
            free(p[i].val[j]);
    free(p);
}

/* Splits text into lines (\r or \n) and each line into key=value pairs (tab); blank lines are
   skipped. Returns the number of lines, or a negative error code. */
static int parseLines(const TableDef *def, const char *text, Pairs **out)
{
    int cap = 16, count = 0;
    Pairs *lines = calloc(cap, sizeof(Pairs));
    const char *p = text ? text : "";
    while (*p) {
        const char *end = p;
        while (*end && *end != '\r' && *end != '\n') end++;
        Pairs line;
        line.n = 0;
        const char *f = p;
        while (f < end) {
            const char *fe = f;
            while (fe < end && *fe != '\t') fe++;
            if (fe > f) {
                const char *eq = memchr(f, '=', fe - f);
                if (!eq || line.n >= MAX_COLS) {
                    for (int j = 0; j < line.n; j++) free(line.val[j]);
                    freePairs(lines, count);
                    return ERR_BAD_PARAM;
                }
                const char *k = f;
                size_t klen = eq - f;
                while (klen > 0 && (*k == ' ')) { k++; klen--; }
                while (klen > 0 && k[klen - 1] == ' ') klen--;
                int c = findCol(def, k, klen);
                if (c < 0) {
                    for (int j = 0; j < line.n; j++) free(line.val[j]);
                    freePairs(lines, count);
                    return ERR_NO_FIELD;
                }
                line.col[line.n] = c;
                line.val[line.n] = dupn(eq + 1, fe - eq - 1);
                line.n++;
            }
            f = fe < end ? fe + 1 : end;
        }
        if (line.n > 0) {
            if (count == cap) {
                cap *= 2;
                lines = realloc(lines, cap * sizeof(Pairs));
            }
            lines[count++] = line;
        }
        p = end;
        while (*p == '\r' || *p == '\n') p++;
    }
    *out = lines;
    return count;
}

static int rowMatches(Table *t, int r, Pairs *filter, int nfilter)
{
    if (nfilter == 0)
        return 1;
    for (int i = 0; i < nfilter; i++) {
        int ok = 1;
        for (int j = 0; j < filter[i].n && ok; j++) {
            const char *v = t->rows[r * t->ncols + filter[i].col[j]];
            ok = strcmp(v ? v : "", filter[i].val[j]) == 0;
        }
        if (ok)
            return 1;
    }
    return 0;
}

static void deleteRow(Table *t, int r)
{
    for (int c = 0; c < t->ncols; c++)
        free(t->rows[r * t->ncols + c]);
    memmove(&t->rows[r * t->ncols], &t->rows[(r + 1) * t->ncols],
            (size_t)(t->nrows - r - 1) * t->ncols * sizeof(char *));
    t->nrows--;
}

/* the row with the same key values as the record, or -1 (tables without keys append) */
static int findByKey(const TableDef *def, Table *t, Pairs *rec)
{
    if (!def->keys[0])
        return -1;
    for (int r = 0; r < t->nrows; r++) {
        int same = 1;
        for (int k = 0; k < 6 && def->keys[k] && same; k++) {
            int c = findCol(def, def->keys[k], strlen(def->keys[k]));
            const char *v = "";
            for (int j = 0; j < rec->n; j++)
                if (rec->col[j] == c) v = rec->val[j];
            same = strcmp(t->rows[r * t->ncols + c], v) == 0;
        }
        if (same)
            return r;
    }
    return -1;
}

static void addEvent(Panel *pn, int door, int eventType, const char *doorStatus, const char *warning)
{
    char line[160], date[32];
    time_t now = time(NULL);
    struct tm tmv;
    localtime_r(&now, &tmv);
    strftime(date, sizeof(date), "%Y-%m-%d %H:%M:%S", &tmv);
    /* Date,Pin,CardNo,DoorID,EType,InOutStatus,VerifyType,DoorStatus,WarningStatus */
    snprintf(line, sizeof(line), "%s,,,%d,%d,2,200,%s,%s", date, door, eventType, doorStatus, warning);
    if (pn->nevents == MAX_EVENTS) {
        free(pn->events[0]);
        memmove(pn->events, pn->events + 1, (MAX_EVENTS - 1) * sizeof(char *));
        pn->nevents--;
    }
    pn->events[pn->nevents++] = strdup(line);
}

/* ---------- connection ---------- */

/* value of "name=value" in a comma-separated parameter text, copied to out */
static int paramValue(const char *text, const char *name, char *out, size_t outSize)
{
    size_t nlen = strlen(name);
    const char *p = text;
    while (p && *p) {
        while (*p == ',' || *p == ' ') p++;
        const char *end = strchr(p, ',');
        if (!end) end = p + strlen(p);
        if ((size_t)(end - p) > nlen && p[nlen] == '=' && strncasecmp(p, name, nlen) == 0) {
            size_t vlen = end - p - nlen - 1;
            if (vlen >= outSize) vlen = outSize - 1;
            memcpy(out, p + nlen + 1, vlen);
            out[vlen] = 0;
            return 1;
        }
        p = end;
    }
    out[0] = 0;
    return 0;
}

static Panel *newPanel(const char *protocol, const char *address, int port)
{
    Panel *pn = calloc(1, sizeof(Panel));
    char buf[64];
    snprintf(pn->protocol, sizeof(pn->protocol), "%s", protocol);
    snprintf(pn->address, sizeof(pn->address), "%s", address);
    pn->port = port;
    pn->index = ++g_panelCount;
    for (int i = 0; i < g_tableCount; i++)
        pn->tables[i].ncols = colCount(&g_tableDefs[i]);
    for (int i = 0; i < PARAM_COUNT; i++) {
        const char *n = g_paramNames[i];
        const char *v = "";
        if (!strcmp(n, "SerialNumber")) { snprintf(buf, sizeof(buf), "PNL%06d", pn->index); v = buf; }
        else if (!strcmp(n, "FirmVer")) v = "1.0";
        else if (!strcmp(n, "DeviceName")) v = "panel";
        else if (!strcmp(n, "LockCount") || !strcmp(n, "ReaderCount")) v = "4";
        else if (!strcmp(n, "AuxInCount") || !strcmp(n, "AuxOutCount")) v = "4";
        else if (!strcmp(n, "IPAddress")) v = strcmp(protocol, "TCP") == 0 ? address : "";
        else if (!strcmp(n, "NetMask")) v = "255.255.255.0";
        else if (!strcmp(n, "GATEIPAddress")) v = "0.0.0.0";
        else if (!strncmp(n, "Door", 4)) v = "5";
        pn->params[i] = strdup(v);
    }
    pn->next = g_panels;
    g_panels = pn;
    return pn;
}

/* "protocol=TCP,ipaddress=1.2.3.4,port=4370,timeout=3000,passwd=" or
   "protocol=RS485,port=COM1,baudrate=38400,deviceid=1,timeout=3000,passwd=" */
intptr_t Connect(const char *parameters)
{
    char protocol[16], address[64], port[16], passwd[64];
    int nport;
    paramValue(parameters, "protocol", protocol, sizeof(protocol));
    paramValue(parameters, "passwd", passwd, sizeof(passwd));
    if (strcasecmp(protocol, "TCP") == 0) {
        paramValue(parameters, "ipaddress", address, sizeof(address));
        paramValue(parameters, "port", port, sizeof(port));
        nport = atoi(port);
        strcpy(protocol, "TCP");
    } else if (strcasecmp(protocol, "RS485") == 0) {
        paramValue(parameters, "port", address, sizeof(address));
        paramValue(parameters, "deviceid", port, sizeof(port));
        nport = atoi(port);
        strcpy(protocol, "RS485");
    } else {
        fail(ERR_CONNECT);
        return 0;
    }
    if (!address[0] || nport <= 0) {
        fail(ERR_CONNECT);
        return 0;
    }
    pthread_mutex_lock(&g_lock);
    Panel *pn = g_panels;
    while (pn && !(strcmp(pn->protocol, protocol) == 0 && strcasecmp(pn->address, address) == 0 && pn->port == nport))
        pn = pn->next;
    if (!pn)
        pn = newPanel(protocol, address, nport);
    if (strcmp(pn->params[findParam("ComPwd", 6)], passwd) != 0) {
        pthread_mutex_unlock(&g_lock);
        fail(ERR_CONNECT);
        return 0;
    }
    Conn *c = calloc(1, sizeof(Conn));
    c->panel = pn;
    c->next = g_conns;
    g_conns = c;
    pthread_mutex_unlock(&g_lock);
    return (intptr_t)c;
}

void Disconnect(intptr_t handle)
{
    pthread_mutex_lock(&g_lock);
    for (Conn **pc = &g_conns; *pc; pc = &(*pc)->next) {
        if ((intptr_t)*pc == handle) {
            Conn *c = *pc;
            *pc = c->next;
            free(c);
            break;
        }
    }
    pthread_mutex_unlock(&g_lock);
}

int PullLastError(void)
{
    return g_lastError;
}

/* ---------- parameters and control ---------- */

int GetDeviceParam(intptr_t handle, unsigned char *buffer, int bufferSize, const char *items)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    size_t len = 0;
    const char *p = items ? items : "";
    buffer[0] = 0;
    while (*p) {
        const char *end = strchr(p, ',');
        if (!end) end = p + strlen(p);
        if (end > p) {
            int i = findParam(p, end - p);
            if (i < 0) { ret = ERR_NO_FIELD; goto done; }
            size_t need = strlen(g_paramNames[i]) + strlen(pn->params[i]) + 2;
            if (len + need + 1 > (size_t)bufferSize) { ret = ERR_BUFFER_SMALL; goto done; }
            len += sprintf((char *)buffer + len, "%s%s=%s", len ? "," : "", g_paramNames[i], pn->params[i]);
        }
        p = *end ? end + 1 : end;
    }
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* "name=value,name=value"; every name is checked before any value is set */
int SetDeviceParam(intptr_t handle, const char *items)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    for (int pass = 0; pass < 2 && ret == 0; pass++) {
        const char *p = items ? items : "";
        while (*p) {
            const char *end = strchr(p, ',');
            if (!end) end = p + strlen(p);
            if (end > p) {
                const char *eq = memchr(p, '=', end - p);
                int i = eq ? findParam(p, eq - p) : -1;
                if (!eq) { ret = ERR_BAD_PARAM; break; }
                if (i < 0) { ret = ERR_NO_FIELD; break; }
                if (pass == 1) {
                    free(pn->params[i]);
                    pn->params[i] = dupn(eq + 1, end - eq - 1);
                }
            }
            p = *end ? end + 1 : end;
        }
    }
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* operation 1: drive an output (param1 = number, param2 = 1 door / 2 auxiliary, param3 = seconds:
   0 closes, 255 leaves a door normally open); 2: cancel the alarm (param1 = door, 0 = all);
   3: restart */
int ControlDevice(intptr_t handle, int operation, int param1, int param2, int param3, int param4, const char *options)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    int doors = atoi(pn->params[findParam("LockCount", 9)]);
    int auxes = atoi(pn->params[findParam("AuxOutCount", 11)]);
    if (doors > DOOR_COUNT) doors = DOOR_COUNT;
    switch (operation) {
    case 1:
        if (param2 == 1) {
            if (param1 < 1 || param1 > doors || param3 < 0 || param3 > 255) { ret = param3 < 0 || param3 > 255 ? ERR_BAD_PARAM : ERR_NO_DOOR; break; }
            pn->doorState[param1 - 1] = param3 == 0 ? 0 : param3 == 255 ? 2 : 1;
            if (param3 == 0)
                addEvent(pn, param1, EV_DOOR_CLOSE_1 + param1 - 1, "2", "");
            else
                addEvent(pn, param1, EV_DOOR_OPEN_1 + param1 - 1, "1", "");
        } else if (param2 == 2) {
            if (param1 < 1 || param1 > auxes) ret = ERR_NO_DOOR;
        } else
            ret = ERR_BAD_PARAM;
        break;
    case 2:
        if (param1 < 0 || param1 > doors) { ret = ERR_NO_DOOR; break; }
        addEvent(pn, param1, EV_ALARM, "", "0");
        break;
    case 3:
        break;
    default:
        ret = ERR_BAD_PARAM;
    }
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* ---------- device tables ---------- */

/* writes each record; a record whose key values match a row replaces that row */
int SetDeviceData(intptr_t handle, const char *table, const char *data, const char *options)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0, ti = findTable(table);
    Pairs *recs = NULL;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    if (ti < 0) { ret = ERR_NO_TABLE; goto done; }
    int n = parseLines(&g_tableDefs[ti], data, &recs);
    if (n < 0) { ret = n; goto done; }
    Table *t = &pn->tables[ti];
    for (int i = 0; i < n; i++) {
        int r = findByKey(&g_tableDefs[ti], t, &recs[i]);
        if (r < 0) {
            if (t->nrows == t->cap) {
                t->cap = t->cap ? t->cap * 2 : 64;
                t->rows = realloc(t->rows, (size_t)t->cap * t->ncols * sizeof(char *));
            }
            r = t->nrows++;
            for (int c = 0; c < t->ncols; c++)
                t->rows[r * t->ncols + c] = strdup("");
        }
        for (int j = 0; j < recs[i].n; j++) {
            char **cell = &t->rows[r * t->ncols + recs[i].col[j]];
            free(*cell);
            *cell = strdup(recs[i].val[j]);
        }
    }
    freePairs(recs, n);
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* fields: "*" or names split by tabs or commas; returns the number of rows written */
int GetDeviceData(intptr_t handle, unsigned char *buffer, int bufferSize, const char *table,
                  const char *fields, const char *filter, const char *options)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0, ti = findTable(table), nf = 0;
    int cols[MAX_COLS], ncols = 0;
    Pairs *flt = NULL;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    if (ti < 0) { ret = ERR_NO_TABLE; goto done; }
    const TableDef *def = &g_tableDefs[ti];
    Table *t = &pn->tables[ti];
    if (!fields || !*fields || strcmp(fields, "*") == 0) {
        for (ncols = 0; ncols < t->ncols; ncols++) cols[ncols] = ncols;
    } else {
        const char *p = fields;
        while (*p) {
            const char *end = p;
            while (*end && *end != '\t' && *end != ',') end++;
            if (end > p) {
                int c = findCol(def, p, end - p);
                if (c < 0) { ret = ERR_NO_FIELD; goto done; }
                if (ncols < MAX_COLS) cols[ncols++] = c;
            }
            p = *end ? end + 1 : end;
        }
    }
    nf = parseLines(def, filter, &flt);
    if (nf < 0) { ret = nf; flt = NULL; nf = 0; goto done; }
    size_t len = 0, cap = (size_t)bufferSize;
#define PUT(s) do { size_t l_ = strlen(s); if (len + l_ + 1 > cap) { ret = ERR_BUFFER_SMALL; goto done; } \
                    memcpy(buffer + len, s, l_); len += l_; } while (0)
    for (int c = 0; c < ncols; c++) {
        if (c) PUT(",");
        PUT(def->cols[cols[c]]);
    }
    PUT("\r\n");
    for (int r = 0; r < t->nrows; r++) {
        if (!rowMatches(t, r, flt, nf)) continue;
        for (int c = 0; c < ncols; c++) {
            if (c) PUT(",");
            PUT(t->rows[r * t->ncols + cols[c]]);
        }
        PUT("\r\n");
        ret++;
    }
#undef PUT
    buffer[len] = 0;
done:
    if (flt) freePairs(flt, nf);
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

static int countOrDelete(intptr_t handle, const char *table, const char *filter, int del)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0, ti = findTable(table), nf = 0;
    Pairs *flt = NULL;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    if (ti < 0) { ret = ERR_NO_TABLE; goto done; }
    nf = parseLines(&g_tableDefs[ti], filter, &flt);
    if (nf < 0) { ret = nf; flt = NULL; nf = 0; goto done; }
    Table *t = &pn->tables[ti];
    for (int r = 0; r < t->nrows; r++) {
        if (!rowMatches(t, r, flt, nf)) continue;
        if (del) { deleteRow(t, r); r--; }
        else ret++;
    }
done:
    if (flt) freePairs(flt, nf);
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

int GetDeviceDataCount(intptr_t handle, const char *table, const char *filter, const char *options)
{
    return countOrDelete(handle, table, filter, 0);
}

int DeleteDeviceData(intptr_t handle, const char *table, const char *filter, const char *options)
{
    return countOrDelete(handle, table, filter, 1);
}

/* ---------- events ---------- */

/* hands over the events recorded since the last call, one comma-separated line each
   (Date,Pin,CardNo,DoorID,EType,InOutStatus,VerifyType,DoorStatus,WarningStatus); returns their count */
int GetRTLog(intptr_t handle, unsigned char *buffer, int bufferSize)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    size_t len = 0;
    for (int i = 0; i < pn->nevents; i++)
        len += strlen(pn->events[i]) + 2;
    if (len + 1 > (size_t)bufferSize) { ret = ERR_BUFFER_SMALL; goto done; }
    len = 0;
    for (int i = 0; i < pn->nevents; i++) {
        len += sprintf((char *)buffer + len, "%s\r\n", pn->events[i]);
        free(pn->events[i]);
    }
    buffer[len] = 0;
    ret = pn->nevents;
    pn->nevents = 0;
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* ---------- search and network ---------- */

/* lists the panels the stand-in holds, one "MAC=..,IP=..,NetMask=..,GATEIPAddress=..,SN=..,Device=..,Ver=.."
   line each; returns their count */
int SearchDevice(const char *commType, const char *address, unsigned char *buffer)
{
    pthread_mutex_lock(&g_lock);
    size_t len = 0;
    int n = 0;
    buffer[0] = 0;
    for (Panel *pn = g_panels; pn; pn = pn->next) {
        if (strcmp(pn->protocol, "TCP") != 0) continue;
        len += sprintf((char *)buffer + len, "MAC=00:00:00:00:%02X:%02X,IP=%s,NetMask=%s,GATEIPAddress=%s,SN=%s,Device=%s,Ver=%s\r\n",
                       (pn->index >> 8) & 0xff, pn->index & 0xff, pn->address,
                       pn->params[findParam("NetMask", 7)], pn->params[findParam("GATEIPAddress", 13)],
                       pn->params[findParam("SerialNumber", 12)], pn->params[findParam("DeviceName", 10)],
                       pn->params[findParam("FirmVer", 7)]);
        n++;
    }
    pthread_mutex_unlock(&g_lock);
    return n;
}

/* buffer: "MAC=..,IPAddress=.." moves the panel of that MAC to the new address */
int ModifyIPAddress(const char *commType, const char *address, const char *buffer)
{
    char mac[32], ip[64], own[32];
    paramValue(buffer, "MAC", mac, sizeof(mac));
    paramValue(buffer, "IPAddress", ip, sizeof(ip));
    if (!mac[0] || !ip[0])
        return fail(ERR_BAD_PARAM);
    pthread_mutex_lock(&g_lock);
    int ret = ERR_BAD_PARAM;
    for (Panel *pn = g_panels; pn; pn = pn->next) {
        snprintf(own, sizeof(own), "00:00:00:00:%02X:%02X", (pn->index >> 8) & 0xff, pn->index & 0xff);
        if (strcmp(pn->protocol, "TCP") == 0 && strcasecmp(own, mac) == 0) {
            snprintf(pn->address, sizeof(pn->address), "%s", ip);
            int i = findParam("IPAddress", 9);
            free(pn->params[i]);
            pn->params[i] = strdup(ip);
            ret = 0;
            break;
        }
    }
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* ---------- files ---------- */

int SetDeviceFileData(intptr_t handle, const char *fileName, const unsigned char *buffer, int bufferSize, const char *options)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0, i;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    if (!fileName || !*fileName || strlen(fileName) >= sizeof(pn->files[0].name) || bufferSize < 0) { ret = ERR_BAD_PARAM; goto done; }
    for (i = 0; i < pn->nfiles && strcasecmp(pn->files[i].name, fileName) != 0; i++) ;
    if (i == pn->nfiles) {
        if (pn->nfiles == 16) { ret = ERR_BAD_PARAM; goto done; }
        pn->nfiles++;
        strcpy(pn->files[i].name, fileName);
    } else
        free(pn->files[i].data);
    pn->files[i].data = malloc(bufferSize ? bufferSize : 1);
    memcpy(pn->files[i].data, buffer, bufferSize);
    pn->files[i].size = bufferSize;
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}

/* a stored file, or "tabledesc.u": the row description of each table ("name=number,col=type,...")
   that the U-disk files follow; bufferSize holds the capacity and returns the length */
int GetDeviceFileData(intptr_t handle, unsigned char *buffer, int *bufferSize, const char *fileName, const char *options)
{
    pthread_mutex_lock(&g_lock);
    Panel *pn = panelOf(handle);
    int ret = 0, i;
    if (!pn) { ret = ERR_NOT_CONNECTED; goto done; }
    for (i = 0; i < pn->nfiles && strcasecmp(pn->files[i].name, fileName ? fileName : "") != 0; i++) ;
    if (i < pn->nfiles) {
        if (pn->files[i].size > *bufferSize) { ret = ERR_BUFFER_SMALL; goto done; }
        memcpy(buffer, pn->files[i].data, pn->files[i].size);
        *bufferSize = pn->files[i].size;
    } else if (fileName && strcasecmp(fileName, "tabledesc.u") == 0) {
        char text[8192];
        size_t len = 0;
        for (int t = 0; t < g_tableCount; t++) {
            const TableDef *def = &g_tableDefs[t];
            len += sprintf(text + len, "%s=%d", def->name, def->number);
            for (int c = 0; c < MAX_COLS && def->cols[c]; c++)
                len += sprintf(text + len, ",%s=%c", def->cols[c], def->types[c]);
            len += sprintf(text + len, "\r\n");
        }
        if ((int)len > *bufferSize) { ret = ERR_BUFFER_SMALL; goto done; }
        memcpy(buffer, text, len);
        *bufferSize = (int)len;
    } else
        ret = ERR_NO_FILE;
done:
    pthread_mutex_unlock(&g_lock);
    return ret < 0 ? fail(ret) : ret;
}
