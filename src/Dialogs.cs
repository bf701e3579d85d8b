// The dialogs' templates, message maps and OnInitDialog.
internal partial class Module1 {
	// A template: the dialog's size, then each control's id and style (32 a password edit, 134217728 disabled).
	internal static readonly int[] ImageClassTemplate = { 640, 480, 1, 0, 2, 0 };
	/// <summary>
	/// CreateDialog reads the id/style pairs two at a time from index 2; ids 1 and 2 are the ones
	/// CDialog's own map closes on.
	/// </summary>
	internal static readonly int[] ImagePayrollDataTemplate = { 640, 480, 1, 0, 2, 0 };
	/// <summary>
	/// 1002 carries the disabled style, so CreateDialog creates it with Enabled false.
	/// </summary>
	internal static readonly int[] LodgeTemplate = { 640, 480, 1010, 0, 1072, 0, 1049, 0, 1002, 134217728, 1, 0, 2, 0 };
	internal static readonly int[] ReplacementTemplate = { 640, 480, 1, 0, 2, 0 };
	/// <summary>
	/// 1058 and 1060 carry style 32, so CreateDialog gives them the password char '*'.
	/// </summary>
	internal static readonly int[] UserAddTemplate = { 640, 480, 1058, 32, 1060, 32, 1061, 0, 1, 0, 2, 0 };
	/// <summary>
	/// Here the password edits are 1058 and 1003.
	/// </summary>
	internal static readonly int[] UserEditorTemplate = { 640, 480, 1058, 32, 1003, 32, 1061, 0, 1, 0, 2, 0 };
	internal static readonly int[] UserManagementTemplate = { 640, 480, 1010, 0, 1, 0, 2, 0 };
	internal static readonly int[] CsvChooseTemplate = { 640, 480, 1006, 0, 1007, 0, 1, 0, 2, 0 };
	internal static readonly int[] CsvTableTemplate = { 640, 480, 1010, 0, 1109, 0, 1110, 0, 1, 0, 2, 0 };

