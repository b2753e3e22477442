// Stand-in for the framework that hosts these applets (the real one is not to be had): the server
// controls that the views declare, the page that holds an applet's view, and the grid's posted state.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
	public class EditBox : TextBox
	{
		public enum TextFormats { NoFormat }
		public string Moniker { get; set; }
		public string Bind { get; set; }
	}

	public class CheckBox : System.Web.UI.WebControls.CheckBox
	{
		public string Moniker { get; set; }
	}

	public class Label : System.Web.UI.WebControls.Label {}
	public class SearchGridLayout : Panel {}
	public class UserControlContainer : Panel {}

	public class Button : System.Web.UI.WebControls.Button
	{
		public enum PredefinedButtons { ButtonOK, ButtonCANCEL }
		public PredefinedButtons PredefinedType { get; set; }
	}

	public class NavigationBar : Control
	{
		public readonly List<Button> Items = new List<Button>();
	}

	public class GridColumn
	{
		public GridColumn() {}
		public GridColumn(string id, string title)
		{
			ID = id;
			Title = title;
		}
		public string ID { get; set; }
		public string Title { get; set; }
		/// <summary>"Entity.Column": the column holds that column of the entity's rows.</summary>
		public string Bind { get; set; }
		public string Moniker { get; set; }
		public EditBox.TextFormats Format { get; set; }
		public bool CanUpdate { get; set; }
		public bool HasPopup { get; set; }
		public bool PopupOnly { get; set; }
		public string PopupRule { get; set; }
		public int Width { get; set; }
		public bool Required { get; set; }
		public string ToolTip { get; set; }
		public int MaxSize { get; set; }
	}

	/// <summary>A grid's rows hold one value per column; the first column is the row's key.</summary>
	[ParseChildren(true)]
	public class Grid : Control
	{
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<GridColumn> Columns { get; } = new List<GridColumn>();
		public List<object[]> Rows = new List<object[]>();
	}

	/// <summary>What a grid posts back: selected, added and updated rows, and the keys of deleted ones.</summary>
	public class GridState
	{
		public readonly List<GridRow> SelectedRows = new List<GridRow>(), AddedRows = new List<GridRow>(), UpdatedRows = new List<GridRow>();
		public readonly List<object> DeletedKeys = new List<object>();

		public class GridRow
		{
			public readonly GridCells Cells = new GridCells();
		}

		public class GridCell
		{
			public string Bind;
			public object Value;
		}

		public class GridCells : List<GridCell>
		{
			public GridCell this[string bind] => Find(c => c.Bind == bind);
			/// <summary>The internal column ID is the bind's column, e.g. "Code" for "BudgetNumberSegment1.Code".</summary>
			public GridCell GetByInternalColumnID(string id) => Find(c => Db.Column(c.Bind) == id);
		}
	}

	public class CmdSetInternalButtonDisabled
	{
		readonly string m_ButtonID;
		readonly bool m_Disabled;

		public CmdSetInternalButtonDisabled(string buttonID, bool disabled)
		{
			m_ButtonID = buttonID;
			m_Disabled = disabled;
		}

		public override string ToString() => "SetInternalButtonDisabled " + m_ButtonID + " " + m_Disabled;
	}

	/// <summary>A form holding the navigation bar, with OK and Cancel, and the applet's view.</summary>
	public class Page : System.Web.UI.Page
	{
		public readonly HtmlForm MainForm = new HtmlForm();
		public readonly List<object> Commands = new List<object>();

		public Page()
		{
			var bar = new NavigationBar();
			bar.Items.Add(new Button { Text = "OK", PredefinedType = Button.PredefinedButtons.ButtonOK });
			bar.Items.Add(new Button { Text = "Cancel", PredefinedType = Button.PredefinedButtons.ButtonCANCEL });
			MainForm.Controls.Add(bar);
			Controls.Add(MainForm);
		}

		public NavigationBar FindNaviBar() => MainForm.Controls.OfType<NavigationBar>().FirstOrDefault();

		public Result AddCommand(object command)
		{
			Commands.Add(command);
			return Result.Success;
		}
	}
}
