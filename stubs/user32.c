/*
 * Stand-in for Windows' user32 DestroyIcon, for running under Mono on Linux: frees an icon that
 * stubs/shell32.c made through libgdiplus.
 */
#include <stdint.h>

extern int GdipDisposeImage(void *image);

int32_t DestroyIcon(void *icon)
{
    return icon && GdipDisposeImage(icon) == 0;
}
