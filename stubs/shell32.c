/*
 * Stand-in for Windows' shell32 SHGetFileInfo, for running under Mono on Linux: whatever the path,
 * it hands back a blank 16x16 icon made through libgdiplus (an HICON as Mono's System.Drawing
 * takes one). The caller frees it with DestroyIcon (stubs/user32.c).
 */
#include <stdint.h>
#include <string.h>

#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

typedef struct {
    uint32_t GdiplusVersion;
    void *DebugEventCallback;
    int32_t SuppressBackgroundThread;
    int32_t SuppressExternalCodecs;
} GdiplusStartupInput;

/* SHFILEINFO with ANSI strings, as CharSet.Auto marshals it under Mono. */
typedef struct {
    void *hIcon;
    int32_t iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

extern int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
extern int GdipCreateHICONFromBitmap(void *bitmap, void **hicon);
extern int GdipDisposeImage(void *image);

intptr_t SHGetFileInfo(const char *path, uint32_t file_attributes, SHFILEINFO *info, uint32_t info_size, uint32_t flags)
{
    static uintptr_t token;
    GdiplusStartupInput input = { 1, 0, 0, 0 };
    void *bitmap = 0;
    void *icon = 0;

    memset(info, 0, sizeof *info);
    if (!token && GdiplusStartup(&token, &input, 0) != 0)
        return 0;
    if (GdipCreateBitmapFromScan0(16, 16, 0, PIXEL_FORMAT_32BPP_ARGB, 0, &bitmap) != 0)
        return 0;
    int status = GdipCreateHICONFromBitmap(bitmap, &icon);
    GdipDisposeImage(bitmap);
    if (status != 0)
        return 0;
    info->hIcon = icon;
    return 1;
}
