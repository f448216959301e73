/*
 * Stand-in for Windows System Restore (srclient.dll), for running GalnoTra's restore-point mode
 * off Windows. Built as libsrclient.so, which Mono loads for DllImport("srclient.dll").
 * A completed restore point is a line "sequence<TAB>type<TAB>description" appended to the list
 * file named by the environment variable SRCLIENT_RESTORE_LIST; without it, System Restore counts
 * as turned off. Structures are laid out as System Restore's own: the status comes before the
 * sequence number.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define BEGIN_SYSTEM_CHANGE 100
#define END_SYSTEM_CHANGE 101

#define ERROR_SUCCESS 0
#define ERROR_INVALID_DATA 13
#define ERROR_WRITE_FAULT 29
#define ERROR_SERVICE_DISABLED 1058

#define MAX_STARTED 64

typedef struct {
    int32_t dwEventType;
    int32_t dwRestorePtType;
    uint64_t llSequenceNumber;
    char szDescription[256];
} RESTOREPOINTINFO;

#pragma pack(push, 4)
typedef struct {
    uint32_t nStatus;
    uint64_t llSequenceNumber;
} SMGRSTATUS;
#pragma pack(pop)

static uint64_t next_sequence = 1;
static uint64_t started[MAX_STARTED];
static int started_count = 0;

static int find_started(uint64_t sequence)
{
    for (int i = 0; i < started_count; i++)
        if (started[i] == sequence)
            return i;
    return -1;
}

static void drop_started(int index)
{
    started[index] = started[--started_count];
}

static int fail(SMGRSTATUS *status, uint32_t code)
{
    status->nStatus = code;
    return 0;
}

int SRSetRestorePoint(RESTOREPOINTINFO *info, SMGRSTATUS *status)
{
    const char *path = getenv("SRCLIENT_RESTORE_LIST");
    if (path == NULL || *path == '\0')
        return fail(status, ERROR_SERVICE_DISABLED);

    if (info->dwEventType == BEGIN_SYSTEM_CHANGE) {
        if (started_count == MAX_STARTED)
            return fail(status, ERROR_INVALID_DATA);
        started[started_count++] = next_sequence;
        status->llSequenceNumber = next_sequence++;
        status->nStatus = ERROR_SUCCESS;
        return 1;
    }

    if (info->dwEventType != END_SYSTEM_CHANGE)
        return fail(status, ERROR_INVALID_DATA);

    int index = find_started(info->llSequenceNumber);
    if (index < 0)
        return fail(status, ERROR_INVALID_DATA);

    FILE *list = fopen(path, "a");
    if (list == NULL)
        return fail(status, ERROR_WRITE_FAULT);
    int written = fprintf(list, "%llu\t%d\t%.256s\n", (unsigned long long)info->llSequenceNumber,
                          (int)info->dwRestorePtType, info->szDescription);
    if (fclose(list) != 0 || written < 0)
        return fail(status, ERROR_WRITE_FAULT);

    drop_started(index);
    status->llSequenceNumber = info->llSequenceNumber;
    status->nStatus = ERROR_SUCCESS;
    return 1;
}

int SRRemoveRestorePoint(uint32_t sequence)
{
    int index = find_started((uint64_t)sequence);
    if (index < 0)
        return 0;
    drop_started(index);
    return 1;
}
