// Stand-in for the framework that hosts these applets (the real one is not to be had): the applet
// runtime, which loads an applet's view into its page, keeps its state, posted control values,
// messages and child applets, and runs searches, select, delete and validation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>What a postback brings: the control that raised it and the posted control values.</summary>
	public class ViewContext
	{
		public string SourceID;
		public readonly Hashtable ControlValues = new Hashtable();
	}
}

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] p_arrInfo);
}

namespace Welririx.Search
{
	public abstract class SearchApplet
	{
		readonly Hashtable m_State = new Hashtable();
		SearchApplet m_Parent;
		EventDelegate m_OnClose;
		/// <summary>Collection monikers to search, each under its name.</summary>
		protected readonly Dictionary<string, string> CompList = new Dictionary<string, string>();
		public readonly ViewContext VContext = new ViewContext();
		public readonly List<string> Messages = new List<string>();
		public Welririx.UI.Web.Controls.Page Page { get; private set; }
		public Control View { get; private set; }
		public string DefaultTitle { get; protected set; }
		/// <summary>The open popup, if any.</summary>
		public SearchApplet Child { get; private set; }

		protected abstract string PageUrl { get; }
		protected string PagePath => "~";
		protected string CurrentUser => System.Environment.UserName;

		public static IEnumerable<Control> AllControls(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
		public Grid FindGrid() => AllControls(View).OfType<Grid>().First();

		/// <summary>The host's lifecycle: SetDefaultValues, the InitView taking these arguments, InitialLoad.</summary>
		public Result Open(Welririx.UI.Web.Controls.Page page, params object[] args)
		{
			Page = page;
			Result result = SetDefaultValues();
			if (result.IsSuccess)
				result += (Result)GetType().GetMethods().First(m => m.Name == "InitView" && m.GetParameters().Length == args.Length).Invoke(this, args);
			return result.IsSuccess ? result + InitialLoad() : result;
		}

		protected virtual Result SetDefaultValues() => Result.Success;
		protected virtual void CleanUpStateSettings() {}
		public virtual Result InitView() => Result.Success;
		protected virtual Result InitialLoad() => Result.Success;

		protected Result InitView(bool p_bPopup, string p_sPageUrl)
		{
			View = Page.LoadControl(p_sPageUrl);
			Page.MainForm.Controls.Add(View);
			return Result.Success;
		}

		protected Result InitView(bool p_bPopup, bool p_bSearchOnLoad, string p_sPageUrl, DBOperativeCollection p_oWhere = null) =>
			InitView(p_bPopup, p_sPageUrl);

		protected object GetStateValue(string key) => m_State[key];
		protected void SaveStateValue(string key, object value) => m_State[key] = value;
		protected void ClearStateValue(string key) => m_State.Remove(key);

		protected string GetDecoratedName(string name) => name;
		protected Control FindControl(string name) => View.FindControl(name);

		/// <summary>The control's posted value, else its current one.</summary>
		protected object GetControlValue(string name)
		{
			if (VContext.ControlValues.ContainsKey(name))
				return VContext.ControlValues[name];
			Control control = FindControl(name);
			return control is ICheckBoxControl box ? box.Checked : (object)(control as ITextControl)?.Text;
		}

		protected object GetControlValueContaining(string name) => GetControlValue(AllControls(View).First(c => c.ID != null && c.ID.Contains(name)).ID);

		protected Result SetControlValue(string name, object value)
		{
			VContext.ControlValues[name] = value;
			return Result.Success;
		}

		protected Result OpenMessageBox(string message)
		{
			Messages.Add(message);
			return Result.Success;
		}

		protected string LoadLocalString(string id, string value)
		{
			string text = id;
			ServerApplication.Strings.LoadLocalString(ref text, this, id);
			return string.Format(text, value);
		}

		protected object NewComponent(string moniker, string user) => ServerApplication.NewComponent(moniker, user);

		/// <summary>Opens the child applet as a popup; its SelectRecord hands its grid state to the delegate.</summary>
		protected Result CallChildApplet(string moniker, EventDelegate onClose, object[] args)
		{
			Child = (SearchApplet)NewComponent(moniker, CurrentUser);
			Child.m_Parent = this;
			Child.m_OnClose = onClose;
			return Child.Open(new Welririx.UI.Web.Controls.Page(), args);
		}

		protected Result SelectRecord()
		{
			CleanUpStateSettings();
			m_Parent.Child = null;
			return m_OnClose(GetControlValue(FindGrid().ID));
		}

		public Result PerformSearch() => PerformSearch(new DBOperativeCollection(), false);

		/// <summary>
		/// Fills the grid from the collection registered in CompList, else from the entity its first
		/// column binds to; unless substitute, the layout's typed criteria are added.
		/// </summary>
		protected virtual Result PerformSearch(DBOperativeCollection where, bool substitute)
		{
			Grid grid = FindGrid();
			if (!substitute)
				foreach (EditBox box in AllControls(View).OfType<SearchGridLayout>().SelectMany(AllControls).OfType<EditBox>())
				{
					string text = Converter.CastToString(GetControlValue(box.ID));
					if (text.Length > 0)
						where.Add(new IDOperativeByCommonID(null, box.Bind, ComparisonOperator.Contains, text));
				}
			List<Dictionary<string, object>> rows;
			if (CompList.Count > 0)
			{
				var collection = (BusinessCollection)NewComponent(CompList.Keys.First(), CurrentUser);
				collection.Load(where);
				rows = collection.Items.Select(o => o.Values).ToList();
			}
			else
				rows = Db.Select(Db.Table(grid.Columns[0].Bind), where, null);
			grid.Rows = rows.Select(row => grid.Columns.Select(c => row[Db.Column(c.Bind)]).ToArray()).ToList();
			return Result.Success;
		}

		/// <summary>Deletes the grid's deleted keys from the entity its first column binds to.</summary>
		protected Result DeleteRecord()
		{
			Grid grid = FindGrid();
			string bind = grid.Columns[0].Bind;
			foreach (object key in ((GridState)GetControlValue(grid.ID)).DeletedKeys)
			{
				Db.Execute("DELETE FROM \"" + Db.Table(bind) + "\" WHERE \"" + Db.Column(bind) + "\" = @p0", key);
				grid.Rows.RemoveAll(row => key.Equals(row[0]));
			}
			return Result.Success;
		}

		/// <summary>Refuses an added or updated row with an empty required cell.</summary>
		protected bool ValidatePageControls()
		{
			Grid grid = FindGrid();
			var state = GetControlValue(grid.ID) as GridState;
			foreach (var row in state == null ? new GridState.GridRow[0] : state.AddedRows.Concat(state.UpdatedRows))
				foreach (GridColumn column in grid.Columns.Where(c => c.Required && Converter.CastToString(row.Cells[c.Bind].Value).Length == 0))
				{
					OpenMessageBox(column.Title + " is required.");
					return false;
				}
			return true;
		}
	}
}
