/*
 * Stand-in for the Windows API (user32.dll) under Mono: the five user32 calls of EvteVia, which
 * Mono's own libMonoSupportW lacks or leaves without effect, done with Xlib and libgdiplus on the
 * X window behind a handle.
 * EvteVia.dll.config maps user32 and User32.dll here. On Mono a control's Handle is its client
 * X window; the parent of that window holds the frame (the non-client area).
 */
#include <X11/Xlib.h>

typedef void GpGraphics;
int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, GpGraphics **graphics);
int GdipDeleteGraphics(GpGraphics *graphics);

#define WM_NCPAINT			0x85
#define SWP_FRAMECHANGED	0x20

static Display *display;

static Display *open_display(void)
{
	if (!display)
		display = XOpenDisplay(NULL);
	return display;
}

/* The window of the whole control, frame included: the parent of the client window. */
static Window whole_window(Window client)
{
	Window root, parent, *children;
	unsigned int count;

	if (!XQueryTree(display, client, &root, &parent, &children, &count))
		return client;
	if (children)
		XFree(children);
	return parent == root ? client : parent;
}

/* Mono sends WM_NCPAINT on an expose only after its own handler has painted the previous one,
 * which a control that paints its frame itself skips; so the message is posted the way Mono
 * posts one between threads: a client message of its _SWF_PostMessageAtom to the window. */
static void post_message(Window client, long msg)
{
	XEvent event = { 0 };

	if (!open_display())
		return;
	event.xclient.type = ClientMessage;
	event.xclient.window = whole_window(client);
	event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
	event.xclient.format = 32;
	event.xclient.data.l[0] = client;
	event.xclient.data.l[1] = msg;
	XSendEvent(display, event.xclient.window, False, NoEventMask, &event);
	XFlush(display);
}

void *GetWindowDC(void *hwnd)
{
	GpGraphics *graphics = NULL;

	if (!open_display())
		return NULL;
	GdipCreateFromXDrawable_linux(whole_window((Window)hwnd), display, &graphics);
	return graphics;
}

int ReleaseDC(void *hwnd, void *hdc)
{
	if (!hdc)
		return 0;
	GdipDeleteGraphics(hdc);
	XSync(display, False);
	return 1;
}

int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned int flags)
{
	if (flags & SWP_FRAMECHANGED)
		post_message((Window)hwnd, WM_NCPAINT);
	return 1;
}

void *SendMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
	if (msg == WM_NCPAINT)
		post_message((Window)hwnd, WM_NCPAINT);
	return 0;
}

/* The client window of the top-level window that has the input focus; with the focus at
 * PointerRoot, as under X with no window manager, that is the one under the pointer. */
void *GetForegroundWindow(void)
{
	Window root, parent, child, focus, *children;
	unsigned int count, mask;
	int revert, rx, ry, x, y;

	if (!open_display())
		return 0;
	root = DefaultRootWindow(display);
	XGetInputFocus(display, &focus, &revert);
	if (focus == None || focus == PointerRoot)
		XQueryPointer(display, root, &root, &focus, &rx, &ry, &x, &y, &mask);
	while (focus != None && XQueryTree(display, focus, &root, &parent, &children, &count)) {
		if (parent == root) {
			child = count > 0 ? children[0] : focus;
			if (children)
				XFree(children);
			return (void *)child;
		}
		if (children)
			XFree(children);
		focus = parent;
	}
	return 0;
}
