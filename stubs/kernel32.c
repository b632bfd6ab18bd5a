/*
 * Stand-in for the parts of Windows' kernel32 that NTFSLogParser calls (raw volume access), for
 * running under Mono on Linux. A volume \\.\X: is the image file that the environment variable
 * NTFS_VOLUMES names for letter X, e.g. NTFS_VOLUMES="E=/tmp/e.img;F=/tmp/f.img".
 * Handles are small numbers, as on Windows; INVALID_HANDLE_VALUE is -1.
 */
#define _FILE_OFFSET_BITS 64
#include <ctype.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define MAX_HANDLES 64
#define INVALID_HANDLE_VALUE ((intptr_t)-1)
#define INVALID_SET_FILE_POINTER 0xFFFFFFFFu
#define IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS 0x00560000u

typedef int32_t BOOL;

typedef struct {
    uint32_t DiskNumber;
    int64_t StartingOffset;
    int64_t ExtentLength;
} DISK_EXTENT;

typedef struct {
    uint32_t NumberOfDiskExtents;
    DISK_EXTENT Extents[1];
} VOLUME_DISK_EXTENTS;

static int g_fds[MAX_HANDLES];
static int g_used[MAX_HANDLES];

static int fd_of(intptr_t handle)
{
    if (handle < 1 || handle > MAX_HANDLES || !g_used[handle - 1])
        return -1;
    return g_fds[handle - 1];
}

/* Copies the image path that NTFS_VOLUMES names for the letter into path; 0 when none. */
static int image_path(char letter, char *path, size_t size)
{
    const char *p = getenv("NTFS_VOLUMES");
    while (p && *p) {
        const char *end = strchr(p, ';');
        size_t len = end ? (size_t)(end - p) : strlen(p);
        if (len > 2 && p[1] == '=' && toupper((unsigned char)p[0]) == toupper((unsigned char)letter) && len - 2 < size) {
            memcpy(path, p + 2, len - 2);
            path[len - 2] = '\0';
            return 1;
        }
        p = end ? end + 1 : NULL;
    }
    return 0;
}

intptr_t CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security,
                     uint32_t disposition, uint32_t flags, void *template_file)
{
    char path[4096];
    /* Only \\.\X: is known. */
    if (!name || name[0] != '\\' || name[1] != '\\' || name[2] != '.' || name[3] != '\\' || name[5] != ':' || name[6] != 0)
        return INVALID_HANDLE_VALUE;
    if (name[4] > 127 || !image_path((char)name[4], path, sizeof path))
        return INVALID_HANDLE_VALUE;
    for (int i = 0; i < MAX_HANDLES; i++) {
        if (!g_used[i]) {
            int fd = open(path, O_RDONLY);
            if (fd < 0)
                return INVALID_HANDLE_VALUE;
            g_fds[i] = fd;
            g_used[i] = 1;
            return i + 1;
        }
    }
    return INVALID_HANDLE_VALUE;
}

BOOL CloseHandle(intptr_t handle)
{
    int fd = fd_of(handle);
    if (fd < 0)
        return 0;
    close(fd);
    g_used[handle - 1] = 0;
    return 1;
}

BOOL ReadFile(intptr_t handle, void *buffer, uint32_t to_read, uint32_t *read_count, void *overlapped)
{
    int fd = fd_of(handle);
    if (read_count)
        *read_count = 0;
    if (fd < 0 || !buffer)
        return 0;
    ssize_t n = read(fd, buffer, to_read);
    if (n < 0)
        return 0;
    if (read_count)
        *read_count = (uint32_t)n;
    return 1;
}

/* The 64-bit distance is the low part plus, when given, the high part through the pointer. */
uint32_t SetFilePointer(intptr_t handle, int32_t distance_low, int32_t *distance_high, uint32_t method)
{
    int fd = fd_of(handle);
    int whence = method == 0 ? SEEK_SET : method == 1 ? SEEK_CUR : -1;
    if (fd < 0 || whence < 0)
        return INVALID_SET_FILE_POINTER;
    int64_t distance = distance_high ? (int64_t)(((uint64_t)(uint32_t)*distance_high << 32) | (uint32_t)distance_low)
                                     : (int64_t)distance_low;
    off_t pos = lseek(fd, (off_t)distance, whence);
    if (pos < 0)
        return INVALID_SET_FILE_POINTER;
    if (distance_high)
        *distance_high = (int32_t)((uint64_t)pos >> 32);
    return (uint32_t)pos;
}

/* Only IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS: one extent, the whole image. */
BOOL DeviceIoControl(intptr_t handle, uint32_t code, void *in_buffer, uint32_t in_size, void *out_buffer,
                     uint32_t out_size, uint32_t *bytes_returned, void *overlapped)
{
    struct stat st;
    int fd = fd_of(handle);
    if (fd < 0 || code != IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS || !out_buffer || out_size < sizeof(VOLUME_DISK_EXTENTS) || fstat(fd, &st) != 0)
        return 0;
    VOLUME_DISK_EXTENTS *extents = (VOLUME_DISK_EXTENTS *)out_buffer;
    memset(extents, 0, sizeof *extents);
    extents->NumberOfDiskExtents = 1;
    extents->Extents[0].ExtentLength = (int64_t)st.st_size;
    if (bytes_returned)
        *bytes_returned = sizeof *extents;
    return 1;
}

/* "E:\" NUL "F:\" NUL NUL for the letters NTFS_VOLUMES names; returns the length without the last NUL. */
uint32_t GetLogicalDriveStringsW(uint32_t buffer_length, uint16_t *buffer)
{
    const char *p = getenv("NTFS_VOLUMES");
    uint32_t count = 0;
    uint16_t out[26 * 4 + 1];
    while (p && *p && count < 26 * 4) {
        if (isalpha((unsigned char)p[0]) && p[1] == '=') {
            out[count++] = (uint16_t)toupper((unsigned char)p[0]);
            out[count++] = ':';
            out[count++] = '\\';
            out[count++] = 0;
        }
        p = strchr(p, ';');
        p = p ? p + 1 : NULL;
    }
    if (count + 1 > buffer_length)
        return count + 1;
    memcpy(buffer, out, count * sizeof(uint16_t));
    buffer[count] = 0;
    return count;
}
