/*
 * Runs the program's code from command-line arguments and returns a text report, which Main
 * prints. The first argument picks one of two paths. One path is a single check: date comparison,
 * user-map copy, string building, archive round trip or encryption round trip. The other path is a
 * dialog name. For a dialog, Create builds it under a new main window, and each later argument
 * group becomes a window message sent to the dialog or one of its controls. The report then lists
 * the dialog's state, its controls, scroll position, loaded rows and a set of Module1 statics, and
 * actions stop once the dialog has ended.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using static Module1;

// The start, the host's part: the main window and the dialog named on the command line, the actions after it
// delivered as window messages through the dialog's map, then what the user sees; or one of the helpers.
internal static class Program {
	static void Main(string[] args) => Console.Write(Run(args));

	/// <summary>
	/// args[0] must exist, so an empty argument list throws before any case runs.
	/// </summary>
	internal static unsafe string Run(params string[] args) {
		var output = new StringBuilder();
		switch (args[0]) {
		case "date":
			// Holds two dates of 16 bytes each, COleDateTime's size: the double value fills the
			// first 8 bytes and the status int the next, so dates + 2 * i addresses date i.
			var dates = stackalloc long[4];
			for (int i = 0; i < 2; i++) {
				// "invalid" gives status 1 and "null" status 2, each with value 0. Any other text
				// must parse as an invariant-culture double, e.g. "1.5" gives value 1.5 with
				// status 0.
				int status = args[i + 1] == "invalid" ? 1 : args[i + 1] == "null" ? 2 : 0;
				*(double*)(dates + 2 * i) = status == 0 ? double.Parse(args[i + 1], CultureInfo.InvariantCulture) : 0;
				*(int*)(dates + 2 * i + 1) = status;
			}
			var a = (ATL.COleDateTime*)dates;
			var b = (ATL.COleDateTime*)(dates + 2);
			return $"less {DateLessThan(a, b)}, greater {DateGreaterThan(a, b)}, equal {DateEquals(a, b)}\n";
		case "users":
			// copy starts with an entry of its own, id 0 named stale, before source is assigned
			// into it.
			std.UserMap* source = UserMap(args.Skip(1)), copy = UserMap(new[] { "0:stale" });
			UserMapAssign(copy, source);
			// source is cleared before the walk, which then reads only copy's nodes.
			UserMapClear(source);
			output.Append("users:");
			// Walks copy in key order: the head's left link is the smallest node, TreeNext steps
			// onward, and the walk stops on reaching the head again. Each node's user id sits at
			// byte 24 and its name CString at 28.
			for (int node = **(int**)copy; node != *(int*)copy; TreeNext(&node))
				output.Append($" {UserGetId((CSTPUser1*)(node + 24))}:{CStringGet((ATL.CString*)(node + 28))}");
			return output.Append('\n').ToString();
		case "string":
			std.basic_string text, left, right;
			StringSet(&left, args[1]);
			StringSet(&right, args[2]);
			StringAssign(&text, &left);
			StringAppend(&text, &right);
			output.Append($"assigned and appended: {StringText(&text)}\n");
			// Reassigns text from a single char, the first character of args[1] cast to sbyte.
			StringAssign(&text, (sbyte)args[1][0]);
			return output.Append($"one char: {StringText(&text)}\n").ToString();
		case "archive":
			int count = args.Length - 1;
			// Gives one 4-byte slot per value, the size of CArchive's int reads and writes.
			byte* buffer = stackalloc byte[4 * count];
			CArchive archive;
			ArchiveConstruct(&archive, buffer, 4 * count);
			long[] values = args.Skip(1).Select(long.Parse).ToArray();
			// Non-negative values go through the uint overload and negative ones through the int
			// overload.
			foreach (long value in values)
				if (value >= 0) ArchiveWrite(&archive, (uint)value);
				else ArchiveWrite(&archive, (int)value);
			// Constructing again over the same buffer sets the position back to 0, so reading
			// starts at the first value written.
			ArchiveConstruct(&archive, buffer, 4 * count);
			output.Append("read:");
			try {
				// The loop has no exit condition: it ends only when a read throws
				// EndOfStreamException, which appends the end-of-file note.
				for (int i = 0; ; i++) {
					uint read;
					ArchiveRead(&archive, &read);
					// A negative value's bits come back as a uint and are reinterpreted as int,
					// e.g. -1 is read as 4294967295 and printed as -1.
					output.Append(" " + (values[i] >= 0 ? read : (long)(int)read));
				}
			} catch (EndOfStreamException) {
				return output.Append(", then end of file\n").ToString();
			}
		case "crypt":
			byte[] plain = Encoding.UTF8.GetBytes(args[2]), secret = new byte[plain.Length], back = new byte[plain.Length];
			uint key = uint.Parse(args[1]);
			fixed (byte* p = plain, s = secret, d = back) {
				Encrypt1(p, (uint)plain.Length, s, key);
				Decrypt1(s, (uint)plain.Length, d, key);
			}
			// secret prints as dash-separated hex pairs, the format BitConverter.ToString gives
			// bytes.
			return $"encrypted {BitConverter.ToString(secret)}, decrypted {Encoding.UTF8.GetString(back)}\n";
		}
		// The main window gets parent 0 and id 0 and must exist before Create, because
		// CreateDialog gives each dialog MainWindow as its parent.
		MainWindow = NewWindow(0, 0, @new((uint)sizeof(CWnd)));
		void* dialog = Create(args[0]);
		int h = *(int*)((nint)dialog + 32L);
		Window shown = Windows[h];
		// Next advances the loop's own i, so each action consumes its numbers and the loop's i++
		// then lands on the next action word.
		for (int i = 1; i < args.Length && !shown.Ended; i++) {
			int Next() => int.Parse(args[++i]);
			int id;
			switch (args[i]) {
			case "click":
				id = Next();
				// wParam carries the id in the low word and code 0 in the high word, the pair
				// Dispatch looks up in the message map.
				SendMessageA(h, 273u, (uint)id, ControlHandle(dialog, id));
				break;
			case "check":
				id = Next();
				// Sends the given value to the control itself, then the same WM_COMMAND a click
				// sends.
				SendMessageA(ControlHandle(dialog, id), 241u, (uint)Next(), 0);
				SendMessageA(h, 273u, (uint)id, ControlHandle(dialog, id));
				break;
			case "tick":
				id = Next();
				// The state is 8192 for 1 and 4096 otherwise; the report marks a row x when its
				// state masked with 61440 is 8192.
				int* item = stackalloc int[] { 8, id, 0, Next() == 1 ? 8192 : 4096, 61440, 0 };
				SendMessageA(ControlHandle(dialog, 1010), 4139u, (uint)id, (int)item);
				break;
			case "width": SendMessageA(ControlHandle(dialog, 1010), 4126u, (uint)Next(), Next()); break;
			// The first number becomes the low word (scroll code) and the second the high word
			// (position), e.g. "hscroll 5 40" sends 5 | 40 << 16.
			case "hscroll": SendMessageA(h, 276u, (uint)(Next() | Next() << 16), 0); break;
			case "vscroll": SendMessageA(h, 277u, (uint)(Next() | Next() << 16), 0); break;
			// Dispatch reads the high word back as a short, so a delta of -120 survives the shift.
			case "wheel": SendMessageA(h, 522u, (uint)(Next() << 16), 0); break;
			// Puts width in the low word and height in the high word, as Dispatch unpacks them
			// into cx and cy.
			case "size": SendMessageA(h, 5u, 0u, Next() | Next() << 16); break;
			// An unknown name makes GetField return null, and SetValue then throws.
			case "set": typeof(Module1).GetField(args[++i], BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Next()); break;
			case "open":
				CurrentFileName = args[++i];
				LoadCsvFile();
				break;
			default: throw new ArgumentException("no action " + args[i]);
			}
		}

		output.Append($"{args[0]}: {(shown.Ended ? "ended with " + shown.Result : "open")}, repainted {shown.Repaints}, in front: {(Foreground == MainWindow ? "main window" : Foreground == h ? "dialog" : "none")}\n");
		foreach (Window control in Windows.Where(w => w?.Parent == h)) {
			output.Append($"  {control.Id}: {(control.Enabled ? "enabled" : "disabled")}, check {control.Check}, password {(control.PasswordChar == 0 ? "none" : ((char)control.PasswordChar).ToString())}, repainted {control.Repaints}\n");
			for (int c = 0; c < control.Headers.Count; c++) output.Append($"    column {control.Headers[c]} width {control.Widths[c]}\n");
			foreach (ListItem row in control.Items) output.Append($"    [{((row.State & 61440) == 8192 ? 'x' : ' ')}] {string.Join(" | ", row.Texts)}\n");
		}
		// Only lodge and csvtable keep a scroll helper pointer, at bytes 448 and 736, where their
		// OnInitDialog stores it.
		int helperAt = args[0] == "lodge" ? 448 : args[0] == "csvtable" ? 736 : 0;
		// Entries 4 and 5 of the helper are its x and y position.
		if (helperAt != 0) output.Append($"  scroll position {((int*)*(int*)((nint)dialog + helperAt))[4]} {((int*)*(int*)((nint)dialog + helperAt))[5]}\n");
		// The int at 4 of Employees is the element count in a map's { head, size } layout.
		output.Append($"  rows loaded {((int*)Employees)[1]}\n ");
		// Prints six named statics plus FinalTableColWidth000 to FinalTableColWidth090. The width
		// fields print only when nonzero, and each must hold an int for the cast.
		foreach (string name in "SignedIn imagefileloaded IsReplacement busy showallcolumns Finalchose".Split(' ').Concat(Enumerable.Range(0, 91).Select(n => $"FinalTableColWidth{n:000}"))) {
			object value = typeof(Module1).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			if (!name.StartsWith("FinalTable") || (int)value != 0) output.Append($" {name} {value}");
		}
		return output.Append('\n').ToString();
	}
	// 0 where the template has no such control, as for a command from a menu.
	static unsafe int ControlHandle(void* dialog, int id) {
		CWnd* control = GetDlgItem((CWnd*)dialog, id);
		// Returns the handle from byte 32 of the control object found among the dialog's children.
		return control == null ? 0 : *(int*)((nint)control + 32L);
	}
	static unsafe std.UserMap* UserMap(IEnumerable<string> pairs) {
		var map = (std.UserMap*)@new((uint)sizeof(std.UserMap));
		MapConstruct(map, (uint)sizeof(std.UserNode));
		foreach (string pair in pairs) {
			// The node's key at 16, its CSTPUser1 at 24: id 0, name 4.
			int* node = (int*)@new((uint)sizeof(std.UserNode));
			// The id serves both as the tree key at byte 16 and as the user's id at byte 24; a
			// pair without a colon throws on Split(':')[1].
			node[4] = node[6] = int.Parse(pair.Split(':')[0]);
			CStringSet((ATL.CString*)(node + 7), pair.Split(':')[1]);
			// MapInsertNode does not test for equal keys, so a repeated id is linked again, to the
			// right.
			MapInsertNode(map, node);
		}
		return map;
	}
	// A dialog of one of the program's classes, with its template, message map and virtual functions.
	internal static unsafe void* Create(string dialog) {
		// Only lodge and csvtable pass their own OnInitDialog, and only csvtable its OnNotify;
		// null makes CreateDialog use CDialog's handling, and an unknown name throws.
		switch (dialog) {
		case "imageclass": return CreateDialog<CImageClass>(ImageClassTemplate, &ImageClassGetMessageMap, &ImageClassDoDataExchange, null, null);
		case "imagepayrolldata": return CreateDialog<CImagePayrollData>(ImagePayrollDataTemplate, &ImagePayrollDataGetMessageMap, &ImagePayrollDataDoDataExchange, null, null);
		case "lodge": return CreateDialog<CLodge>(LodgeTemplate, &LodgeGetMessageMap, &LodgeDoDataExchange, &LodgeOnInitDialog, null);
		case "replacement": return CreateDialog<CReplacement>(ReplacementTemplate, &ReplacementGetMessageMap, &ReplacementDoDataExchange, null, null);
		case "useradd": return CreateDialog<CSTPUserAdd>(UserAddTemplate, &UserAddGetMessageMap, &UserAddDoDataExchange, null, null);
		case "usereditor": return CreateDialog<CSTPUserEditor>(UserEditorTemplate, &UserEditorGetMessageMap, &UserEditorDoDataExchange, null, null);
		case "usermanagement": return CreateDialog<CSTPUserManagement>(UserManagementTemplate, &UserManagementGetMessageMap, &UserManagementDoDataExchange, null, null);
		case "csvchoose": return CreateDialog<CCSVChooseClass>(CsvChooseTemplate, &CsvChooseGetMessageMap, &CsvChooseDoDataExchange, null, null);
		case "csvtable": return CreateDialog<CCSVTable>(CsvTableTemplate, &CsvTableGetMessageMap, &CsvTableDoDataExchange, &CsvTableOnInitDialog, &CsvTableOnNotify);
		default: throw new ArgumentException("no dialog " + dialog);
		}
	}
}
