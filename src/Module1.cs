/*
 * Holds low-level helpers for an MFC dialog application that read and write fields at fixed byte
 * offsets. These cover date comparisons, red-black tree map iterators, node handling for the
 * employee and user maps, short string copies, and handlers for several dialogs. Dialogs share
 * state through globals such as imagefileloaded, busy, showallcolumns, Finalchose, IsReplacement
 * and SignedIn. For example, ImageClassClose clears imagefileloaded, which later decides whether
 * the CSV table's cancel releases employees and whether its list vetoes item changes. Several
 * dialogs forward scrolling and sizing to a scroll helper whose handle each keeps at a fixed
 * offset. The tree walks below rely on nodes keeping the left child at offset 0, the right child
 * at 8, a sentinel flag byte at 13 and the key/value pair at 16.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	/// <summary>
	/// Returns true only when both dates have status 0 and the left one is earlier; any other
	/// status gives false. In negative OLE dates the time is a positive fraction of a day, so each
	/// value below minus half a second is mirrored about its ceiling to make the ordering linear.
	/// The threshold 5.787037037037037E-06 is 0.5/86400 of a day. Example: -1.25 has ceiling -1 and
	/// becomes -1 - (-0.25) = -0.75, which now sorts between -1 and 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DateLessThan(ATL.COleDateTime* self, ATL.COleDateTime* date) {
		if (*(int*)((nint)self + 8L) == 0 && 0 == *(int*)((nint)date + 8L)) {
			double rightValue;
			double leftValue = *(double*)self;
			double rightCeiling;
			double rightDate;
			double leftCeiling;
			double leftDate;
			// Values at or above zero, and small negatives within half a second of zero, are
			// compared as they are.
			if (leftValue > -5.787037037037037E-06) {
				leftDate = leftValue;
			} else {
				leftCeiling = Math.Ceiling(leftValue);
				leftDate = leftCeiling - (leftValue - leftCeiling);
			}

			rightValue = *(double*)date;
			if (rightValue > -5.787037037037037E-06) {
				rightDate = rightValue;
			} else {
				rightCeiling = Math.Ceiling(rightValue);
				rightDate = rightCeiling - (rightValue - rightCeiling);
			}

			return leftDate < rightDate;
		}

		return false;
	}
	/// <summary>
	/// Mirrors DateLessThan with the same status rule and the same negative-value conversion,
	/// differing only in the final comparison, so unequal or nonzero statuses make both methods
	/// return false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DateGreaterThan(ATL.COleDateTime* self, ATL.COleDateTime* date) {
		if (*(int*)((nint)self + 8L) == 0 && 0 == *(int*)((nint)date + 8L)) {
			double rightValue;
			double leftValue = *(double*)self;
			double rightCeiling;
			double rightDate;
			double leftCeiling;
			double leftDate;
			if (leftValue > -5.787037037037037E-06) {
				leftDate = leftValue;
			} else {
				leftCeiling = Math.Ceiling(leftValue);
				leftDate = leftCeiling - (leftValue - leftCeiling);
			}

			rightValue = *(double*)date;
			if (rightValue > -5.787037037037037E-06) {
				rightDate = rightValue;
			} else {
				rightCeiling = Math.Ceiling(rightValue);
				rightDate = rightCeiling - (rightValue - rightCeiling);
			}

			return leftDate > rightDate;
		}

		return false;
	}
	/// <summary>
	/// Iterators hold a node pointer as their first int, so two iterators differ exactly when they
	/// point at different nodes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEqual(std.EmployeeConstIterator* self, std.EmployeeConstIterator* _Right) => *(int*)self != *(int*)_Right;
	/// <summary>
	/// Advances through the unchecked-iterator overload, which updates the stored node pointer in
	/// place, then returns the same iterator so calls can chain.
	/// </summary>
	internal static unsafe std.EmployeeIterator* IteratorIncrement(std.EmployeeIterator* self) {
		IteratorIncrement((std.EmployeeUncheckedIterator*)self);
		return self;
	}
	/// <summary>
	/// The key/value pair sits 16 bytes into the node, the same offset MapLowerBoundNode reads the
	/// key from and DestroyNode takes the pair from.
	/// </summary>
	internal static unsafe std.EmployeePair* IteratorValue(std.EmployeeIterator* self) => (std.EmployeePair*)(*(int*)self + 16L);
	/// <summary>
	/// Sets the node pointer to zero, giving an iterator that points at no node.
	/// </summary>
	internal static unsafe std.EmployeeIterator* IteratorInit(std.EmployeeIterator* self) {
		*(int*)self = 0;
		return self;
	}
	/// <summary>
	/// The map's first field is its head node, and the end iterator points at that head, so loops
	/// compare against it with IteratorNotEqual.
	/// </summary>
	internal static unsafe std.EmployeeIterator* MapEnd(std.EmployeeMap* self, std.EmployeeIterator* result) {
		*(int*)result = *(int*)self;
		return result;
	}
	/// <summary>
	/// Only the node pointer is stored; the tree argument is not used.
	/// </summary>
	internal static unsafe std.EmployeeUncheckedIterator* IteratorConstruct(std.EmployeeUncheckedIterator* self, std.EmployeeNode* _Pnode, std.EmployeeTree* _Plist) {
		*(int*)self = (int)_Pnode;
		return self;
	}
	/// <summary>
	/// Wraps the node from MapLowerBoundNode, so a search with no key at or above the given one
	/// yields the same value as MapEnd.
	/// </summary>
	internal static unsafe std.EmployeeIterator* MapLowerBound(std.EmployeeMap* self, std.EmployeeIterator* result, int* _Keyval) {
		*(int*)result = (int)MapLowerBoundNode(self, _Keyval);
		return result;
	}
	/// <summary>
	/// Performs a lower-bound walk from the root, which is stored at head+4. While the current node
	/// is not a sentinel, it goes right when the node's key (int at +16) is less than the search
	/// key; otherwise it records the node as the bound and goes left. Example: keys 10, 20, 30
	/// rooted at 20, searching 15. Since 20 is not less, bound becomes 20 and the walk goes to 10;
	/// 10 is less, so it goes right to a sentinel and 20 is returned.
	/// </summary>
	internal static unsafe std.EmployeeNode* MapLowerBoundNode(std.EmployeeMap* self, int* _Keyval) {
		std.EmployeeNode* node;
		std.EmployeeNode* bound = *(std.EmployeeNode**)self;
		node = *(std.EmployeeNode**)((nint)bound + 4L);
		// If the root is itself a sentinel, the loop is skipped and the head, the end position, is
		// returned.
		if (*(sbyte*)((nint)node + 13L) == 0) {
			int key = *(int*)_Keyval;
			do {
				if (*(int*)((nint)node + 16L) < key) {
					node = *(std.EmployeeNode**)((nint)node + 8L);
				} else {
					bound = node;
					node = *(std.EmployeeNode**)node;
				}
			} while (*(sbyte*)((nint)node + 13L) == 0);
		}

		return bound;
	}
	/// <summary>
	/// Frees the node memory only; unlike DestroyNode, it does not run the employee destructor, so
	/// the value must already be destroyed or never built.
	/// </summary>
	internal static unsafe void DeallocateNode(std.EmployeeAllocator* self, std.EmployeeNode* _Pnode) => Deallocate((std.EmployeeNodeAllocator*)self, _Pnode);
	/// <summary>
	/// The employee value lives 8 bytes into the pair, after the int key. It is destroyed before
	/// the node memory is released, because the reverse order would touch freed memory.
	/// </summary>
	internal static unsafe void DestroyNode(std.EmployeeMap* self, std.EmployeeNode* _Newnode) {
		std.EmployeePair* pair = (std.EmployeePair*)((nint)_Newnode + 16L);
		EmployeeDestruct((employee*)((nint)pair + 8));
		Deallocate((std.EmployeeNodeAllocator*)self, _Newnode);
	}
	/// <summary>
	/// Each node takes 320 bytes. Counts above 13421772, which is uint.MaxValue / 320 rounded down,
	/// would overflow the multiply, so the size is forced to uint.MaxValue instead of wrapping to a
	/// small value. Sizes of 4096 bytes or more go to AllocateLarge and smaller ones to new: 1 node
	/// is 320 bytes via new, and 13 nodes are 4160 bytes via AllocateLarge. A count of zero returns
	/// null without allocating.
	/// </summary>
	internal static unsafe std.EmployeeNode* AllocateNodes(std.EmployeeNodeAllocator* self, uint _Count) {
		uint size = _Count * 320u;
		if (13421772u < _Count) {
			size = uint.MaxValue;
		}

		void* memory;
		if (size >= 4096u) {
			memory = AllocateLarge(size);
		} else if (size != 0u) {
			memory = @new(size);
		} else {
			memory = null;
		}

		return (std.EmployeeNode*)memory;
	}
	internal static unsafe void ExceptionDestruct(CException* self) {
	}
	/// <summary>
	/// Reads 4 bytes into the unsigned target through the signed reader, so the bits are stored
	/// unchanged, and returns the archive for chaining.
	/// </summary>
	internal static unsafe CArchive* ArchiveRead(CArchive* self, uint* u) => ArchiveReadLong(self, (int*)u);
	internal static unsafe void CheckSerialDestruct(CCheckSerial* self) {
	}
	/// <summary>
	/// The string keeps its text inline in its first 16 bytes while the capacity (int at +20) is
	/// below 16; otherwise a heap pointer is stored there. The length is the int at +16. The right
	/// side's active text and length are chosen by that rule and passed to the pointer-and-length
	/// append.
	/// </summary>
	internal static unsafe std.basic_string* StringAppend(std.basic_string* self, std.basic_string* _Right) {
		sbyte* text = (sbyte*)_Right;
		if (16u <= (uint)(*(int*)((nint)_Right + 20L))) {
			text = *(sbyte**)_Right;
		}

		return StringAppend(self, text, (uint)(*(int*)((nint)_Right + 16L)));
	}
	/// <summary>
	/// Sets the length to 1, then writes the character and a terminating zero into whichever buffer
	/// is active, inline or heap; either one has room for both bytes, since the inline buffer alone
	/// holds 16.
	/// </summary>
	internal static unsafe std.basic_string* StringAssign(std.basic_string* self, sbyte _Ch) {
		*(int*)((nint)self + 16L) = 1;
		sbyte* text = (sbyte*)self;
		if (16u <= (uint)(*(int*)((nint)self + 20L))) {
			text = *(sbyte**)self;
		}

		*text = _Ch;
		*(sbyte*)((nint)text + 1L) = 0;
		return self;
	}
	/// <summary>
	/// Skips assignment to itself. Otherwise it picks the right side's active buffer and length by
	/// the same inline/heap rule as StringAppend and passes them to the pointer-and-length
	/// overload.
	/// </summary>
	internal static unsafe std.basic_string* StringAssign(std.basic_string* self, std.basic_string* _Right) {
		if ((nint)self != (nint)_Right) {
			sbyte* text = (sbyte*)_Right;
			if (16u <= (uint)(*(int*)((nint)_Right + 20L))) {
				text = *(sbyte**)_Right;
			}

			StringAssign(self, text, (uint)(*(int*)((nint)_Right + 16L)));
		}

		return self;
	}
	/// <summary>
	/// The image dialog reports the plain dialog class as its base, while the image payroll dialog
	/// below reports the extended one.
	/// </summary>
	internal static unsafe CRuntimeClass* ImageClassGetBaseClass() => DialogGetThisClass();
	internal static unsafe void ImageClassDoDataExchange(CImageClass* self, CDataExchange* pDX) {
	}
	internal static unsafe AFX_MSGMAP* ImageClassGetMessageMap(CImageClass* self) => ImageClassMessageMap();
	/// <summary>
	/// Closes the image file and clears imagefileloaded before closing, so CsvTableOnCancel will
	/// then release employees and CsvTableOnListItemChanging stops vetoing changes. The main window
	/// is brought to the foreground before the dialog is cancelled.
	/// </summary>
	internal static unsafe void ImageClassClose(CImageClass* self) {
		CloseImageFile();
		imagefileloaded = 0;
		SetForegroundWindow(AfxGetMainWnd());
		DialogOnCancel((CDialog*)self);
	}
	internal static unsafe CRuntimeClass* ImagePayrollDataGetBaseClass() => DialogExGetThisClass();
	internal static unsafe void ImagePayrollDataDoDataExchange(CImagePayrollData* self, CDataExchange* pDX) {
	}
	internal static unsafe AFX_MSGMAP* ImagePayrollDataGetMessageMap(CImagePayrollData* self) => ImagePayrollDataMessageMap();
	internal static unsafe CRuntimeClass* LodgeGetBaseClass() => DialogGetThisClass();
	/// <summary>
	/// Binds control 1010 to the member at offset 192 and control 1072 to the member at 320.
	/// </summary>
	internal static unsafe void LodgeDoDataExchange(CLodge* self, CDataExchange* pDX) {
		DDX_Control(pDX, 1010, (CWnd*)((nint)self + 192L));
		DDX_Control(pDX, 1072, (CWnd*)((nint)self + 320L));
	}
	internal static unsafe AFX_MSGMAP* LodgeGetMessageMap(CLodge* self) => LodgeMessageMap();
	/// <summary>
	/// Button 1002 is enabled only when checkbox 1049 reports checked and SignedIn is 0. Checked
	/// means BM_GETCHECK (message 240) returns 1. Every other case disables the button, and the
	/// dialog is repainted afterwards. The int 32 bytes into each control object is passed as its
	/// window handle.
	/// </summary>
	internal static unsafe void LodgeOnCheckChanged(CLodge* self) {
		if (SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1049) + 32L), 240u, 0u, 0) == 1) {
			if (SignedIn == 0) {
				EnableWindow(GetDlgItem((CWnd*)self, 1002), 1);
			} else {
				EnableWindow(GetDlgItem((CWnd*)self, 1002), 0);
			}
		} else {
			EnableWindow(GetDlgItem((CWnd*)self, 1002), 0);
		}

		LodgeRepaint(self);
	}
	/// <summary>
	/// Both OK and cancel release the employee data before closing, so the data is dropped
	/// whichever way this dialog ends.
	/// </summary>
	internal static unsafe void LodgeOnOK(CLodge* self) {
		ReleaseEmployees();
		DialogOnOK((CDialog*)self);
	}
	internal static unsafe void LodgeOnCancel(CLodge* self) {
		ReleaseEmployees();
		DialogOnCancel((CDialog*)self);
	}
	/// <summary>
	/// The scroll helper handle is kept at offset 448, and the scroll, wheel and size handlers all
	/// forward to it.
	/// </summary>
	internal static unsafe void LodgeOnHScroll(CLodge* self, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => ScrollHelperOnHScroll(*(int*)((nint)self + 448L), nSBCode, nPos, pScrollBar);
	internal static unsafe void LodgeOnVScroll(CLodge* self, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => ScrollHelperOnVScroll(*(int*)((nint)self + 448L), nSBCode, nPos, pScrollBar);
	internal static unsafe int LodgeOnMouseWheel(CLodge* self, uint nFlags, short zDelta, CPoint pt) => ScrollHelperOnMouseWheel(*(int*)((nint)self + 448L), nFlags, zDelta, pt);
	/// <summary>
	/// Default window handling runs first; the helper then recomputes scrolling for the new size cx
	/// by cy.
	/// </summary>
	internal static unsafe void LodgeOnSize(CLodge* self, uint nType, int cx, int cy) {
		WndDefault((CWnd*)self);
		ScrollHelperOnSize(*(int*)((nint)self + 448L), nType, cx, cy);
	}
	internal static unsafe CRuntimeClass* ReplacementGetBaseClass() => DialogExGetThisClass();
	internal static unsafe void ReplacementDoDataExchange(CReplacement* self, CDataExchange* pDX) {
	}
	internal static unsafe AFX_MSGMAP* ReplacementGetMessageMap(CReplacement* self) => ReplacementMessageMap();

	/// <summary>
	/// Clears IsReplacement before closing, so the flag is 0 after a cancel.
	/// </summary>
	internal static unsafe void ReplacementOnCancel(CReplacement* self) {
		IsReplacement = 0;
		DialogOnCancel((CDialog*)self);
	}

	/// <summary>
	/// Returns at once when copying onto itself. The id is the first int, the one UserGetId reads.
	/// </summary>
	internal static unsafe CSTPUser1* UserAssign(CSTPUser1* self, CSTPUser1* cSource) {
		if ((nint)self == (nint)cSource) {
			return self;
		}

		*(int*)self = *(int*)cSource;
		// Six string members are copied through CStringAssign. The id, two ints and two doubles are copied
		// directly. A new member must be added here too, or assignment will drop it.
		CStringAssign((ATL.CString*)((nint)self + 4L), (ATL.CString*)((nint)cSource + 4L));
		CStringAssign((ATL.CString*)((nint)self + 8L), (ATL.CString*)((nint)cSource + 8L));
		CStringAssign((ATL.CString*)((nint)self + 12L), (ATL.CString*)((nint)cSource + 12L));
		CStringAssign((ATL.CString*)((nint)self + 16L), (ATL.CString*)((nint)cSource + 16L));
		CStringAssign((ATL.CString*)((nint)self + 20L), (ATL.CString*)((nint)cSource + 20L));
		CStringAssign((ATL.CString*)((nint)self + 24L), (ATL.CString*)((nint)cSource + 24L));
		*(int*)((nint)self + 28L) = *(int*)((nint)cSource + 28L);
		*(int*)((nint)self + 32L) = *(int*)((nint)cSource + 32L);
		*(double*)((nint)self + 40L) = *(double*)((nint)cSource + 40L);
		*(double*)((nint)self + 48L) = *(double*)((nint)cSource + 48L);
		return self;
	}

	internal static unsafe int UserGetId(CSTPUser1* self) => *(int*)self;
	internal static unsafe CRuntimeClass* UserAddGetBaseClass() => DialogExGetThisClass();
	internal static unsafe void UserAddDoDataExchange(CSTPUserAdd* self, CDataExchange* pDX) {
	}

	internal static unsafe AFX_MSGMAP* UserAddGetMessageMap(CSTPUserAdd* self) => UserAddMessageMap();
	internal static unsafe void UserAddOnCancel(CSTPUserAdd* self) => DialogOnCancel((CDialog*)self);
	/// <summary>
	/// Sends EM_SETPASSWORDCHAR (204) with character 0 to edit controls 1058 and 1060, which shows
	/// their text plainly. It then invalidates each control with erase so the change is drawn at
	/// once.
	/// </summary>
	internal static unsafe void UserAddShowPasswords(CSTPUserAdd* self) {
		SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1058) + 32L), 204u, 0u, 0);
		InvalidateRect(*(int*)((nint)GetDlgItem((CWnd*)self, 1058) + 32L), 0, 1);
		SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1060) + 32L), 204u, 0u, 0);
		InvalidateRect(*(int*)((nint)GetDlgItem((CWnd*)self, 1060) + 32L), 0, 1);
	}
	internal static unsafe CRuntimeClass* UserEditorGetBaseClass() => DialogExGetThisClass();
	internal static unsafe void UserEditorDoDataExchange(CSTPUserEditor* self, CDataExchange* pDX) {
	}

	internal static unsafe AFX_MSGMAP* UserEditorGetMessageMap(CSTPUserEditor* self) => UserEditorMessageMap();
	internal static unsafe void UserEditorOnCancel(CSTPUserEditor* self) => DialogOnCancel((CDialog*)self);
	/// <summary>
	/// Works like UserAddShowPasswords, but the second edit control here is 1003.
	/// </summary>
	internal static unsafe void UserEditorShowPasswords(CSTPUserEditor* self) {
		SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1058) + 32L), 204u, 0u, 0);
		InvalidateRect(*(int*)((nint)GetDlgItem((CWnd*)self, 1058) + 32L), 0, 1);
		SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1003) + 32L), 204u, 0u, 0);
		InvalidateRect(*(int*)((nint)GetDlgItem((CWnd*)self, 1003) + 32L), 0, 1);
	}
	internal static unsafe CRuntimeClass* UserManagementGetBaseClass() => DialogGetThisClass();
	/// <summary>
	/// Binds control 1010 to the member at offset 192, the same id and offset the lodge dialog
	/// uses.
	/// </summary>
	internal static unsafe void UserManagementDoDataExchange(CSTPUserManagement* self, CDataExchange* pDX) => DDX_Control(pDX, 1010, (CWnd*)((nint)self + 192L));
	internal static unsafe AFX_MSGMAP* UserManagementGetMessageMap(CSTPUserManagement* self) => UserManagementMessageMap();
	/// <summary>
	/// Frees a user subtree. Each node's right subtree (+8) is freed by recursion, and the loop
	/// then moves to the left child (+0), so the recursion follows right links only. The left link
	/// is read before the node's user value (pair+8) is destroyed and the node freed, since it
	/// cannot be read afterwards. The loop stops at the first sentinel node, and a sentinel root
	/// frees nothing.
	/// </summary>
	internal static unsafe void UserMapEraseSubtree(std.UserMap* self, std.UserNode* _Rootnode) {
		std.UserNode* next = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 13L) == 0) {
			do {
				UserMapEraseSubtree(self, *(std.UserNode**)((nint)next + 8L));
				next = *(std.UserNode**)next;
				std.UserPair* pair = (std.UserPair*)((nint)_Rootnode + 16L);
				UserDestruct((CSTPUser1*)((nint)pair + 8));
				Deallocate((std.UserNodeAllocator*)self, _Rootnode);
				_Rootnode = next;
			} while (*(sbyte*)((nint)next + 13L) == 0);
		}
	}
	/// <summary>
	/// Copying onto itself is skipped, because clearing first would also empty the source.
	/// Otherwise the map is cleared and then filled from the right map.
	/// </summary>
	internal static unsafe std.UserMap* UserMapAssign(std.UserMap* self, std.UserMap* _Right) {
		if ((nint)self != (nint)_Right) {
			UserMapClear(self);
			std.UserMap._Copy_tag copyTag;
			UserMapCopy(self, _Right, copyTag);
		}

		return self;
	}
	internal static unsafe void StringToIntDestruct(CCString2Int* self) {
	}
	/// <summary>
	/// The value is the object's first int.
	/// </summary>
	internal static unsafe int StringToIntGetValue(CCString2Int* self) => *(int*)self;
	internal static unsafe CRuntimeClass* CsvChooseGetBaseClass() => DialogGetThisClass();
	internal static unsafe void CsvChooseDoDataExchange(CCSVChooseClass* self, CDataExchange* pDX) {
	}

	internal static unsafe AFX_MSGMAP* CsvChooseGetMessageMap(CCSVChooseClass* self) => CsvChooseMessageMap();
	internal static unsafe void CsvChooseOnOK(CCSVChooseClass* self) => DialogOnOK((CDialog*)self);
	/// <summary>
	/// Finalchose is 3 after cancel and 1 or 2 after an option is picked; OK leaves it at whatever
	/// the option handlers set.
	/// </summary>
	internal static unsafe void CsvChooseOnCancel(CCSVChooseClass* self) {
		Finalchose = 3;
		DialogOnCancel((CDialog*)self);
	}
	/// <summary>
	/// Makes buttons 1006 and 1007 act as a pair. When 1006 reports checked (BM_GETCHECK, 240,
	/// returns 1), 1007 is unchecked with BM_SETCHECK (241, wParam 0) and Finalchose becomes 1. If
	/// 1006 is not checked, nothing changes.
	/// </summary>
	internal static unsafe void CsvChooseOnFirstOption(CCSVChooseClass* self) {
		CWnd* firstButton = GetDlgItem((CWnd*)self, 1006);
		CButton* secondButton = (CButton*)GetDlgItem((CWnd*)self, 1007);
		if (SendMessageA(*(int*)((nint)firstButton + 32L), 240u, 0u, 0) == 1) {
			SendMessageA(*(int*)((nint)secondButton + 32L), 241u, 0u, 0);
			Finalchose = 1;
		}
	}
	/// <summary>
	/// Works as the counterpart of CsvChooseOnFirstOption: a checked 1007 unchecks 1006 and sets
	/// Finalchose to 2.
	/// </summary>
	internal static unsafe void CsvChooseOnSecondOption(CCSVChooseClass* self) {
		CButton* firstButton = (CButton*)GetDlgItem((CWnd*)self, 1006);
		if (SendMessageA(*(int*)((nint)GetDlgItem((CWnd*)self, 1007) + 32L), 240u, 0u, 0) == 1) {
			SendMessageA(*(int*)((nint)firstButton + 32L), 241u, 0u, 0);
			Finalchose = 2;
		}
	}
	/// <summary>
	/// Both overloads write through the 4-byte long writer. The unsigned one casts to int, which
	/// keeps the bits, so 4294967295 is written as -1 and reads back as 4294967295 through
	/// ArchiveRead.
	/// </summary>
	internal static unsafe CArchive* ArchiveWrite(CArchive* self, int i) => ArchiveWriteLong(self, i);
	internal static unsafe CArchive* ArchiveWrite(CArchive* self, uint u) => ArchiveWriteLong(self, (int)u);
	/// <summary>
	/// Unequal statuses give false. With both statuses at 0, the raw values must lie strictly
	/// within 5.787037037037037E-06 (half a second in days) of each other, so 1.0 and 1.000005 are
	/// equal while 1.0 and 1.00001 are not. Unlike the ordering methods, negative values are not
	/// converted here. With both statuses at 2 the dates count as equal; any other shared status
	/// gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DateEquals(ATL.COleDateTime* self, ATL.COleDateTime* date) {
		int status = *(int*)((nint)self + 8L);
		if (status == *(int*)((nint)date + 8L)) {
			if (status == 0) {
				double rightValue;
				double leftValue = *(double*)self;
				rightValue = *(double*)date;
				if (leftValue + 5.787037037037037E-06 > rightValue && leftValue - 5.787037037037037E-06 < rightValue) {
					return true;
				}

				return false;
			}

			return status == 2;
		}

		return false;
	}
	/// <summary>
	/// Puts the parameter first for EncryptBuffer and casts the size to int and the result back to
	/// uint; Decrypt1 does the same for DecryptBuffer.
	/// </summary>
	internal static unsafe uint Encrypt1(byte* pBufIn, uint nSize, byte* pBufOut, uint dwParam) => (uint)EncryptBuffer(dwParam, pBufIn, (int)nSize, pBufOut);
	internal static unsafe uint Decrypt1(byte* pBufIn, uint nSize, byte* pBufOut, uint dwParam) => (uint)DecryptBuffer(dwParam, pBufIn, (int)nSize, pBufOut);
	internal static unsafe CRuntimeClass* CsvTableGetBaseClass() => DialogGetThisClass();
	/// <summary>
	/// Binds controls 1010, 1109 and 1110 to members at offsets 168, 456 and 584. The list handle
	/// read at offset 200 elsewhere lies 32 bytes into the member bound to 1010.
	/// </summary>
	internal static unsafe void CsvTableDoDataExchange(CCSVTable* self, CDataExchange* pDX) {
		DDX_Control(pDX, 1010, (CWnd*)((nint)self + 168L));
		DDX_Control(pDX, 1109, (CWnd*)((nint)self + 456L));
		DDX_Control(pDX, 1110, (CWnd*)((nint)self + 584L));
	}
	internal static unsafe AFX_MSGMAP* CsvTableGetMessageMap(CCSVTable* self) => CsvTableMessageMap();
	/// <summary>
	/// Always reports 0 as the result.
	/// </summary>
	internal static unsafe void CsvTableOnListNotify(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) => *(int*)pResult = 0;
	/// <summary>
	/// Sets busy while clearing, so list notifications raised meanwhile leave their result alone.
	/// LVM_DELETECOLUMN (4124) on column 0 is repeated until it returns 0, which removes every
	/// column, and WM_SETREDRAW (11) is then sent with 0 and then 1. The main window is then
	/// brought forward, and the dialog is ended and cancelled.
	/// </summary>
	internal static unsafe void CsvTableClearAndClose(CCSVTable* self) {
		busy = 1;
		while (SendMessageA(*(int*)((nint)self + 200L), 4124u, 0u, 0) != 0) {
		}

		SendMessageA(*(int*)((nint)self + 200L), 11u, 0u, 0);
		SendMessageA(*(int*)((nint)self + 200L), 11u, 1u, 0);
		busy = 0;
		SetForegroundWindow(AfxGetMainWnd());
		EndDialog((CDialog*)self, 0);
		DialogOnCancel((CDialog*)self);
		EndDialog((CDialog*)self, 0);
	}
	internal static unsafe void CsvTableOnCancel(CCSVTable* self) {
		// ReleaseEmployees runs on cancel only when no image file is loaded.
		if (imagefileloaded == 0) {
			ReleaseEmployees();
		}

		DialogOnCancel((CDialog*)self);
	}
	/// <summary>
	/// While busy is set the result is left untouched; otherwise it is set to 0. The double-click,
	/// item-changed and right-click handlers follow the same rule.
	/// </summary>
	internal static unsafe void CsvTableOnListClicked(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		if (busy == 0) {
			*(int*)pResult = 0;
		}
	}
	internal static unsafe void CsvTableOnListDoubleClicked(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		if (busy == 0) {
			*(int*)pResult = 0;
		}
	}
	internal static unsafe void CsvTableOnListItemChanged(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		if (busy == 0) {
			*(int*)pResult = 0;
		}
	}
	/// <summary>
	/// Vetoes a change only when not busy, an image file is loaded, and the two state ints at +20
	/// and +24 of the notification differ in the bits 0xF000 (61440). A result of 1 blocks the
	/// change and 0 lets it through. Example: states 0x1000 and 0x2000 differ in those bits, so the
	/// change is blocked while imagefileloaded is 1.
	/// </summary>
	internal static unsafe void CsvTableOnListItemChanging(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		if (busy == 0) {
			if (imagefileloaded == 1 && ((*(int*)((nint)pNMHDR + 24L) ^ *(int*)((nint)pNMHDR + 20L)) & 61440) != 0) {
				*(int*)pResult = 1;
			} else {
				*(int*)pResult = 0;
			}
		}
	}
	internal static unsafe int CsvTableOnNotify(CCSVTable* self, uint wParam, int lParam, int* pResult) => WndOnNotify((CWnd*)self, wParam, lParam, pResult);
	/// <summary>
	/// Sets the result to 0. Only when all columns are shown does it store the widths of columns 0
	/// through 90, 91 in all, into the FinalTableColWidth globals via LVM_GETCOLUMNWIDTH (4125);
	/// otherwise the stored widths keep their earlier values.
	/// </summary>
	internal static unsafe void CsvTableSaveColumnWidths(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		*pResult = 0;
		if (showallcolumns == 1) {
			int listHandle = *(int*)((nint)self + 200L);
			FinalTableColWidth000 = SendMessageA(listHandle, 4125u, 0u, 0);
			FinalTableColWidth001 = SendMessageA(listHandle, 4125u, 1u, 0);
			FinalTableColWidth002 = SendMessageA(listHandle, 4125u, 2u, 0);
			FinalTableColWidth003 = SendMessageA(listHandle, 4125u, 3u, 0);
			FinalTableColWidth004 = SendMessageA(listHandle, 4125u, 4u, 0);
			FinalTableColWidth005 = SendMessageA(listHandle, 4125u, 5u, 0);
			FinalTableColWidth006 = SendMessageA(listHandle, 4125u, 6u, 0);
			FinalTableColWidth007 = SendMessageA(listHandle, 4125u, 7u, 0);
			FinalTableColWidth008 = SendMessageA(listHandle, 4125u, 8u, 0);
			FinalTableColWidth009 = SendMessageA(listHandle, 4125u, 9u, 0);
			FinalTableColWidth010 = SendMessageA(listHandle, 4125u, 10u, 0);
			FinalTableColWidth011 = SendMessageA(listHandle, 4125u, 11u, 0);
			FinalTableColWidth012 = SendMessageA(listHandle, 4125u, 12u, 0);
			FinalTableColWidth013 = SendMessageA(listHandle, 4125u, 13u, 0);
			FinalTableColWidth014 = SendMessageA(listHandle, 4125u, 14u, 0);
			FinalTableColWidth015 = SendMessageA(listHandle, 4125u, 15u, 0);
			FinalTableColWidth016 = SendMessageA(listHandle, 4125u, 16u, 0);
			FinalTableColWidth017 = SendMessageA(listHandle, 4125u, 17u, 0);
			FinalTableColWidth018 = SendMessageA(listHandle, 4125u, 18u, 0);
			FinalTableColWidth019 = SendMessageA(listHandle, 4125u, 19u, 0);
			FinalTableColWidth020 = SendMessageA(listHandle, 4125u, 20u, 0);
			FinalTableColWidth021 = SendMessageA(listHandle, 4125u, 21u, 0);
			FinalTableColWidth022 = SendMessageA(listHandle, 4125u, 22u, 0);
			FinalTableColWidth023 = SendMessageA(listHandle, 4125u, 23u, 0);
			FinalTableColWidth024 = SendMessageA(listHandle, 4125u, 24u, 0);
			FinalTableColWidth025 = SendMessageA(listHandle, 4125u, 25u, 0);
			FinalTableColWidth026 = SendMessageA(listHandle, 4125u, 26u, 0);
			FinalTableColWidth027 = SendMessageA(listHandle, 4125u, 27u, 0);
			FinalTableColWidth028 = SendMessageA(listHandle, 4125u, 28u, 0);
			FinalTableColWidth029 = SendMessageA(listHandle, 4125u, 29u, 0);
			FinalTableColWidth030 = SendMessageA(listHandle, 4125u, 30u, 0);
			FinalTableColWidth031 = SendMessageA(listHandle, 4125u, 31u, 0);
			FinalTableColWidth032 = SendMessageA(listHandle, 4125u, 32u, 0);
			FinalTableColWidth033 = SendMessageA(listHandle, 4125u, 33u, 0);
			FinalTableColWidth034 = SendMessageA(listHandle, 4125u, 34u, 0);
			FinalTableColWidth035 = SendMessageA(listHandle, 4125u, 35u, 0);
			FinalTableColWidth036 = SendMessageA(listHandle, 4125u, 36u, 0);
			FinalTableColWidth037 = SendMessageA(listHandle, 4125u, 37u, 0);
			FinalTableColWidth038 = SendMessageA(listHandle, 4125u, 38u, 0);
			FinalTableColWidth039 = SendMessageA(listHandle, 4125u, 39u, 0);
			FinalTableColWidth040 = SendMessageA(listHandle, 4125u, 40u, 0);
			FinalTableColWidth041 = SendMessageA(listHandle, 4125u, 41u, 0);
			FinalTableColWidth042 = SendMessageA(listHandle, 4125u, 42u, 0);
			FinalTableColWidth043 = SendMessageA(listHandle, 4125u, 43u, 0);
			FinalTableColWidth044 = SendMessageA(listHandle, 4125u, 44u, 0);
			FinalTableColWidth045 = SendMessageA(listHandle, 4125u, 45u, 0);
			FinalTableColWidth046 = SendMessageA(listHandle, 4125u, 46u, 0);
			FinalTableColWidth047 = SendMessageA(listHandle, 4125u, 47u, 0);
			FinalTableColWidth048 = SendMessageA(listHandle, 4125u, 48u, 0);
			FinalTableColWidth049 = SendMessageA(listHandle, 4125u, 49u, 0);
			FinalTableColWidth050 = SendMessageA(listHandle, 4125u, 50u, 0);
			FinalTableColWidth051 = SendMessageA(listHandle, 4125u, 51u, 0);
			FinalTableColWidth052 = SendMessageA(listHandle, 4125u, 52u, 0);
			FinalTableColWidth053 = SendMessageA(listHandle, 4125u, 53u, 0);
			FinalTableColWidth054 = SendMessageA(listHandle, 4125u, 54u, 0);
			FinalTableColWidth055 = SendMessageA(listHandle, 4125u, 55u, 0);
			FinalTableColWidth056 = SendMessageA(listHandle, 4125u, 56u, 0);
			FinalTableColWidth057 = SendMessageA(listHandle, 4125u, 57u, 0);
			FinalTableColWidth058 = SendMessageA(listHandle, 4125u, 58u, 0);
			FinalTableColWidth059 = SendMessageA(listHandle, 4125u, 59u, 0);
			FinalTableColWidth060 = SendMessageA(listHandle, 4125u, 60u, 0);
			FinalTableColWidth061 = SendMessageA(listHandle, 4125u, 61u, 0);
			FinalTableColWidth062 = SendMessageA(listHandle, 4125u, 62u, 0);
			FinalTableColWidth063 = SendMessageA(listHandle, 4125u, 63u, 0);
			FinalTableColWidth064 = SendMessageA(listHandle, 4125u, 64u, 0);
			FinalTableColWidth065 = SendMessageA(listHandle, 4125u, 65u, 0);
			FinalTableColWidth066 = SendMessageA(listHandle, 4125u, 66u, 0);
			FinalTableColWidth067 = SendMessageA(listHandle, 4125u, 67u, 0);
			FinalTableColWidth068 = SendMessageA(listHandle, 4125u, 68u, 0);
			FinalTableColWidth069 = SendMessageA(listHandle, 4125u, 69u, 0);
			FinalTableColWidth070 = SendMessageA(listHandle, 4125u, 70u, 0);
			FinalTableColWidth071 = SendMessageA(listHandle, 4125u, 71u, 0);
			FinalTableColWidth072 = SendMessageA(listHandle, 4125u, 72u, 0);
			FinalTableColWidth073 = SendMessageA(listHandle, 4125u, 73u, 0);
			FinalTableColWidth074 = SendMessageA(listHandle, 4125u, 74u, 0);
			FinalTableColWidth075 = SendMessageA(listHandle, 4125u, 75u, 0);
			FinalTableColWidth076 = SendMessageA(listHandle, 4125u, 76u, 0);
			FinalTableColWidth077 = SendMessageA(listHandle, 4125u, 77u, 0);
			FinalTableColWidth078 = SendMessageA(listHandle, 4125u, 78u, 0);
			FinalTableColWidth079 = SendMessageA(listHandle, 4125u, 79u, 0);
			FinalTableColWidth080 = SendMessageA(listHandle, 4125u, 80u, 0);
			FinalTableColWidth081 = SendMessageA(listHandle, 4125u, 81u, 0);
			FinalTableColWidth082 = SendMessageA(listHandle, 4125u, 82u, 0);
			FinalTableColWidth083 = SendMessageA(listHandle, 4125u, 83u, 0);
			FinalTableColWidth084 = SendMessageA(listHandle, 4125u, 84u, 0);
			FinalTableColWidth085 = SendMessageA(listHandle, 4125u, 85u, 0);
			FinalTableColWidth086 = SendMessageA(listHandle, 4125u, 86u, 0);
			FinalTableColWidth087 = SendMessageA(listHandle, 4125u, 87u, 0);
			FinalTableColWidth088 = SendMessageA(listHandle, 4125u, 88u, 0);
			FinalTableColWidth089 = SendMessageA(listHandle, 4125u, 89u, 0);
			FinalTableColWidth090 = SendMessageA(listHandle, 4125u, 90u, 0);
		}
	}
	/// <summary>
	/// Ignores the dialog pointer and reloads through LoadCsvFile.
	/// </summary>
	internal static unsafe void CsvTableReload(CCSVTable* self) => LoadCsvFile();
	/// <summary>
	/// Flips showallcolumns between 0 and 1, leaving any other value as it is. The list is refilled
	/// either way, and CsvTableSaveColumnWidths only records widths while the value is 1.
	/// </summary>
	internal static unsafe void CsvTableToggleAllColumns(CCSVTable* self) {
		if (showallcolumns == 1) {
			showallcolumns = 0;
		} else if (showallcolumns == 0) {
			showallcolumns = 1;
		}

		CsvTableFillList(self);
	}
	internal static unsafe void CsvTableOnListRightClicked(CCSVTable* self, tagNMHDR* pNMHDR, int* pResult) {
		if (busy == 0) {
			*(int*)pResult = 0;
		}
	}
	/// <summary>
	/// This dialog's scroll helper handle is at offset 736, and the scroll, wheel and size handlers
	/// all forward to it.
	/// </summary>
	internal static unsafe void CsvTableOnHScroll(CCSVTable* self, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => ScrollHelperOnHScroll(*(int*)((nint)self + 736L), nSBCode, nPos, pScrollBar);
	internal static unsafe void CsvTableOnVScroll(CCSVTable* self, uint nSBCode, uint nPos, CScrollBar* pScrollBar) => ScrollHelperOnVScroll(*(int*)((nint)self + 736L), nSBCode, nPos, pScrollBar);
	internal static unsafe int CsvTableOnMouseWheel(CCSVTable* self, uint nFlags, short zDelta, CPoint pt) => ScrollHelperOnMouseWheel(*(int*)((nint)self + 736L), nFlags, zDelta, pt);
	/// <summary>
	/// Default handling runs first and the helper resizes afterwards, as in LodgeOnSize.
	/// </summary>
	internal static unsafe void CsvTableOnSize(CCSVTable* self, uint nType, int cx, int cy) {
		WndDefault((CWnd*)self);
		ScrollHelperOnSize(*(int*)((nint)self + 736L), nType, cx, cy);
	}
	/// <summary>
	/// Compares the first int of each argument, like the employee iterator overload.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEqual(std.se* self, std.se* _Right) => *(int*)self != *(int*)_Right;
	/// <summary>
	/// Returns the address 16 bytes past the stored pointer, as the employee IteratorValue does.
	/// </summary>
	internal static unsafe std.sg* IteratorValue(std.sf* self) => (std.sg*)(*(int*)self + 16L);
	/// <summary>
	/// Copies the map's first field into the result, as MapEnd does for the employee map.
	/// </summary>
	internal static unsafe std.sf* MapEnd(std.sh* self, std.sf* result) {
		*(int*)result = *(int*)self;
		return result;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEqual(std.sa* self, std.sa* _Right) => *(int*)self != *(int*)_Right;
	/// <summary>
	/// Advances through the overload for the other type and returns the same iterator for chaining.
	/// </summary>
	internal static unsafe std.sk* IteratorIncrement(std.sk* self) {
		IteratorIncrement((std.sx*)self);
		return self;
	}
	/// <summary>
	/// Returns the address 16 bytes past the stored pointer, as the employee IteratorValue does.
	/// </summary>
	internal static unsafe std.ps* IteratorValue(std.sk* self) => (std.ps*)(*(int*)self + 16L);
	/// <summary>
	/// Sets the stored pointer to zero, as the employee IteratorInit does.
	/// </summary>
	internal static unsafe std.sk* IteratorInit(std.sk* self) {
		*(int*)self = 0;
		return self;
	}
	/// <summary>
	/// Copies the map's first field into the result as the end position, matching the employee
	/// MapEnd.
	/// </summary>
	internal static unsafe std.sk* MapEnd(std.nt* self, std.sk* result) {
		*(int*)result = *(int*)self;
		return result;
	}
	/// <summary>
	/// Compares the first int of each argument, like the other IteratorNotEqual overloads.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEqual(std.sb* self, std.sb* _Right) => *(int*)self != *(int*)_Right;
	/// <summary>
	/// Advances through the overload for the other type and returns the same iterator for chaining.
	/// </summary>
	internal static unsafe std.sl* IteratorIncrement(std.sl* self) {
		IteratorIncrement((std.sy*)self);
		return self;
	}
}
