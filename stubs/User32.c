/* Stand-in for User32.dll's GetDC and ReleaseDC on X11: a libgdiplus Graphics for an X window. */
#include <X11/Xlib.h>

int GdipCreateFromXDrawable_linux(Drawable, Display *, void **);
int GdipDeleteGraphics(void *);

static Display *display;

void *GetDC(Window window)
{
	void *graphics = 0;
	if (!display)
		display = XOpenDisplay(0);
	GdipCreateFromXDrawable_linux(window ? window : DefaultRootWindow(display), display, &graphics);
	return graphics;
}

int ReleaseDC(Window window, void *graphics)
{
	return GdipDeleteGraphics(graphics) == 0;
}
