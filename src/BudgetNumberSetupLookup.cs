/*
 * Declares the controls of the lookup page that the main budget number applet loads, which at run
 * time adds one segment column per defined budget segment to its grid.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace Welririx.Resources
{
	public class BudgetNumberSetupLookup : System.Web.UI.UserControl
	{
        protected Welririx.UI.Web.Controls.SearchGridLayout sglBudgetNumber;
        protected Welririx.UI.Web.Controls.Label lblBudgetNumber;
        protected Welririx.UI.Web.Controls.UserControlContainer uccBudgetNumber;
        /// <summary>
        /// The control ID must stay gridBudgetNumber, because the main applet finds this grid by
        /// that name.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gridBudgetNumber;
        protected Welririx.UI.Web.Controls.GridColumn gcBudgetNumberKey;
        protected Welririx.UI.Web.Controls.GridColumn gcCode;
        protected Welririx.UI.Web.Controls.GridColumn gcDescription;

	
        protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
