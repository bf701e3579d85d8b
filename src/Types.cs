using System.Runtime.InteropServices;

// Native objects by their 32-bit sizes; their fields are read at byte offsets.
namespace ATL {
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COleDateTime { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ce { }
}

namespace std {
	// map<int, employee>: the map, its tree, node, pair, iterators and allocators.
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct no { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct od { }
	[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct oe { }
	[StructLayout(LayoutKind.Sequential, Size = 304)] internal struct pq { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qt { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qu { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct qv { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct of { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct pd { }
	// map<int, CSTPUser1>.
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kj { internal struct _Copy_tag { } }
	[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct kk { }
	[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct ki { }
	[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct mc { }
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
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct cg { }
}

// MFC: the window handle is the int at 32.
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CButton { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CScrollBar { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CException { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct tagNMHDR { }

// The program's own classes.
[StructLayout(LayoutKind.Sequential, Size = 452)] internal struct CLodge { }
[StructLayout(LayoutKind.Sequential, Size = 740)] internal struct CCSVTable { }
[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct CSTPUserManagement { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CImageClass { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CImagePayrollData { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CReplacement { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CSTPUserAdd { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CSTPUserEditor { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CCSVChooseClass { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CSTPUser1 { }
[StructLayout(LayoutKind.Sequential, Size = 296)] internal struct employee { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CCString2Int { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CCheckSerial { }
