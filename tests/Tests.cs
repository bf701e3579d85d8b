/*
 * Drives the program through Program.Run with scripted actions and checks its printed report, so
 * each test reads as a user session against the window table in User32. All tests share Module1's
 * static fields and that table, so Run resets the globals before each session. Test
 * parallelization is turned off for the assembly because concurrent runs would overwrite the same
 * statics.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using static Module1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Module1Tests {
	/// <summary>
	/// Four header columns, ids out of order, a blank line and a second row with id 1. The expected
	/// table shows rows 1, 2 and 3 with Ann, so the blank line is skipped and the first row for a
	/// duplicate id is the one kept.
	/// </summary>
	const string Staff = "id,name,dept,note\n3,Cid,ops,\n1,Ann,hr,\n\n2,Bob,,\n1,Dup,x,\n";

	// Each run starts as the program does: globals zero, no file, no rows.
	static string Run(params string[] args) {
		// Only non-constant static int fields are zeroed, so a session's flags such as SignedIn or
		// imagefileloaded cannot leak into the next. The Windows list is not cleared, so handles
		// keep growing across runs.
		foreach (FieldInfo field in typeof(Module1).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (field.FieldType == typeof(int) && !field.IsLiteral) field.SetValue(null, 0);
		CurrentFileName = null;
		ReleaseEmployees();
		return Program.Run(args);
	}
	/// <summary>
	/// Each call writes a new temporary file, so tests never read another test's edits.
	/// </summary>
	static string Csv(string text) {
		string path = Path.GetTempFileName();
		File.WriteAllText(path, text);
		return path;
	}

	[Fact]
	public unsafe void MapsReachTheirHandlersOrCDialogsAndPassOverOtherIds() {
		Assert.Contains("ended with 1", Run("imagepayrolldata", "click", "1"));
		Assert.Contains("ended with 2", Run("usermanagement", "click", "2"));
		Assert.Contains("usermanagement: open", Run("usermanagement", "click", "5", "click", "1006"));
		void* users = Program.Create("usermanagement");
		// Reads an int at offset 224 of the created dialog object and uses it as a handle into
		// Windows; that window must carry control id 1010.
		Assert.Equal(1010, Windows[*(int*)((nint)users + 224)].Id);
	}

	[Fact]
	public void TableShowsEmployeesInKeyOrderWithFilledColumns() {
		string shown = Run("csvtable", "open", Csv(Staff));
		Assert.Contains("column dept width 100\n    [ ] 1 | Ann | hr\n    [ ] 2 | Bob | \n    [ ] 3 | Cid | ops\n", shown);
		// Every row leaves note empty, and that column is never shown. Bob's empty dept still
		// shows, because other rows fill dept.
		Assert.DoesNotContain("column note", shown);
	}

	[Fact]
	public void AllColumnsToggleAndWidthsAreSavedOnlyInThatMode() {
		string file = Csv(Staff);
		// Without clicking 1109 first, a width change is not written to the saved settings.
		Assert.DoesNotContain("FinalTableColWidth", Run("csvtable", "open", file, "width", "1", "150"));
		// Clicking 1109 three times leaves all-columns mode on. The 150 set while it was on
		// survives the off and on toggles.
		string shown = Run("csvtable", "open", file, "click", "1109", "width", "1", "150", "click", "1109", "click", "1109");
		Assert.Contains("column name width 150\n    column dept width 100\n    column note width 100\n", shown);
		Assert.Contains("showallcolumns 1 Finalchose 0 FinalTableColWidth000 100 FinalTableColWidth001 150 FinalTableColWidth002 100 FinalTableColWidth003 100\n", shown);
		// An even number of clicks turns the mode off, and the empty note column is hidden again.
		Assert.DoesNotContain("column note", Run("csvtable", "open", file, "click", "1109", "click", "1109"));
	}

	[Fact]
	public void TickChecksARowUnlessAnImageFileIsLoaded() {
		Assert.Contains("[x] 1 | Ann", Run("csvtable", "open", Csv(Staff), "tick", "0", "1"));
		Assert.Contains("[ ] 1 | Ann", Run("csvtable", "open", Csv(Staff), "set", "imagefileloaded", "1", "tick", "0", "1"));
	}

	[Fact]
	public unsafe void ReloadShowsTheChangedFile() {
		Run("csvtable", "open", CurrentFileName = Csv(Staff));
		// Handles are window table indexes. Offset 32 of the dialog object is where NewWindow
		// stores the dialog's own handle.
		int dialog = *(int*)((nint)Program.Create("csvtable") + 32);
		File.WriteAllText(CurrentFileName, "id,name\n7,Eve\n");
		// Sends message 273 with 1110 as wParam, the same path a click on control 1110 takes. The
		// dialog should then reread the file rewritten just above.
		SendMessageA(dialog, 273u, 1110u, 0);
		// The list view is the next window created after the dialog, so its handle is one more
		// than the dialog's.
		Assert.Equal(new[] { "7", "Eve" }, Windows[dialog + 1].Items[0].Texts);
	}

	[Fact]
	public void TableOkClearsAndCancelReleasesRowsWithoutAnImageFile() {
		string shown = Run("csvtable", "open", Csv(Staff), "click", "1");
		Assert.Contains("ended with 0, repainted 0, in front: main window", shown);
		Assert.DoesNotContain("column id", shown);
		Assert.Contains("rows loaded 0", Run("csvtable", "open", Csv(Staff), "click", "2"));
		Assert.Contains("rows loaded 3", Run("csvtable", "open", Csv(Staff), "set", "imagefileloaded", "1", "click", "2"));
	}

	[Fact]
	public void ScrollingStaysWithinDisplayLessPage() {
		// The first run scrolls before any size is set and sizes the window last. The second run
		// sizes it first. Both must end inside the same limits.
		Assert.Contains("scroll position 40 40", Run("csvtable", "wheel", "120", "hscroll", "5", "300", "vscroll", "1", "0", "wheel", "-120", "size", "600", "400"));
		Assert.Contains("scroll position 40 0", Run("lodge", "size", "600", "400", "hscroll", "7", "0", "vscroll", "2", "0"));
	}

	[Fact]
	public void LodgeCheckEnablesOnlyWhenNoOneIsSignedIn() {
		string shown = Run("lodge", "check", "1049", "1");
		Assert.Contains("lodge: open, repainted 1", shown);
		Assert.Contains("1002: enabled", shown);
		// With someone signed in, checking 1049 still leaves 1002 disabled.
		Assert.Contains("1002: disabled", Run("lodge", "set", "SignedIn", "1", "check", "1049", "1"));
		Assert.Contains("1002: disabled", Run("lodge", "check", "1049", "1", "check", "1049", "0"));
	}

	[Theory]
	[InlineData("1")]
	[InlineData("2")]
	public void LodgeOkAndCancelReleaseRows(string button) {
		string shown = Run("lodge", "open", Csv(Staff), "click", button);
		Assert.Contains($"ended with {button}, repainted 0, in front: none", shown);
		Assert.Contains("rows loaded 0", shown);
	}

	[Fact]
	public void CsvChoiceKeepsOneOptionAndCancelChoosesThree() {
		string first = Run("csvchoose", "check", "1007", "1", "check", "1006", "1");
		Assert.Contains("1007: enabled, check 0", first);
		Assert.Contains("Finalchose 1", first);
		string second = Run("csvchoose", "check", "1006", "1", "check", "1007", "1");
		Assert.Contains("1006: enabled, check 0", second);
		Assert.Contains("Finalchose 2", second);
		// The pattern spans lines, so Finalchose 3 must appear somewhere after the dialog ended
		// with 2.
		Assert.Matches("ended with 2(.|\n)*Finalchose 3", Run("csvchoose", "click", "2"));
		Assert.Contains("ended with 1", Run("csvchoose", "click", "1"));
	}

	[Theory]
	[InlineData("useradd", "1060")]
	[InlineData("usereditor", "1003")]
	public void ShowPasswordsUnmasksBothEdits(string dialog, string second) {
		Assert.Contains(second + ": enabled, check 0, password *", Run(dialog));
		string shown = Run(dialog, "click", "1061");
		Assert.Contains("1058: enabled, check 0, password none, repainted 1", shown);
		Assert.Contains(second + ": enabled, check 0, password none, repainted 1", shown);
		Assert.Contains("ended with 2", Run(dialog, "click", "2"));
	}

	[Theory]
	[InlineData("replacement", "none", "set", "IsReplacement", "1", "click", "2")]
	[InlineData("imageclass", "main window", "open", "", "set", "imagefileloaded", "1", "click", "2")]
	public void CloseClearsTheReplacementOrTheImageFileAndItsRows(string dialog, string front, params string[] actions) {
		// InlineData accepts only constants, so an empty path is replaced here with a freshly
		// written file.
		if (actions[1] == "") actions[1] = Csv(Staff);
		string shown = Run(new[] { dialog }.Concat(actions).ToArray());
		Assert.Contains($"ended with 2, repainted 0, in front: {front}", shown);
		Assert.Contains("rows loaded 0\n  SignedIn 0 imagefileloaded 0 IsReplacement 0", shown);
	}

	[Theory]
	[InlineData("1.5", "-1.25", "less False, greater True, equal False")]
	[InlineData("-1.25", "-1.75", "less True, greater False, equal False")]
	[InlineData("invalid", "3", "less False, greater False, equal False")]
	[InlineData("2", "null", "less False, greater False, equal False")]
	[InlineData("null", "null", "less False, greater False, equal True")]
	[InlineData("1", "1.000005", "less True, greater False, equal True")]
	[InlineData("1", "1.00001", "less True, greater False, equal False")]
	public void DatesCompareByTheirRules(string left, string right, string expected) => Assert.Equal(expected + "\n", Run("date", left, right));

	[Fact]
	public void UserListCopyOwnsItsTexts() => Assert.Equal("users: 1:Ann 2:Bob 3:Cid\n", Run("users", "2:Bob", "1:Ann", "3:Cid"));

	[Fact]
	public void StringsAssignAndAppendShortAndLong() {
		Assert.Equal("assigned and appended: abcdef\none char: a\n", Run("string", "abc", "def"));
		// Sixteen characters plus ten more check a longer assign and append beside the three plus
		// three case.
		Assert.Equal("assigned and appended: abcdefghijklmnopqrstuvwxyz\none char: a\n", Run("string", "abcdefghijklmnop", "qrstuvwxyz"));
	}

	[Fact]
	public void ArchiveReadsBackWhatWasWrittenThenEndOfFile() =>
		Assert.Equal("read: 1 -2 4000000000, then end of file\n", Run("archive", "1", "-2", "4000000000"));

	[Fact]
	public void DecryptUndoesEncrypt() {
		string shown = Run("crypt", "42", "hello");
		Assert.EndsWith("decrypted hello\n", shown);
		// The printed output must not contain this dashed hex sequence.
		Assert.DoesNotContain("68-65-6C-6C-6F", shown);
	}
}
