// The start: a console host doing the framework host's part. It starts ASP.NET on src/, opens
// applets, turns gestures read one a line into posted control values and rule calls, and prints
// what the open applet shows. Gestures:
//   open <moniker>              open an applet (SetDefaultValues, InitView, InitialLoad)
//   set <control> <value>       post a control's value
//   cell <row|new> <column> <value>  post a grid cell's value (row numbers as printed)
//   select <row>, delete <row>  mark a grid row
//   popup <row|new> <column>    open the cell's popup (calls the column's PopupRule)
//   click <rule>                call the applet's public method with the grid's state
// While a popup is open, gestures go to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

public class Runner : MarshalByRefObject
{
	SearchApplet m_Root;
	readonly List<string> m_Selected = new List<string>(), m_Deleted = new List<string>();

	static void Main(string[] args)
	{
		var runner = Start(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')));
		runner.Use(args[0]);
		for (string line; (line = Console.ReadLine()) != null;)
			Console.Write(runner.Run(line));
	}

	/// <summary>Starts ASP.NET on the application folder; this assembly must be in its bin/.</summary>
	public static Runner Start(string srcDir) => (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", srcDir);

	public override object InitializeLifetimeService() => null;

	public void Use(string database)
	{
		ServerApplication.Database = database;
		m_Root = null;
	}

	SearchApplet Active
	{
		get
		{
			var applet = m_Root;
			while (applet?.Child != null)
				applet = applet.Child;
			return applet;
		}
	}

	public string Run(string gesture)
	{
		HttpContext.Current = new HttpContext(new SimpleWorkerRequest("", "", new StringWriter()));
		string[] word = gesture.Split(' ');
		string rest(int from) => string.Join(" ", word.Skip(from));
		var output = new StringBuilder("> " + gesture + "\n");
		try
		{
			var applet = Active;
			Result result = Result.Success;
			switch (word[0])
			{
				case "open":
					m_Root = (SearchApplet)ServerApplication.NewComponent(word[1], null);
					result = m_Root.Open(new Welririx.UI.Web.Controls.Page());
					break;
				case "set":
					bool isBox = SearchApplet.AllControls(applet.View).FirstOrDefault(c => c.ID == word[1]) is ICheckBoxControl;
					applet.VContext.ControlValues[word[1]] = isBox ? (object)bool.Parse(word[2]) : rest(2);
					break;
				case "cell":
					applet.VContext.ControlValues[CellID(applet.FindGrid(), word[1], word[2])] = rest(3);
					break;
				case "select":
					m_Selected.Add(word[1]);
					break;
				case "delete":
					m_Deleted.Add(word[1]);
					break;
				case "popup":
					Grid grid = applet.FindGrid();
					string id = applet.VContext.SourceID = CellID(grid, word[1], word[2]);
					applet.VContext.ControlValues[id] = applet.VContext.ControlValues[id] ?? Row(applet, word[1]).Cells[Column(grid, word[2]).Bind].Value;
					m_Selected.Clear();
					m_Deleted.Clear();
					result = Call(applet, Column(grid, word[2]).PopupRule);
					break;
				case "click":
					result = Click(applet, word[1]);
					break;
				default:
					output.AppendLine("unknown gesture");
					break;
			}
			if (!result.IsSuccess)
				output.AppendLine("error: " + result.Message);
		}
		catch (Exception e)
		{
			output.AppendLine("error: " + (e.InnerException ?? e).Message);
		}
		if (m_Root != null)
			Show(output);
		return output.ToString();
	}

	static Result Call(SearchApplet applet, string rule) => (Result)applet.GetType().GetMethod(rule, Type.EmptyTypes).Invoke(applet, null);

	static GridColumn Column(Grid grid, string id) => grid.Columns.First(c => c.ID == id);
	static List<string> PostedCells(SearchApplet applet, Grid grid) =>
		applet.VContext.ControlValues.Keys.Cast<string>().Where(k => k.StartsWith(grid.ID + "/")).ToList();
	static string CellID(Grid grid, string row, string column) => grid.ID + "/" + row + "/" + Column(grid, column).Bind;

	/// <summary>A grid row as posted: the shown values, with the posted cells in their place.</summary>
	static GridState.GridRow Row(SearchApplet applet, string row)
	{
		Grid grid = applet.FindGrid();
		var posted = new GridState.GridRow();
		for (int i = 0; i < grid.Columns.Count; i++)
			posted.Cells.Add(new GridState.GridCell
			{
				Bind = grid.Columns[i].Bind,
				Value = applet.VContext.ControlValues[CellID(grid, row, grid.Columns[i].ID)] ?? (row == "new" ? null : grid.Rows[int.Parse(row) - 1][i])
			});
		return posted;
	}

	/// <summary>Posts the grid's state, calls the rule, then drops what was posted for the grid.</summary>
	Result Click(SearchApplet applet, string rule)
	{
		Grid grid = applet.FindGrid();
		var cells = PostedCells(applet, grid);
		var rows = cells.Select(k => k.Split('/')[1]).Distinct().ToList();
		var state = new GridState();
		state.AddedRows.AddRange(rows.Where(r => r == "new").Select(r => Row(applet, r)));
		state.UpdatedRows.AddRange(rows.Where(r => r != "new").Select(r => Row(applet, r)));
		state.SelectedRows.AddRange(m_Selected.Select(r => Row(applet, r)));
		state.DeletedKeys.AddRange(m_Deleted.Select(r => grid.Rows[int.Parse(r) - 1][0]));
		applet.VContext.ControlValues[grid.ID] = state;
		m_Selected.Clear();
		m_Deleted.Clear();
		try
		{
			return Call(applet, rule);
		}
		finally
		{
			foreach (string key in cells.Append(grid.ID))
				applet.VContext.ControlValues.Remove(key);
		}
	}

	static string Text(object value) =>
		value is DateTime date ? (date == NullDefault.DateTimeDefault ? "" : date.ToString("yyyy-MM-dd")) : Convert.ToString(value);

	/// <summary>Prints the open applet: title, messages, page commands, navigation bar, grid and posted cells.</summary>
	void Show(StringBuilder output)
	{
		for (var applet = m_Root; applet != null; applet = applet.Child)
		{
			output.Append(string.Concat(applet.Messages.Select(m => "message: " + m + "\n")));
			applet.Messages.Clear();
		}
		var active = Active;
		output.AppendLine("[" + active.GetType().Name + "] " + active.DefaultTitle);
		output.Append(string.Concat(active.Page.Commands.Select(c => "command: " + c + "\n")));
		active.Page.Commands.Clear();
		output.AppendLine("navigation: " + string.Join(" ", active.Page.FindNaviBar().Items.Select(b => b.Text)));
		if (active.View == null)
			return;
		foreach (EditBox box in SearchApplet.AllControls(active.View).OfType<EditBox>())
			output.AppendLine(box.ID + " = " + (active.VContext.ControlValues[box.ID] ?? box.Text) + " (max " + box.MaxLength + ")");
		Grid grid = active.FindGrid();
		if (!grid.Visible)
		{
			output.AppendLine("grid hidden");
			return;
		}
		output.AppendLine("columns: " + string.Join(" | ", grid.Columns.Select(c => c.ID + "=" + c.Title)));
		for (int i = 0; i < grid.Rows.Count; i++)
			output.AppendLine((i + 1) + ": " + string.Join(" | ", grid.Rows[i].Select(Text)));
		foreach (string key in PostedCells(active, grid).OrderBy(k => k))
			output.AppendLine("cell " + key.Substring(grid.ID.Length + 1) + " = " + Text(active.VContext.ControlValues[key]));
	}
}
