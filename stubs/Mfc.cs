using System.IO;
using System.Runtime.InteropServices;

// Stand-in for MFC and ATL: CWnd and CDialog over the window table, message maps and their dispatch,
// dialog creation from a template, CString, and CArchive over a memory buffer.
internal partial class Module1 {
	internal static int MainWindow, Foreground;
	static unsafe CRuntimeClass* dialogClass, dialogExClass;

	static unsafe Window WindowOf(void* wnd) => Windows[*(int*)((nint)wnd + 32L)];
	internal static unsafe CWnd* GetDlgItem(CWnd* self, int nID) {
		int parent = *(int*)((nint)self + 32L);
		foreach (Window w in Windows) if (w != null && w.Parent == parent && w.Id == nID) return (CWnd*)w.Object;
		return null;
	}
	internal static unsafe void EnableWindow(CWnd* self, int bEnable) => WindowOf(self).Enabled = bEnable != 0;
	internal static unsafe void DialogOnOK(CDialog* self) => EndDialog(self, 1);
	internal static unsafe void DialogOnCancel(CDialog* self) => EndDialog(self, 2);
	internal static unsafe void EndDialog(CDialog* self, int nResult) {
		Window w = WindowOf(self);
		w.Result = nResult;
		w.Ended = true;
	}
	// CWnd::Default: there is no default window procedure behind the stand-in.
	internal static unsafe void WndDefault(CWnd* self) {
	}
	internal static unsafe CWnd* AfxGetMainWnd() => (CWnd*)Windows[MainWindow].Object;
	internal static unsafe void SetForegroundWindow(CWnd* self) => Foreground = *(int*)((nint)self + 32L);
	// CDataExchange { save flag 0, dialog 4 }: the member object takes the control's handle.
	internal static unsafe void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl) {
		Window control = WindowOf(GetDlgItem(*(CWnd**)((nint)pDX + 4L), nIDC));
		control.Object = (nint)rControl;
		*(int*)((nint)rControl + 32L) = control.Handle;
	}
	// CDialog::OnInitDialog: UpdateData(FALSE) through the class's DoDataExchange.
	internal static unsafe int DialogOnInitDialog(CDialog* self) {
		int* dx = stackalloc int[] { 0, (int)self };
		((delegate*<void*, CDataExchange*, void>)WindowOf(self).DoDataExchange)(self, (CDataExchange*)dx);
		return 1;
	}

	// CRuntimeClass { message map 0 }. CDialog's map closes on IDOK and IDCANCEL; CDialogEx adds nothing.
	internal static unsafe CRuntimeClass* DialogGetThisClass() => dialogClass != null ? dialogClass : dialogClass = RuntimeClass(MessageMap(null,
		273, 0, 1, (nint)(delegate*<CDialog*, void>)&DialogOnOK,
		273, 0, 2, (nint)(delegate*<CDialog*, void>)&DialogOnCancel));
	internal static unsafe CRuntimeClass* DialogExGetThisClass() => dialogExClass != null ? dialogExClass : dialogExClass = RuntimeClass(MessageMap(DialogGetThisClass()));
	static unsafe CRuntimeClass* RuntimeClass(AFX_MSGMAP* map) {
		var c = (CRuntimeClass*)@new((uint)sizeof(CRuntimeClass));
		*(AFX_MSGMAP**)c = map;
		return c;
	}
	// AFX_MSGMAP { base map 0, entries 4 }; an entry { message, code, id, last id, signature, handler },
	// given here as (message, code, id, handler); the zeroed last one ends the map.
	internal static unsafe AFX_MSGMAP* MessageMap(CRuntimeClass* baseClass, params nint[] entries) {
		int* map = (int*)@new((uint)(8 + 6 * (entries.Length + 4)));
		map[0] = baseClass == null ? 0 : *(int*)baseClass;
		map[1] = (int)(map + 2);
		for (int i = 0; i < entries.Length; i += 4) {
			int* entry = map + 2 + i / 4 * 6;
			entry[0] = (int)entries[i];
			entry[1] = (int)entries[i + 1];
			entry[2] = entry[3] = (int)entries[i + 2];
			entry[4] = 1;
			entry[5] = (int)entries[i + 3];
		}
		return (AFX_MSGMAP*)map;
	}
	static unsafe int* FindEntry(nint map, uint message, int code, int id) {
		for (; map != 0; map = *(int*)map)
			for (int* entry = *(int**)(map + 4); entry[4] != 0; entry += 6)
				if (entry[0] == message && entry[1] == code && entry[2] <= id && id <= entry[3]) return entry;
		return null;
	}
	// CWnd::OnNotify: the WM_NOTIFY entry for the block's code and idFrom.
	internal static unsafe int WndOnNotify(CWnd* self, uint wParam, int lParam, int* pResult) {
		int* entry = FindEntry(WindowOf(self).Map, 78u, ((int*)lParam)[2], ((int*)lParam)[1]);
		if (entry == null) return 0;
		((delegate*<void*, tagNMHDR*, int*, void>)entry[5])(self, (tagNMHDR*)lParam, pResult);
		return 1;
	}
	// A message to a dialog, with its arguments unpacked from wParam and lParam as Windows packs them.
	static unsafe int Dispatch(Window w, uint message, uint wParam, int lParam) {
		void* self = (void*)w.Object;
		int result = 0;
		if (message == 78u) {
			if (w.OnNotify != 0) ((delegate*<void*, uint, int, int*, int>)w.OnNotify)(self, wParam, lParam, &result);
			else WndOnNotify((CWnd*)self, wParam, lParam, &result);
			return result;
		}
		int* entry = message == 273u ? FindEntry(w.Map, message, (int)(wParam >> 16), (int)(wParam & 65535u)) : FindEntry(w.Map, message, 0, 0);
		if (entry == null) return 0;
		switch (message) {
		case 273u: ((delegate*<void*, void>)entry[5])(self); break;
		case 276u:
		case 277u: ((delegate*<void*, uint, uint, CScrollBar*, void>)entry[5])(self, wParam & 65535u, wParam >> 16, null); break;
		case 522u:
			int* pt = stackalloc int[] { (short)lParam, lParam >> 16 };
			result = ((delegate*<void*, uint, short, CPoint, int>)entry[5])(self, wParam & 65535u, (short)(wParam >> 16), *(CPoint*)pt);
			break;
		case 5u: ((delegate*<void*, uint, int, int, void>)entry[5])(self, wParam, lParam & 65535, lParam >> 16); break;
		}
		return result;
	}
	// A dialog of a class from its template { width, height, then each control's id and style };
	// the class hands over its virtual functions as its vtable would (null: CDialog's own).
	internal static unsafe T* CreateDialog<T>(int[] template, delegate*<T*, AFX_MSGMAP*> getMessageMap, delegate*<T*, CDataExchange*, void> doDataExchange,
		delegate*<T*, int> onInitDialog, delegate*<T*, uint, int, int*, int> onNotify) where T : unmanaged {
		var self = (T*)@new((uint)sizeof(T));
		Window w = Windows[NewWindow(MainWindow, 0, self)];
		w.Map = (nint)getMessageMap(self);
		w.DoDataExchange = (nint)doDataExchange;
		w.OnNotify = (nint)onNotify;
		for (int i = 2; i < template.Length; i += 2) {
			Window control = Windows[NewWindow(w.Handle, template[i], @new((uint)sizeof(CWnd)))];
			control.PasswordChar = (template[i + 1] & 32) != 0 ? '*' : 0;
			control.Enabled = (template[i + 1] & 134217728) == 0;
		}
		if (onInitDialog != null) onInitDialog(self);
		else DialogOnInitDialog((CDialog*)self);
		return self;
	}

	// CString: a pointer to NUL-ended ANSI text on the heap; 0 is the empty string.
	internal static unsafe string CStringGet(ATL.CString* self) => *(nint*)self == 0 ? "" : Marshal.PtrToStringAnsi(*(nint*)self);
	internal static unsafe void CStringSet(ATL.CString* self, string text) {
		CStringDestruct(self);
		*(nint*)self = text.Length == 0 ? 0 : Marshal.StringToHGlobalAnsi(text);
	}
	internal static unsafe void CStringDestruct(ATL.CString* self) {
		Marshal.FreeHGlobal(*(nint*)self);
		*(nint*)self = 0;
	}
	internal static unsafe ATL.CString* CStringAssign(ATL.CString* self, ATL.CString* stringSrc) {
		CStringSet(self, CStringGet(stringSrc));
		return self;
	}

	// CArchive { buffer 0, size 4, position 8 }: ints as 4 bytes little-endian; past the end, end of file.
	internal static unsafe void ArchiveConstruct(CArchive* self, byte* buffer, int size) {
		int* archive = (int*)self;
		archive[0] = (int)buffer;
		archive[1] = size;
		archive[2] = 0;
	}
	static unsafe int* ArchiveNext(CArchive* self) {
		int* archive = (int*)self;
		if (archive[2] + 4 > archive[1]) throw new EndOfStreamException();
		archive[2] += 4;
		return (int*)(archive[0] + archive[2] - 4);
	}
	internal static unsafe CArchive* ArchiveReadLong(CArchive* self, int* i) {
		*i = *ArchiveNext(self);
		return self;
	}
	internal static unsafe CArchive* ArchiveWriteLong(CArchive* self, int i) {
		*ArchiveNext(self) = i;
		return self;
	}
}