	// Entries: message (273 WM_COMMAND, 78 WM_NOTIFY, 276/277 WM_H/VSCROLL, 522 WM_MOUSEWHEEL, 5 WM_SIZE), code, id, handler.
	internal static unsafe AFX_MSGMAP* ImageClassMessageMap() => MessageMap(ImageClassGetBaseClass(),
		273, 0, 2, (nint)(delegate*<CImageClass*, void>)&ImageClassClose);
	/// <summary>
	/// Has no entries of its own, so FindEntry goes straight on to the base class's map for every
	/// lookup.
	/// </summary>
	internal static unsafe AFX_MSGMAP* ImagePayrollDataMessageMap() => MessageMap(ImagePayrollDataGetBaseClass());
	/// <summary>
	/// Scroll, wheel and size entries use code 0 and id 0, because Dispatch looks up every message
	/// other than WM_COMMAND and WM_NOTIFY with those values. Each handler's pointer type must
	/// match the cast Dispatch applies for its message.
	/// </summary>
	internal static unsafe AFX_MSGMAP* LodgeMessageMap() => MessageMap(LodgeGetBaseClass(),
		273, 0, 1049, (nint)(delegate*<CLodge*, void>)&LodgeOnCheckChanged,
		273, 0, 1, (nint)(delegate*<CLodge*, void>)&LodgeOnOK,
		273, 0, 2, (nint)(delegate*<CLodge*, void>)&LodgeOnCancel,
		276, 0, 0, (nint)(delegate*<CLodge*, uint, uint, CScrollBar*, void>)&LodgeOnHScroll,
		277, 0, 0, (nint)(delegate*<CLodge*, uint, uint, CScrollBar*, void>)&LodgeOnVScroll,
		522, 0, 0, (nint)(delegate*<CLodge*, uint, short, CPoint, int>)&LodgeOnMouseWheel,
		5, 0, 0, (nint)(delegate*<CLodge*, uint, int, int, void>)&LodgeOnSize);
	/// <summary>
	/// Maps only IDCANCEL, so IDOK falls through to the base class's map.
	/// </summary>
	internal static unsafe AFX_MSGMAP* ReplacementMessageMap() => MessageMap(ReplacementGetBaseClass(),
		273, 0, 2, (nint)(delegate*<CReplacement*, void>)&ReplacementOnCancel);
	internal static unsafe AFX_MSGMAP* UserAddMessageMap() => MessageMap(UserAddGetBaseClass(),
		273, 0, 2, (nint)(delegate*<CSTPUserAdd*, void>)&UserAddOnCancel,
		273, 0, 1061, (nint)(delegate*<CSTPUserAdd*, void>)&UserAddShowPasswords);
	internal static unsafe AFX_MSGMAP* UserEditorMessageMap() => MessageMap(UserEditorGetBaseClass(),
		273, 0, 2, (nint)(delegate*<CSTPUserEditor*, void>)&UserEditorOnCancel,
		273, 0, 1061, (nint)(delegate*<CSTPUserEditor*, void>)&UserEditorShowPasswords);
	internal static unsafe AFX_MSGMAP* UserManagementMessageMap() => MessageMap(UserManagementGetBaseClass());
	internal static unsafe AFX_MSGMAP* CsvChooseMessageMap() => MessageMap(CsvChooseGetBaseClass(),
		273, 0, 1006, (nint)(delegate*<CCSVChooseClass*, void>)&CsvChooseOnFirstOption,
		273, 0, 1007, (nint)(delegate*<CCSVChooseClass*, void>)&CsvChooseOnSecondOption,
		273, 0, 1, (nint)(delegate*<CCSVChooseClass*, void>)&CsvChooseOnOK,
		273, 0, 2, (nint)(delegate*<CCSVChooseClass*, void>)&CsvChooseOnCancel);
	/// <summary>
	/// CsvTable passes its own OnNotify to CreateDialog, so Dispatch hands WM_NOTIFY to that
	/// handler and not to WndOnNotify. Entry ids must equal the header's sender id, so the -301
	/// entry matches only id 0.
	/// </summary>
	internal static unsafe AFX_MSGMAP* CsvTableMessageMap() => MessageMap(CsvTableGetBaseClass(),
		78, -2, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListClicked,
		78, -3, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListDoubleClicked,
		78, -5, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListRightClicked,
		78, -100, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListItemChanging,
		78, -101, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListItemChanged,
		78, -108, 1010, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableOnListNotify,
		78, -301, 0, (nint)(delegate*<CCSVTable*, tagNMHDR*, int*, void>)&CsvTableSaveColumnWidths,
		273, 0, 1, (nint)(delegate*<CCSVTable*, void>)&CsvTableClearAndClose,
		273, 0, 2, (nint)(delegate*<CCSVTable*, void>)&CsvTableOnCancel,
		273, 0, 1109, (nint)(delegate*<CCSVTable*, void>)&CsvTableToggleAllColumns,
		273, 0, 1110, (nint)(delegate*<CCSVTable*, void>)&CsvTableReload,
		276, 0, 0, (nint)(delegate*<CCSVTable*, uint, uint, CScrollBar*, void>)&CsvTableOnHScroll,
		277, 0, 0, (nint)(delegate*<CCSVTable*, uint, uint, CScrollBar*, void>)&CsvTableOnVScroll,
		522, 0, 0, (nint)(delegate*<CCSVTable*, uint, short, CPoint, int>)&CsvTableOnMouseWheel,
		5, 0, 0, (nint)(delegate*<CCSVTable*, uint, int, int, void>)&CsvTableOnSize);

	// The scroll helper shows the whole template.
	internal static unsafe int LodgeOnInitDialog(CLodge* self) {
		// CDialog's OnInitDialog runs first, and its DoDataExchange binds the member controls. The
		// helper's display size is 640 by 480 with page 0 until a WM_SIZE, so until then positions
		// clamp to 0 through 640 and 0 through 480.
		DialogOnInitDialog((CDialog*)self);
		*(int*)((nint)self + 448L) = ScrollHelperNew(LodgeTemplate[0], LodgeTemplate[1]);
		// CreateDialog ignores the returned value.
		return 1;
	}
	internal static unsafe int CsvTableOnInitDialog(CCSVTable* self) {
		// The helper pointer at 736 fills the last 4 bytes of the 740-byte CCSVTable, the slot the
		// report reads back.
		DialogOnInitDialog((CDialog*)self);
		*(int*)((nint)self + 736L) = ScrollHelperNew(CsvTableTemplate[0], CsvTableTemplate[1]);
		// openTable is set before LoadCsvFile, so the static already names this dialog while the
		// file loads.
		openTable = self;
		LoadCsvFile();
		return 1;
	}
	/// <summary>
	/// Passes the dialog's handle, read at byte 32, to InvalidateRect.
	/// </summary>
	internal static unsafe void LodgeRepaint(CLodge* self) => InvalidateRect(*(int*)((nint)self + 32L), 0, 1);
}
