/*
 * Tests that drive the two applets through one shared host process and assert on the text each
 * gesture prints. Each test builds a fresh SQLite database file from Schema.sql plus seed rows,
 * points the shared Runner at it, then sends text gestures. Follow-up gestures call m_Runner.Run
 * directly and continue on the same screen. Stored values are then checked by querying the file
 * with the sqlite3 command-line tool.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class HostFixture
{
	/// <summary>
	/// Resolves three levels up from the test output directory to the src folder, where Run reads
	/// Schema.sql.
	/// </summary>
	public static readonly string Src = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../src"));
	public readonly Runner Runner = Runner.Start(Src);
}

/// <summary>What the two applets do, run through the example's host, with the real views, on a database made from the schema.</summary>
public class BudgetNumberSetupTests : IClassFixture<HostFixture>
{
	/// <summary>
	/// Formats a date relative to today, e.g. Day(-1) is yesterday, so expected screen text and
	/// seeded rows follow the run date.
	/// </summary>
	static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
	/// <summary>
	/// The second segment definition has an empty name, and the opened applet labels its column
	/// Segment2. Segment1 codes: 10 has no dates, 110 took effect nine days ago, and 210 expired
	/// yesterday.
	/// </summary>
	static readonly string Segments = "INSERT INTO BudgetSegmentDef VALUES (1, 'Fund', 4), (2, '', 3);"
		+ $"INSERT INTO BudgetNumberSegment1 VALUES ('10', 'General', NULL, NULL), ('110', 'Grants', '{Day(-9)}', NULL), ('210', 'Closed', NULL, '{Day(-1)}');"
		+ "INSERT INTO BudgetNumberSegment2 VALUES ('20', 'Ops', NULL, NULL);";
	/// <summary>
	/// Adds two budget numbers on the same segments: key 1 has no expiry, and key 2 expired three
	/// days ago.
	/// </summary>
	static readonly string Numbers = Segments + "INSERT INTO BudgetNumber (Code, Description, ExpireDate, \"Segment1.Code\", \"Segment2.Code\") VALUES "
		+ $"('10-20', 'Running', NULL, '10', '20'), ('110-20', 'Old', '{Day(-3)}', '110', '20');";
	/// <summary>
	/// Every Run starts with this gesture so that the main applet is on screen.
	/// </summary>
	const string Main = "open Welririx.Resources.BudgetNumberSetupMainApplet";
	readonly Runner m_Runner;
	/// <summary>
	/// Keeps the file made by the latest Run so a test can query it after its gestures.
	/// </summary>
	string m_Database;

	public BudgetNumberSetupTests(HostFixture host)
	{
		m_Runner = host.Runner;
	}

	/// <summary>
	/// Closing stdin lets sqlite3 finish the script, and stdout is read fully before waiting for
	/// exit. The output is trimmed, so a count comes back as "2" and a NULL column as "".
	/// </summary>
	static string Sqlite(string database, string sql)
	{
		var sqlite = Process.Start(new ProcessStartInfo("sqlite3", database) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
		sqlite.StandardInput.Write(sql);
		sqlite.StandardInput.Close();
		string output = sqlite.StandardOutput.ReadToEnd().Trim();
		sqlite.WaitForExit();
		return output;
	}

	/// <summary>Makes a database from the schema and the rows, then runs the gestures; answers what the last one printed.</summary>
	string Run(string rows, params string[] gestures)
	{
		// GetTempFileName leaves an empty file, which sqlite3 opens as a new database before the
		// schema and rows are applied.
		m_Database = Path.GetTempFileName();
		Sqlite(m_Database, File.ReadAllText(Path.Combine(HostFixture.Src, "Schema.sql")) + rows);
		m_Runner.Use(m_Database);
		// Gestures run in order and only the last screen is returned. Every caller passes at least
		// Main, since Last throws on an empty sequence.
		return gestures.Select(m_Runner.Run).ToList().Last();
	}

	[Fact]
	public void OpenAddsOneColumnPerSegment() =>
		Assert.Contains("columns: gcBudgetNumberKey=Key | gcCode=Code | gcDescription=Description | Segment1=Fund | Segment2=Segment2\n", Run(Segments, Main));

	[Fact]
	public void OpenWithNoSegmentHidesTheGrid()
	{
		string screen = Run("", Main);
		Assert.Contains("message: No budget number segments are defined. Define the segments first.\n", screen);
		// With no segment defined, search is disabled and the grid is hidden, not shown empty.
		Assert.Contains("command: SetInternalButtonDisabled SearchSearchButton True\nnavigation: \ngrid hidden\n", screen);
	}

	[Fact]
	public void SearchByStatus()
	{
		// The default status lists only key 1, Expired lists only key 2, and All lists both.
		Assert.EndsWith("1: 1 | 10-20 | Running | 10 | 20\n", Run(Numbers, Main, "click PerformSearch"));
		Assert.EndsWith("1: 2 | 110-20 | Old | 110 | 20\n", m_Runner.Run("set ddbStatus Expired") + m_Runner.Run("click PerformSearch"));
		Assert.EndsWith("Segment2=Segment2\n1: 1 | 10-20 | Running | 10 | 20\n2: 2 | 110-20 | Old | 110 | 20\n", m_Runner.Run("set ddbStatus All") + m_Runner.Run("click PerformSearch"));
	}

	[Fact]
	public void AddJoinsTheSegmentCodes() =>
		Assert.EndsWith("1: 1 | 10-20 | Fund A | 10 | 20\n",
			Run(Segments, Main, "cell new gcDescription Fund A", "cell new Segment1 10", "cell new Segment2 20", "click OnClickAddBudgetNumber"));

	[Fact]
	public void AddRefusesADuplicateCodeAndAnEmptySegment()
	{
		Assert.Contains("message: Budget number 10-20 already exists.\n", Run(Numbers, Main, "cell new Segment1 10", "cell new Segment2 20", "click OnClickAddBudgetNumber"));
		Assert.Contains("message: Segment2 is required.\n", m_Runner.Run("cell new Segment1 11") + m_Runner.Run("click OnClickAddBudgetNumber"));
		// The count staying at the two seeded rows shows that neither refused add wrote anything.
		Assert.Equal("2", Sqlite(m_Database, "SELECT count(*) FROM BudgetNumber;"));
	}

	[Fact]
	public void UpdateSavesTheDescription() =>
		Assert.Contains("1: 1 | 10-20 | Main fund | 10 | 20\n", Run(Numbers, Main, "click PerformSearch", "cell 1 gcDescription Main fund", "click OnClickUpdateBudgetNumber"));

	[Fact]
	public void UpdateRefusesAChangedSegment()
	{
		// After the refusal the grid shows row 1 with its stored segment code again.
		string screen = Run(Numbers, Main, "click PerformSearch", "cell 1 Segment1 110", "click OnClickUpdateBudgetNumber");
		Assert.Contains("message: The segment codes of a budget number cannot be modified.\n", screen);
		Assert.Contains("1: 1 | 10-20 | Running | 10 | 20\n", screen);
	}

	[Fact]
	public void PopupWritesTheChosenCodeIntoTheCell()
	{
		Assert.Contains("[BudgetNumberSetupSegmentSearchApplet] Fund Popup\n", Run(Segments, Main, "popup new Segment1"));
		// Row 2 of the popup list is code 110, between 10 and 210.
		Assert.EndsWith("cell new/BudgetNumber.Segment1.Code = 110\n", m_Runner.Run("select 2") + m_Runner.Run("click SelectRecord"));
	}

	[Fact]
	public void ExpireSetsYesterday()
	{
		// Once row 1 is expired, the default status search no longer lists it.
		Assert.DoesNotContain("1: ", Run(Numbers, Main, "click PerformSearch", "select 1", "click OnBudgetNumberExpire"));
		Assert.Equal(Day(-1), Sqlite(m_Database, "SELECT date(ExpireDate) FROM BudgetNumber WHERE BudgetNumberKey = 1;"));
	}

	[Fact]
	public void ActivateClearsTheExpireDate()
	{
		Assert.DoesNotContain("1: ", Run(Numbers, Main, "set ddbStatus Expired", "click PerformSearch", "select 1", "click OnBudgetNumberActivate"));
		// sqlite3 prints NULL as an empty line, so "" means the expiry date was cleared.
		Assert.Equal("", Sqlite(m_Database, "SELECT ExpireDate FROM BudgetNumber WHERE BudgetNumberKey = 2;"));
	}

	[Fact]
	public void PopupOpensOnTheCellsCode() =>
		Assert.EndsWith($"ebCode = 10 (max 4)\nebDescription =  (max 0)\ncolumns: Code=Code | Description=Description | EffectiveDate=Effective | ExpireDate=Expires\n1: 10 | General |  | \n2: 110 | Grants | {Day(-9)} | \n",
			Run(Numbers, Main, "click PerformSearch", "popup 1 Segment1"));

	[Fact]
	public void SearchCodes()
	{
		// Code 10 matches 10, 110 and 210. The effective-only filter then drops 210, which expired
		// yesterday, and description "gr" keeps only Grants.
		Assert.EndsWith($"2: 110 | Grants | {Day(-9)} | \n3: 210 | Closed |  | {Day(-1)}\n", Run(Segments, Main, "popup new Segment1", "set ebCode 10", "click PerformSearch"));
		Assert.EndsWith($"1: 10 | General |  | \n2: 110 | Grants | {Day(-9)} | \n", m_Runner.Run("set ckEffectiveOnly true") + m_Runner.Run("click PerformSearch"));
		Assert.EndsWith($"columns: Code=Code | Description=Description | EffectiveDate=Effective | ExpireDate=Expires\n1: 110 | Grants | {Day(-9)} | \n",
			m_Runner.Run("set ebDescription gr") + m_Runner.Run("click PerformSearch"));
	}

	[Fact]
	public void SelectTakesOnlyACodeEffectiveToday()
	{
		// Adds Segment2 code 21, effective and expiring today; 22, expired yesterday; and 23,
		// effective tomorrow.
		string rows = Segments + $"INSERT INTO BudgetNumberSegment2 VALUES ('21', 'Today', '{Day(0)}', '{Day(0)}'), ('22', 'Gone', NULL, '{Day(-1)}'), ('23', 'Soon', '{Day(1)}', NULL);";
		Assert.EndsWith($"3: 22 | Gone |  | {Day(-1)}\n4: 23 | Soon | {Day(1)} | \n", Run(rows, Main, "popup new Segment2", "click PerformSearch"));
		foreach (string row in new[] { "3", "4" })
			Assert.Contains("message: The segment code is not effective today.\n[BudgetNumberSetupSegmentSearchApplet]", m_Runner.Run("select " + row) + m_Runner.Run("click SelectRecord"));
		// Code 21 is accepted, so a code whose effective and expiry dates are both today counts as
		// effective.
		Assert.EndsWith("cell new/BudgetNumber.Segment2.Code = 21\n", m_Runner.Run("select 2") + m_Runner.Run("click SelectRecord"));
	}

	[Fact]
	public void DeleteRemovesAnUnusedCode()
	{
		Assert.EndsWith("Expires\n1: 10 | General |  | \n", Run(Segments, Main, "popup new Segment1", "delete 2", "click CheckDeleteRecord"));
		// Deletion is checked in the table itself, not only on screen.
		Assert.Equal("0", Sqlite(m_Database, "SELECT count(*) FROM BudgetNumberSegment1 WHERE Code = '110';"));
	}

	[Fact]
	public void DeleteRefusesACodeInUse()
	{
		// Code 10 is used by budget number 10-20, so deletion is refused and the row stays listed.
		string screen = Run(Numbers, Main, "popup new Segment1", "delete 1", "click CheckDeleteRecord");
		Assert.Contains("message: Segment code 10 cannot be deleted: a budget number uses it.\n", screen);
		Assert.Contains("1: 10 | General |  | \n", screen);
	}
}
