/*
 * Stand-in for coredll.dll, the Windows CE core library: only SHGetFileInfo, the shell's icon
 * lookup that CommonFunc calls, and DestroyIcon, which frees the icon it answered. Built as
 * libcoredll.so, where Mono finds it by the DllImport's name. Every file gets a blank icon:
 * under Mono an icon handle is a libgdiplus bitmap.
 */
#include <stddef.h>
#include <stdint.h>

#define SHGFI_SMALLICON 0x1
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

/* The start of CommonFunc's SHFILEINFO; the rest is left as it is. */
typedef struct
{
	void *hIcon;
	void *iIcon;
	uint32_t dwAttributes;
} SHFILEINFO;

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format,
	uint8_t *scan0, void **bitmap);
extern int GdipDisposeImage(void *image);

/* Puts a blank icon, 16 pixels for SHGFI_SMALLICON, else 32, into hIcon. */
void *SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, SHFILEINFO *psfi,
	uint32_t cbFileInfo, uint32_t uFlags)
{
	int size = (uFlags & SHGFI_SMALLICON) ? 16 : 32;
	void *bitmap = NULL;
	if (GdipCreateBitmapFromScan0(size, size, 0, PIXEL_FORMAT_32BPP_ARGB, NULL, &bitmap) != 0)
		return NULL;
	psfi->hIcon = bitmap;
	return (void *)1;
}

/* Frees an icon that SHGetFileInfo answered; nonzero on success. */
int DestroyIcon(void *hIcon)
{
	return GdipDisposeImage(hIcon) == 0;
}
