/*
 * Stand-in for the Windows functions that MeltaTor calls by P/Invoke (user32.dll, Gdi32.dll),
 * which do not exist under Mono on Linux. src/App.config maps those DLL names here with <dllmap>.
 * CreateRoundRectRgn builds a real rounded-rectangle region through libgdiplus (the handle is a
 * GpRegion*, which Region.FromHrgn accepts under Mono); the window functions do nothing.
 */
#include <stdint.h>

typedef void GpPath;
typedef void GpRegion;

extern int GdipCreatePath(int fillMode, GpPath **path);
extern int GdipAddPathArcI(GpPath *path, int x, int y, int width, int height, float startAngle, float sweepAngle);
extern int GdipAddPathRectangleI(GpPath *path, int x, int y, int width, int height);
extern int GdipClosePathFigure(GpPath *path);
extern int GdipCreateRegionPath(GpPath *path, GpRegion **region);
extern int GdipDeletePath(GpPath *path);

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
    GpPath *path = 0;
    GpRegion *region = 0;
    int w = right - left, h = bottom - top;
    int ew = widthEllipse < w ? widthEllipse : w, eh = heightEllipse < h ? heightEllipse : h;

    if (GdipCreatePath(0, &path) != 0)
        return 0;
    if (ew <= 1 || eh <= 1) {
        GdipAddPathRectangleI(path, left, top, w, h);
    } else {
        GdipAddPathArcI(path, left, top, ew, eh, 180, 90);
        GdipAddPathArcI(path, right - ew, top, ew, eh, 270, 90);
        GdipAddPathArcI(path, right - ew, bottom - eh, ew, eh, 0, 90);
        GdipAddPathArcI(path, left, bottom - eh, ew, eh, 90, 90);
        GdipClosePathFigure(path);
    }
    GdipCreateRegionPath(path, &region);
    GdipDeletePath(path);
    return region;
}

int ReleaseCapture(void)
{
    return 1;
}

intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

int GetClassLong(void *hWnd, int index)
{
    return 0;
}

int SetClassLong(void *hWnd, int index, int newLong)
{
    return 0;
}
