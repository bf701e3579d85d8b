using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Stand-in for Windows' window manager (user32): windows live in a table, the handle is the index (0 is
// none); a list view holds its columns and rows, and tells its parent of changes as a real one does.
internal partial class Module1 {
	internal sealed class Window {
		internal int Handle, Id, Parent, Check, PasswordChar, Repaints, Result;
		internal bool Enabled = true, Redraw = true, Ended;
		internal nint Object, Map, DoDataExchange, OnNotify;
		internal readonly List<string> Headers = new List<string>();
		internal readonly List<int> Widths = new List<int>();
		internal readonly List<ListItem> Items = new List<ListItem>();
	}
	internal sealed class ListItem {
		internal readonly List<string> Texts = new List<string>();
		internal int State;
	}
	internal static readonly List<Window> Windows = new List<Window> { null };

	// Adds a window whose CWnd object gets the handle at 32.
	internal static unsafe int NewWindow(int parent, int id, void* obj) {
		Windows.Add(new Window { Handle = Windows.Count, Parent = parent, Id = id, Object = (nint)obj });
		return *(int*)((nint)obj + 32L) = Windows.Count - 1;
	}
	internal static int InvalidateRect(int hWnd, int lpRect, int bErase) {
		Windows[hWnd].Repaints++;
		return 1;
	}
	internal static unsafe int SendMessageA(int hWnd, uint Msg, uint wParam, int lParam) {
		Window w = Windows[hWnd];
		int* p = (int*)lParam;
		int i = (int)wParam;
		switch (Msg) {
		case 240: return w.Check;
		case 241: w.Check = i; return 0;
		case 204: w.PasswordChar = i; return 0;
		case 11: w.Redraw = i != 0; return 0;
		case 4105: w.Items.Clear(); return 1;
		case 4124:
			if (i >= w.Headers.Count) return 0;
			w.Headers.RemoveAt(i);
			w.Widths.RemoveAt(i);
			foreach (ListItem item in w.Items) if (i < item.Texts.Count) item.Texts.RemoveAt(i);
			return 1;
		case 4125: return i < w.Widths.Count ? w.Widths[i] : 0;
		case 4126:
			// As after a user's drag, the header (id 0) tells the list's parent.
			w.Widths[i] = lParam;
			ListNotify(w, 0, -301, i, 0, 0);
			return 1;
		case 4123:
			// LVCOLUMNA { mask, fmt, cx 8, pszText 12 }.
			i = Math.Min(i, w.Headers.Count);
			w.Headers.Insert(i, Marshal.PtrToStringAnsi((IntPtr)p[3]));
			w.Widths.Insert(i, p[2]);
			return i;
		case 4103:
			// LVITEMA { mask, iItem 4, iSubItem 8, state 12, stateMask 16, pszText 20 }.
			i = Math.Min(p[1], w.Items.Count);
			w.Items.Insert(i, new ListItem { State = p[3] & p[4] });
			SetItemText(w.Items[i], 0, p[5]);
			return i;
		case 4142: SetItemText(w.Items[i], p[2], p[5]); return 1;
		case 4139: {
			// A change of the state-image bits (61440) is asked of the parent first; 1 refuses it.
			ListItem item = w.Items[i];
			int old = item.State, state = old & ~p[4] | p[3] & p[4];
			bool image = ((state ^ old) & 61440) != 0;
			if (image && ListNotify(w, w.Id, -100, i, state, old) == 1) return 0;
			item.State = state;
			if (image) ListNotify(w, w.Id, -101, i, state, old);
			return 1;
		}
		default: return Dispatch(w, Msg, wParam, lParam);
		}
	}
	static void SetItemText(ListItem item, int subItem, int text) {
		while (item.Texts.Count <= subItem) item.Texts.Add("");
		item.Texts[subItem] = Marshal.PtrToStringAnsi((IntPtr)text);
	}
	// WM_NOTIFY to the list's parent with an NMLISTVIEW { hdr, item 12, subitem 16, new 20, old 24, changed 28 }.
	static unsafe int ListNotify(Window list, int idFrom, int code, int item, int newState, int oldState) {
		int* block = stackalloc int[] { list.Handle, idFrom, code, item, 0, newState, oldState, 8 };
		return SendMessageA(list.Parent, 78u, (uint)idFrom, (int)block);
	}
}
