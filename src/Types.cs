/*
 * Declares empty value types whose only content is a fixed byte size. sizeof therefore gives what
 * @new allocates, and pointer code reads the fields at byte offsets. The sizes must agree with
 * those offsets. A user node of 80 bytes holds links and flags in bytes 0 to 15, the key at 16 and
 * a 56-byte CSTPUser1 at 24, ending at exactly 80. CLodge's 452 and CCSVTable's 740 bytes end with
 * the 4-byte scroll helper slots at 448 and 736.
 */
using System.Runtime.InteropServices;

// Native objects by their 32-bit sizes; their fields are read at byte offsets.
namespace ATL {
	/// <summary>
	/// Has the date's double at 0 and its status int at 8, the layout Program's date case writes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COleDateTime { }
	/// <summary>
	/// Holds one pointer to heap ANSI text, 0 for empty.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CString { }
}

namespace std {
	// map<int, employee>.
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EmployeeMap { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EmployeeTree { }
	/// <summary>
	/// Has 16 bytes of tree links and flags, then the 304-byte pair.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct EmployeeNode { }
	/// <summary>
	/// Has an 8-byte key part, then the 296-byte employee.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 304)] internal struct EmployeePair { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EmployeeConstIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EmployeeIterator { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EmployeeUncheckedIterator { }
	/// <summary>
	/// Size 1 is the smallest size a C++ object can have.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct EmployeeAllocator { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct EmployeeNodeAllocator { }
	// map<int, CSTPUser1>.
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct UserMap { internal struct _Copy_tag { } }
	[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct UserNode { }
	/// <summary>
	/// Has 8 bytes before the 56-byte CSTPUser1, so inside a node the user lands at byte 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct UserPair { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct UserNodeAllocator { }
	// Three more maps: iterators, maps and pairs.
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct se { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sf { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sa { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sk { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sx { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sb { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sl { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sy { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct sh { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct nt { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct sg { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ps { }
	// string: text inline at 0 while the capacity at 20 is below 16, else a pointer at 0; length at 16.
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct basic_string { }
}

// MFC: the window handle is the int at 32.
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CDialog { }
/// <summary>
/// Has the same 64 bytes as CWnd, so DDX_Control's handle write at byte 32 stays inside it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CButton { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CScrollBar { }
/// <summary>
/// Holds x then y as ints; Dispatch builds one from lParam's sign-extended low word and its high
/// word.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoint { }
/// <summary>
/// Keeps the save flag at 0 and the dialog pointer at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CRuntimeClass { }
/// <summary>
/// Keeps the base map at 0 and the entry table at 4; each entry takes 6 ints.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AFX_MSGMAP { }
/// <summary>
/// Holds buffer pointer, size and position, one int each.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CException { }
/// <summary>
/// Three ints; WndOnNotify reads the sender id from the second and the notify code from the third.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct tagNMHDR { }

// The program's own classes.
[StructLayout(LayoutKind.Sequential, Size = 452)] internal struct CLodge { }
/// <summary>
/// Spans CDialog's 168 bytes plus the class's members, and its last int, at 736, holds the scroll
/// helper.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 740)] internal struct CCSVTable { }
[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct CSTPUserManagement { }
/// <summary>
/// Has the same 168 bytes as CDialog, so the class adds no fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CImageClass { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CImagePayrollData { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CReplacement { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CSTPUserAdd { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CSTPUserEditor { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CCSVChooseClass { }
/// <summary>
/// Holds the id at 0 and the name CString at 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CSTPUser1 { }
[StructLayout(LayoutKind.Sequential, Size = 296)] internal struct employee { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CCString2Int { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CCheckSerial { }
