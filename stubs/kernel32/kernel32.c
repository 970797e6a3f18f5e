/*
 * Stand-in for Windows' Kernel32.dll, which Linux does not have. It holds only
 * GetSystemTimePreciseAsFileTime, the one function that meldaVan.Common's DateTime2 imports:
 * the current UTC time as a FILETIME, a count of 100 ns intervals since 1601-01-01, read from
 * clock_gettime(CLOCK_REALTIME). tests/UnitTests builds it with gcc next to its own output.
 */
#include <stdint.h>
#include <time.h>

/* Seconds from 1601-01-01 to the Unix epoch, 1970-01-01. */
#define EPOCH_DIFFERENCE 11644473600ULL

typedef struct
{
    uint32_t dwLowDateTime;
    uint32_t dwHighDateTime;
} FILETIME;

void GetSystemTimePreciseAsFileTime(FILETIME *fileTime)
{
    struct timespec now;
    clock_gettime(CLOCK_REALTIME, &now);
    uint64_t ticks = ((uint64_t)now.tv_sec + EPOCH_DIFFERENCE) * 10000000ULL + (uint64_t)now.tv_nsec / 100;
    fileTime->dwLowDateTime = (uint32_t)ticks;
    fileTime->dwHighDateTime = (uint32_t)(ticks >> 32);
}
