using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	/// <summary>
	/// Popup control for segment codes, shown by BudgetNumberSetupSegmentSearchApplet. Its grid
	/// must expose a Code column, because OnSegmentPopupClosed reads the selected row's Code.
	/// </summary>
	public class BudgetNumberSetupSegmentSearch : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
        protected Welririx.UI.Web.Controls.CheckBox ckEffectiveOnly;
        protected GridColumn Code;
        protected GridColumn Description;
        protected GridColumn EffectiveDate;
        protected GridColumn ExpireDate;
        protected SearchGridLayout sglBudgetSegment;
        protected Grid sGrid;
        protected EditBox ebCode;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the base initialization runs.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
