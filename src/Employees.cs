/*
 * Keeps the rows of one CSV file in a native ordered map, keyed by each row's leading integer, and
 * shows them in a list view. LoadCsvFile empties the map, reads the header and rows, and inserts
 * each new key. It then refills the open table, if there is one. CsvTableFillList reads the rows
 * back through EmployeeNodes in ascending key order and sends list messages through ListSend.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

// The program's globals, and the employee rows of the open CSV file.
internal partial class Module1 {
	internal static int imagefileloaded, SignedIn, IsReplacement, busy, showallcolumns, Finalchose;
	/// <summary>
	/// CsvTableFillList looks these up by reflection, by the header column index written as three
	/// digits. Renaming a field, or a header column past 090, leaves that column at the default
	/// width of 100.
	/// </summary>
	internal static int FinalTableColWidth000, FinalTableColWidth001, FinalTableColWidth002, FinalTableColWidth003, FinalTableColWidth004, FinalTableColWidth005, FinalTableColWidth006, FinalTableColWidth007, FinalTableColWidth008, FinalTableColWidth009,
		FinalTableColWidth010, FinalTableColWidth011, FinalTableColWidth012, FinalTableColWidth013, FinalTableColWidth014, FinalTableColWidth015, FinalTableColWidth016, FinalTableColWidth017, FinalTableColWidth018, FinalTableColWidth019,
		FinalTableColWidth020, FinalTableColWidth021, FinalTableColWidth022, FinalTableColWidth023, FinalTableColWidth024, FinalTableColWidth025, FinalTableColWidth026, FinalTableColWidth027, FinalTableColWidth028, FinalTableColWidth029,
		FinalTableColWidth030, FinalTableColWidth031, FinalTableColWidth032, FinalTableColWidth033, FinalTableColWidth034, FinalTableColWidth035, FinalTableColWidth036, FinalTableColWidth037, FinalTableColWidth038, FinalTableColWidth039,
		FinalTableColWidth040, FinalTableColWidth041, FinalTableColWidth042, FinalTableColWidth043, FinalTableColWidth044, FinalTableColWidth045, FinalTableColWidth046, FinalTableColWidth047, FinalTableColWidth048, FinalTableColWidth049,
		FinalTableColWidth050, FinalTableColWidth051, FinalTableColWidth052, FinalTableColWidth053, FinalTableColWidth054, FinalTableColWidth055, FinalTableColWidth056, FinalTableColWidth057, FinalTableColWidth058, FinalTableColWidth059,
		FinalTableColWidth060, FinalTableColWidth061, FinalTableColWidth062, FinalTableColWidth063, FinalTableColWidth064, FinalTableColWidth065, FinalTableColWidth066, FinalTableColWidth067, FinalTableColWidth068, FinalTableColWidth069,
		FinalTableColWidth070, FinalTableColWidth071, FinalTableColWidth072, FinalTableColWidth073, FinalTableColWidth074, FinalTableColWidth075, FinalTableColWidth076, FinalTableColWidth077, FinalTableColWidth078, FinalTableColWidth079,
		FinalTableColWidth080, FinalTableColWidth081, FinalTableColWidth082, FinalTableColWidth083, FinalTableColWidth084, FinalTableColWidth085, FinalTableColWidth086, FinalTableColWidth087, FinalTableColWidth088, FinalTableColWidth089,
		FinalTableColWidth090;
	// The file the program has open, its header line, its rows as map<int, employee>, and the open table.
	internal static string CurrentFileName;
	static string csvHeader = "";
	/// <summary>
	/// Built once when the type initializes; ReleaseEmployees empties it, but the map and its head
	/// stay allocated.
	/// </summary>
	internal static readonly unsafe std.EmployeeMap* Employees = NewEmployeeMap();
	static unsafe CCSVTable* openTable;

	static unsafe std.EmployeeMap* NewEmployeeMap() {
		var map = (std.EmployeeMap*)@new((uint)sizeof(std.EmployeeMap));
		MapConstruct(map, (uint)sizeof(std.EmployeeNode));
		return map;
	}
	// The employee nodes in key order.
	static unsafe List<int> EmployeeNodes() {
		var nodes = new List<int>();
		std.EmployeeIterator node, end;
		*(int*)&node = **(int**)Employees;
		for (MapEnd(Employees, &end); IteratorNotEqual((std.EmployeeConstIterator*)&node, (std.EmployeeConstIterator*)&end); IteratorIncrement(&node)) nodes.Add(*(int*)&node);
		return nodes;
	}
	internal static unsafe void ReleaseEmployees() {
		// Addresses are gathered first because freeing a node mid-walk would free the links
		// TreeNext follows; MapReset then points the head at itself with size 0.
		foreach (int node in EmployeeNodes()) DestroyNode(Employees, (std.EmployeeNode*)node);
		MapReset(Employees);
	}
	internal static void CloseImageFile() => ReleaseEmployees();
	internal static unsafe void EmployeeDestruct(employee* self) => StringDestruct((std.basic_string*)self);
	internal static unsafe void UserDestruct(CSTPUser1* self) {
		// Six CStrings at offsets 4 to 24; the first four bytes are left alone.
		for (int at = 4; at <= 24; at += 4) CStringDestruct((ATL.CString*)((nint)self + at));
	}
	// The text's leading int, after blanks and with its sign; 0 when there is none.
	internal static unsafe CCString2Int* StringToIntConstruct(CCString2Int* self, ATL.CString* str) {
		// " -42x" gives -42 and "x7" gives 0; a digit run beyond int's range makes int.Parse throw
		// OverflowException.
		Match number = Regex.Match(CStringGet(str), @"^\s*[-+]?\d+");
		*(int*)self = number.Success ? int.Parse(number.Value) : 0;
		return self;
	}

	// Loads the CSV file anew: a header line, then an employee a line keyed by its first cell; a key
	// already there or a blank line is passed over.
	internal static unsafe void LoadCsvFile() {
		ReleaseEmployees();
		string[] lines = CurrentFileName == null ? new string[0] : File.ReadAllLines(CurrentFileName);
		csvHeader = lines.Length > 0 ? lines[0] : "";
		for (int n = 1; n < lines.Length; n++) {
			if (string.IsNullOrWhiteSpace(lines[n])) continue;
			ATL.CString cell;
			CCString2Int number;
			// The key comes from the first comma-separated cell: "17,Ann" gives 17, and a row not
			// starting with a number gets key 0.
			CStringSet(&cell, lines[n].Split(',')[0]);
			StringToIntConstruct(&number, &cell);
			int key = StringToIntGetValue(&number);
			StringToIntDestruct(&number);
			CStringDestruct(&cell);
			std.EmployeeIterator found;
			MapLowerBound(Employees, &found, &key);
			// The lower bound is a real node holding this key rather than the head standing for
			// end, so the first row with a key stays and later ones are dropped.
			if (*(int*)&found != *(int*)Employees && *(int*)(*(int*)&found + 16) == key) continue;
			std.EmployeeNode* node = AllocateNodes((std.EmployeeNodeAllocator*)Employees, 1u);
			*(int*)((nint)node + 16L) = key;
			StringSet((std.basic_string*)((nint)node + 24L), lines[n]);
			MapInsertNode(Employees, node);
		}
		if (openTable != null) CsvTableFillList(openTable);
	}
	// Fills list 1010: every header column in show-all mode, at its saved width where one is saved,
	// else the columns that hold a value in some row; an unchecked item per employee.
	internal static unsafe void CsvTableFillList(CCSVTable* self) {
		int list = *(int*)((nint)self + 200L);
		SendMessageA(list, 4105u, 0u, 0);
		// Deleting column 0 until the list reports failure removes every column; the call in the
		// condition does the work.
		while (SendMessageA(list, 4124u, 0u, 0) != 0) {
		}

		var rows = new List<string[]>();
		foreach (int node in EmployeeNodes()) {
			int iterator = node;
			// The line's string sits 8 bytes into the value the iterator yields.
			rows.Add(StringText((std.basic_string*)((nint)IteratorValue((std.EmployeeIterator*)&iterator) + 8L)).Split(','));
		}
		string[] headers = csvHeader.Split(',');
		var shown = new List<int>();
		for (int c = 0; c < headers.Length; c++)
			if (showallcolumns == 1 || rows.Exists(row => c < row.Length && row[c].Trim().Length > 0)) shown.Add(c);
		for (int k = 0; k < shown.Count; k++) {
			// For example, column 7 reads FinalTableColWidth007. A missing field or a zero falls
			// back to 100.
			int saved = showallcolumns == 1 ? (int?)typeof(Module1).GetField($"FinalTableColWidth{shown[k]:000}", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null) ?? 0 : 0;
			ListSend(list, 4123u, (uint)k, new[] { 6, 0, saved != 0 ? saved : 100, 0 }, headers[shown[k]]);
		}
		for (int i = 0; i < rows.Count; i++)
			for (int k = 0; k < shown.Count; k++) {
				string cell = shown[k] < rows[i].Length ? rows[i][shown[k]] : "";
				// Cell 0 inserts row i with state image 1, the unchecked box; the others set
				// subitem k.
				if (k == 0) ListSend(list, 4103u, 0u, new[] { 9, i, 0, 4096, 61440, 0 }, cell);
				else ListSend(list, 4142u, (uint)i, new[] { 1, i, k, 0, 0, 0 }, cell);
			}
	}
	// A list message with an LVCOLUMNA or LVITEMA whose last field is the text.
	static unsafe void ListSend(int list, uint message, uint wParam, int[] block, string text) {
		nint ansi = Marshal.StringToHGlobalAnsi(text);
		block[block.Length - 1] = (int)ansi;
		// The ANSI copy is freed once the send returns, so the receiver must copy the text during
		// the call.
		fixed (int* fields = block) SendMessageA(list, message, wParam, (int)fields);
		Marshal.FreeHGlobal(ansi);
	}
}
