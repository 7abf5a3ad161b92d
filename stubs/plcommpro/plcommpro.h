/*
 * Stand-in for the access-control panel SDK "plcommpro.dll" (the panel itself can't be had here):
 * shared declarations of the panel in memory (panel.c) and of the U-disk conversion (udata.c).
 * Built with gcc into the back end's output folder as libplcommpro.so; Mono maps
 * DllImport("plcommpro.dll") to it.
 */
#ifndef PLCOMMPRO_STANDIN_H
#define PLCOMMPRO_STANDIN_H

/* error codes returned by the functions (negative); PullSDkErrorInfos (C#) holds their texts */
#define ERR_NOT_CONNECTED   -1  /* no such connection handle */
#define ERR_NO_TABLE        -2  /* the panel has no table of that name */
#define ERR_NO_FIELD        -3  /* a record, filter or parameter names a field the table/panel lacks */
#define ERR_BUFFER_SMALL    -4  /* the caller's buffer can't hold the answer */
#define ERR_BAD_PARAM       -5  /* malformed text or argument */
#define ERR_CONNECT         -6  /* connection refused: bad parameters or wrong communication password */
#define ERR_NO_DOOR         -7  /* door/output number outside the panel's */
#define ERR_TABLE_MISMATCH  -8  /* a .u file holds another table than its description names */
#define ERR_NO_FILE         -9  /* the panel holds no file of that name */

#define MAX_COLS 40

/* one device table's layout: columns with a type letter (i = number, s = text) and key columns */
typedef struct {
    const char *name;
    int number;
    const char *cols[MAX_COLS];
    const char *types;
    const char *keys[6];
} TableDef;

extern const TableDef g_tableDefs[];
extern const int g_tableCount;

#endif
