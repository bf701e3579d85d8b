using System;

// Stand-in for the scroll helper of the scrollable dialogs, in native memory as
// { display cx, cy; page cx, cy (the client size); position x, y }.
internal partial class Module1 {
	const int ScrollLine = 10;
	internal static unsafe int ScrollHelperNew(int displayWidth, int displayHeight) {
		int* helper = (int*)@new(24u);
		helper[0] = displayWidth;
		helper[1] = displayHeight;
		return (int)helper;
	}
	internal static unsafe void ScrollHelperOnHScroll(int helper, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => Scroll((int*)helper, 0, nSBCode, (int)nPos);
	internal static unsafe void ScrollHelperOnVScroll(int helper, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => Scroll((int*)helper, 1, nSBCode, (int)nPos);
	// A wheel notch (120) scrolls three lines.
	internal static unsafe int ScrollHelperOnMouseWheel(int helper, uint nFlags, short zDelta, CPoint pt) {
		ScrollTo((int*)helper, 1, ((int*)helper)[5] - zDelta / 120 * 3 * ScrollLine);
		return 1;
	}
	internal static unsafe void ScrollHelperOnSize(int helper, uint nType, int cx, int cy) {
		int* h = (int*)helper;
		h[2] = cx;
		h[3] = cy;
		ScrollTo(h, 0, h[4]);
		ScrollTo(h, 1, h[5]);
	}
	// Codes: line up/down, page up/down, thumb position/track, top, bottom; end-scroll moves nothing.
	static unsafe void Scroll(int* h, int axis, uint code, int pos) {
		int now = h[4 + axis], page = h[2 + axis];
		int[] moved = { now - ScrollLine, now + ScrollLine, now - page, now + page, pos, pos, 0, int.MaxValue, now };
		ScrollTo(h, axis, moved[Math.Min(code, 8u)]);
	}
	static unsafe void ScrollTo(int* h, int axis, int pos) => h[4 + axis] = Math.Max(0, Math.Min(pos, h[axis] - h[2 + axis]));
}
