using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Search;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Resources
{
	/// <summary>
	/// Search applet for budget numbers. On first load it appends one grid column per defined
	/// segment, in position order, and the add and update paths rely on that same order to map the
	/// SegmentN cells.
	/// </summary>
	public class BudgetNumberSetupMainApplet : SearchApplet
	{
		#region private members, constants, and results
        private const string m_BUDGET_NUMBERS						= "BudgetNumberCollection";
        private const string m_BUDGET_NUMBERSMoniker				= "Welririx.Resources.BudgetNumberCollection";
        private const string m_BUDGET_NUMBERMoniker					= "Welririx.Resources.BudgetNumber";
		private const string m_BUDGET_SEGMENT_DEFINTIONSMoniker		= "Welririx.Resources.BudgetSegmentDefCollection";
        private const string m_BUDGET_SEGMENT_DEFINTIONMoniker		= "Welririx.Resources.BudgetSegmentDef";
		private const string m_BUDGET_NUMBER_SETUPPage				= "/BudgetNumberSetupLookup.ascx";
		private const string m_BUDGETNUMBERGrid						= "gridBudgetNumber";
		private const string m_SEGMENT_IDPrefix						= "Segment";
		/// <summary>
		/// Result codes that CreateBudgetNumber and ModifyBudgetNumber return; they are compared
		/// with oResult.Code and replaced by user messages.
		/// </summary>
		private const long   m_DUPLICATE_BUDGET_NUMBERCode			= 1162995;
		private const long   m_INVALID_BUDGET_NUMBERCode			= 1162994;
		public struct ResultCodesApplet
		{
			/// <summary>
			/// CONTROLNotFound is const while the other codes are static fields.
			/// </summary>
			public const long		CONTROLNotFound						= 3;
			public static long		NULLComponent						= 0;
			public static long		INVALIDData							= 1;
			public static long		EXCEPTIONSystem						= 2;
		}

		#endregion

		#region protected members

		protected override string PageUrl
		{
			get{return PagePath + m_BUDGET_NUMBER_SETUPPage;}
		}
		#endregion

        #region Constructor
        public BudgetNumberSetupMainApplet() {}
		#endregion

        #region protected methods
		protected override Result SetDefaultValues()
		{
			Result oResults = base.SetDefaultValues();
			if (oResults.IsSuccess)
			{
				// Registers the budget number collection under its moniker so the base search can
				// bind the results grid to it.
				CompList.Add(BudgetNumberSetupMainApplet.m_BUDGET_NUMBERSMoniker, m_BUDGET_NUMBERS);
			}
			return oResults;
		}
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();
		}
		public override Result InitView()
		{
			Result oResult = Result.Success;

			oResult += base.InitView(false, this.PageUrl);
		
			return oResult;
		}
		protected override Result InitialLoad()
		{
			Result oResult = Result.Success;
			oResult += base.InitialLoad ();
			
			if (oResult.IsSuccess)
			{
				// Segment columns are added only on the initial load. Later postbacks are expected
				// to keep the columns that already exist.
				oResult += this.RenderBudgetNumberDetails();
			}

			return oResult;
		}
		#endregion

        #region Event Methods
			/// <summary>
			/// This method is called when the Add Budget Number button is clicked.
			/// </summary>
			/// <returns></returns>
			public Result OnClickAddBudgetNumber()
			{
				Result oResult = Result.Success;

				if (this.ValidatePageControls())
				{
					oResult += this.AddBudgetNumber();
				}

				return oResult;
			}

			/// <summary>
			/// This method is called when the Update button is clicked.
			/// </summary>
			/// <returns></returns>
			public Result OnClickUpdateBudgetNumber()
			{
				Result oResult = Result.Success;

				if (this.ValidatePageControls())
				{
					oResult += this.UpdateBudgetNumber();
				}
				
				return oResult;
			}

			/// <summary>
			/// This method is called when the segment code popup button is clicked.
			/// </summary>
			/// <returns></returns>
			public Result OnClickSegmentPopup()
			{
				Result oResult	= Result.Success;
				// Keeps NullDefault.IntDefault when parsing fails, and the range check below then
				// skips the popup.
				int	   iSegment	= NullDefault.IntDefault;		// The Segment number (e.g. Segment1, Segment2, etc.)
				string sSource	= this.VContext.SourceID;
				object oCode	= this.VContext.ControlValues[sSource];

				// Determine the segment number (e.g. "Segment1" is 1 --  "Segment15" is 15).
				try
				{
					// Example: a source ID ending in "Segment12.Code" gives "...Segment12", and
					// the text after the last "Segment" gives 12.
					sSource		= sSource.Replace(".Code", "");
					// When the prefix is missing, LastIndexOf returns -1, so the substring starts
					// at index 6 and the cast of that text probably fails and reaches the catch.
					iSegment	= Converter.CastToInt(sSource.Substring(sSource.LastIndexOf(BudgetNumberSetupMainApplet.m_SEGMENT_IDPrefix) + BudgetNumberSetupMainApplet.m_SEGMENT_IDPrefix.Length));
				}
				catch (Exception oException)
				{
#pragma warning disable 618
					oResult += new Result(this, ResultCodesApplet.EXCEPTIONSystem, ResultSeverity.Critical, "Exception in getting Segment position in OnClickSegmentPopup", oException);
#pragma warning restore 618
				}

				// Positions 1 to 15 are the only ones accepted; any other number quietly returns
				// without opening a popup.
				if (oResult.IsSuccess && iSegment >= 1 && iSegment <= 15)
				{
					IBudgetSegmentDef oBudgetSegDef	= this.NewComponent(BudgetNumberSetupMainApplet.m_BUDGET_SEGMENT_DEFINTIONMoniker, this.CurrentUser) as IBudgetSegmentDef;
					if (oBudgetSegDef != null)
					{
						DBOperativeCollection oCollection = new DBOperativeCollection();

						oCollection.Add(new IDOperativeByCommonID("Resources", "BudgetSegmentDef.Position", ComparisonOperator.E, iSegment));
						oResult += oBudgetSegDef.Load(oCollection);
					}
					else
					{
						oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "BudgetSegmentDef component is null in OnClickSegmentPopup");
					}

					// A segment position with no definition (no data found) opens no popup. A null
					// component is also caught here, because its error result fails IsSuccess.
					if (oResult.IsSuccess && !oResult.IsNoDataFound)
					{
						string sDescription = oBudgetSegDef.Description;

						// If the segment does not have a description, use the position (e.g. "Budget Number Segment2" or "Budget Number Segment10").
						if (sDescription.Length <= 0) 
						{
							sDescription = "Budget Number Segment" + iSegment;
						} 

						sDescription = sDescription + " Popup";
						// The child applet receives the position, the current code and the title,
						// in that order; the close handler writes the chosen code back to the same
						// source control.
						oResult += this.CallChildApplet ("Welririx.Resources.BudgetNumberSetupSegmentSearchApplet", new EventDelegate(this.OnSegmentPopupClosed), new object[3] {iSegment, oCode, sDescription});
					}
				}

				return oResult;
			}
			
			/// <summary>
			/// This method is called when the Segment search popup is closed.
			/// </summary>
			/// <param name="p_arrInfo"></param>
			/// <returns></returns>
			public Result OnSegmentPopupClosed(params object[] p_arrInfo)
			{
				Result oResult		= Result.Success;

				// This method is run when the popup window closes
				if (p_arrInfo != null && p_arrInfo.Length > 0)
				{
					// The first element returned by the popup must be a GridState; any other type
					// throws an InvalidCastException.
					GridState oRowsSelected = (GridState)p_arrInfo[0];

					// If there are rows selected...
					if (oRowsSelected.SelectedRows.Count > 0)
					{
						// When several rows are selected, only the first one is used.
						object oCode = oRowsSelected.SelectedRows[0].Cells.GetByInternalColumnID("Code").Value;
						oResult += this.SetControlValue(this.VContext.SourceID, oCode);
					}
				}

				return oResult;
			}

			/// <summary>
			/// Override base to customize the search (using the Status drop down).
			/// </summary>
			protected override Result PerformSearch(DBOperativeCollection oWhere, bool substitute)
			{
				string sStatus				= null;

				// The collection should never be null (format of the where clause), but it's better to be safe
				if (oWhere == null)
				{
					oWhere = new DBOperativeCollection();
				}

				// Apply the status filter
				string sCtrlName	= this.GetDecoratedName("ddbStatus");
				sStatus				= (string)this.GetControlValue(sCtrlName);
				// Any status other than Active or Expired adds no filter, so all budget numbers
				// are returned. A null status throws here.
				if (sStatus.CompareTo("Active") == 0)
				{
					// Active matches rows whose expire date is null, and Expired rows that have
					// one.
					oWhere.Add(new IDOperativeByCommonID("Resources", "BudgetNumber.ExpireDate",ComparisonOperator.IS,"null"));
				}
				else if (sStatus.CompareTo("Expired") == 0)
				{
					oWhere.Add(new IDOperativeByCommonID("Resources", "BudgetNumber.ExpireDate",ComparisonOperator.IsNotNull,"null"));
				}

				return base.PerformSearch(oWhere, substitute);
			}

			/// <summary>
			/// This method is called when the expire budget number button is clicked.
			/// </summary>
			/// <returns></returns>
			public Result OnBudgetNumberExpire()
			{
				Result oResult					= Result.Success;
				NewComponent(m_BUDGET_NUMBERMoniker, CurrentUser);

				string sGridName			= GetDecoratedName(m_BUDGETNUMBERGrid);
				if(sGridName != null)
				{
					GridState oBudgetNumberGrid = (GridState)GetControlValue(sGridName);
					if(oBudgetNumberGrid!=null && oBudgetNumberGrid.SelectedRows.Count>0)
					{
						foreach(GridState.GridRow row in oBudgetNumberGrid.SelectedRows)
						{
							int iBudgetNumberKey	= int.Parse(row.Cells.GetByInternalColumnID("BudgetNumberKey").Value.ToString());
							// The expiry is set to yesterday, so the number no longer counts as
							// current today.
							DateTime dtExpire		= ServerApplication.GetDateNow().AddDays(-1); 

							oResult += UpdateBudgetNumberExpirationDate(iBudgetNumberKey,dtExpire);			// Update expiration date
						}
					}
				}

				if(oResult.IsSuccess)
				{
					// The search is run again only when every update succeeded, so the grid
					// reflects the new status.
					oResult += PerformSearch();
				}
				return oResult;
			}

			/// <summary>
			/// This method is called when the activate budget number button is clicked.
			/// </summary>
			/// <returns></returns>
			public Result OnBudgetNumberActivate()
			{
				Result oResult					= Result.Success;
				NewComponent(m_BUDGET_NUMBERMoniker, CurrentUser);

				string sGridName			= GetDecoratedName(m_BUDGETNUMBERGrid);
				if(sGridName != null)
				{
					GridState oBudgetNumberGrid = (GridState)GetControlValue(sGridName);
					if(oBudgetNumberGrid!=null && oBudgetNumberGrid.SelectedRows.Count>0)
					{
						foreach(GridState.GridRow row in oBudgetNumberGrid.SelectedRows)
						{
							// Reads the key by its bound cell name, unlike the expire handler,
							// which uses the internal column ID.
							int iBudgetNumberKey = int.Parse(row.Cells["BudgetNumber.BudgetNumberKey"].Value.ToString());	
							// NullDefault.DateTimeDefault is expected to store a null expiry,
							// which moves the number back to Active.
							oResult += UpdateBudgetNumberExpirationDate(iBudgetNumberKey,NullDefault.DateTimeDefault);		// Change Expiration date to null
						}
					}
				}

				if(oResult.IsSuccess)
				{
					oResult += PerformSearch();
				}
				return oResult;
			}
		#endregion

		#region Private methods

			/// <summary>
			/// This method checks how many budget segments are defined.  If no segments are
			/// defined, it displays a message instructing the user to define segments first.  If
			/// one or more segments are defined, the segment grid columns will be created dynamically
			/// based on the number of segments defined.
			/// </summary>
			/// <returns></returns>
			private Result RenderBudgetNumberDetails()
			{
				Result oResult				= Result.Success;

				// If no errors...
				if (oResult.IsSuccess)
				{
					IBudgetSegmentDefCollection oDefSegCollection = null;

					// Load Budget Number Segment definition collection.
					if (oResult.IsSuccess)
					{
						oResult += LoadBudgetSegmentDefCollection(out oDefSegCollection);
					}

					// If the Gridview control object references...
					if (oResult.IsSuccess)
					{
						Grid oGrid = FindControl(m_BUDGETNUMBERGrid) as Grid;
						if (oGrid != null)
						{
							// If there are no segments defined...
							if (oDefSegCollection.Count < 1)
							{
								oGrid.Visible = false;
								RemoveNavigationBarButtons();
								oResult += Page.AddCommand (new CmdSetInternalButtonDisabled("SearchSearchButton", true));

								// Display a message asking the user to define segments first.
								oResult += DisplayMessage("DefineSegments", NullDefault.StringDefault);
								return oResult;
							}

							// For each segment available, add a gridview column.
							// For each iteration, add a column to the end of the current (dynamic)
							// Gridview.
							for(int i=1; i<= oDefSegCollection.Count; i++)
							{
								IBudgetSegmentDef oSegmentDef	= oDefSegCollection[i-1] as IBudgetSegmentDef;

								string sSegmentNumber			= m_SEGMENT_IDPrefix + i;							// Display segment #
								string sDesc					= oSegmentDef.Description.Length > 0 ? oSegmentDef.Description : sSegmentNumber;	// Column name = Description (or segment number if no description)
							
								// Create the Gridview column.
								GridColumn oColumn				= new GridColumn(sSegmentNumber, sDesc);
								oColumn.Bind					= "BudgetNumber." + sSegmentNumber + ".Code";
								oColumn.Moniker					= m_BUDGET_NUMBERMoniker;
								oColumn.Format					= EditBox.TextFormats.NoFormat;
								oColumn.CanUpdate				= true;
								oColumn.HasPopup				= true;
								oColumn.PopupOnly				= true;
								oColumn.PopupRule				= "OnClickSegmentPopup";
								// Width is roughly 8 pixels per title character plus 12 of
								// padding; for example "Fund" gives 4*8+12 = 44.
								oColumn.Width					= (sDesc.Length * 8) + 12;

								// Add the column to the Gridview.
								oGrid.Columns.Add(oColumn);
								// Required and ToolTip are set after the column is added to the
								// grid.
								oColumn.Required				= true;
								oColumn.ToolTip					= sSegmentNumber;
							}
						}
						else
						{
							oResult								+= new Result(this, ResultCodesApplet.CONTROLNotFound, ResultSeverity.Critical, "Grid control could not be referenced in RenderBudgetNumberDetails().");
						}
					}
				}

				return oResult;
			}

			/// <summary>
			/// This method adds a new budget number.
			/// </summary>
			/// <returns></returns>
			private Result AddBudgetNumber()
			{
				Result oResult				= Result.Success;

				int	   iSegmentCount		= 0;		// The number of segments in the grid.

				IBudgetSegmentDefCollection oBudgetSegDefCollection;

				// Load Budget Number Segment definition collection.
				// Return segment count.
				oResult						+= LoadBudgetSegmentDefCollection(out oBudgetSegDefCollection);
				if (oResult.IsSuccess)
				{
					iSegmentCount			= oBudgetSegDefCollection.Count;
				}
			
				if (oResult.IsSuccess)
				{ 
					IBudgetNumber oBudgetNumber		= NewComponent(m_BUDGET_NUMBERMoniker, CurrentUser) as IBudgetNumber;
					if (oBudgetNumber != null)
					{
						GridState oBudgetNumberGrid	= GetControlValueContaining(m_BUDGETNUMBERGrid) as GridState;
						// Only the first added row is saved for each click.
						GridState.GridRow row		= oBudgetNumberGrid.AddedRows[0];
						oBudgetNumber.Description	= Converter.CastToString(row.Cells["BudgetNumber.Description"].Value);

						// Get the value of each segment.
						// Generate the combination of these segments (e.g. 1-2-3)
						// Set the BudgetNumber's Segment# property for each segment appropriately
						for(int i=1; i<=iSegmentCount; i++)
						{
							string sSegment				= m_SEGMENT_IDPrefix + i;
							string sSegmentValue		= Converter.CastToString(row.Cells["BudgetNumber."+sSegment+".Code"].Value);
							oResult						+= oBudgetNumber.SetProperty(sSegment+".Code", sSegmentValue);
						}

						if (oResult.IsSuccess)
						{
							oResult						+= oBudgetNumber.CreateBudgetNumber();
							// A duplicate is logged and then replaced by a user message, so the
							// caller sees the message result rather than the error.
							if(oResult.Code == m_DUPLICATE_BUDGET_NUMBERCode)
							{
								ServerApplication.LogEntry("AddBudgetNumber",oResult);
								oResult = DisplayMessage("DuplicateBudgetNumber",oBudgetNumber.Code);
							}
						}
					}
					else
					{
						oResult					+= new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "BudgetNumber component is null in AddBudgetNumber");
					}
				}

				// Refresh Budget Number details (grid)
				oResult						+= RefreshBudgetNumberDetails();

				return oResult;
			}

			/// <summary>
			/// This method updates a budget number.
			/// </summary>
			/// <returns></returns>
			private Result UpdateBudgetNumber()
			{
				Result oResult = Result.Success;

				int	   iSegmentCount		= 0;		// The number of segments in the grid.

				IBudgetSegmentDefCollection oBudgetSegDefCollection;

				// Load Budget Number Segment definition collection.
				// Return segment count.
				oResult						+= LoadBudgetSegmentDefCollection(out oBudgetSegDefCollection);
				if (oResult.IsSuccess)
				{
					iSegmentCount			= oBudgetSegDefCollection.Count;
				}

				if (oResult.IsSuccess)
				{ 
					IBudgetNumber oBudgetNumber		= NewComponent(m_BUDGET_NUMBERMoniker, CurrentUser) as IBudgetNumber;
					if (oBudgetNumber != null)
					{
						GridState oBudgetNumberGrid	= GetControlValueContaining(m_BUDGETNUMBERGrid) as GridState;
						// Only the first updated row is saved, and it is reloaded by key before
						// editing so unchanged fields keep their stored values.
						GridState.GridRow row		= oBudgetNumberGrid.UpdatedRows[0];
						oBudgetNumber.BudgetNumberKey=Converter.CastToInt(row.Cells["BudgetNumber.BudgetNumberKey"].Value);

						oResult						+= oBudgetNumber.LoadByKey();
						if (oResult.IsSuccess && !oResult.IsNoDataFound)
						{
							oBudgetNumber.Description= Converter.CastToString(row.Cells["BudgetNumber.Description"].Value);

							// Get the value of each segment.
							// Generate the combination of these segments (e.g. 1-2-3)
							// Set the BudgetNumber's Segment# property for each segment appropriately
							for(int i=1; i<=iSegmentCount; i++)
							{
								string sSegment				= m_SEGMENT_IDPrefix + i;
								string sSegmentValue		= Converter.CastToString(row.Cells["BudgetNumber."+sSegment+".Code"].Value);
								oResult						+= oBudgetNumber.SetProperty(sSegment+".Code", sSegmentValue);
							}

							if (oResult.IsSuccess)
							{
								oResult						+= oBudgetNumber.ModifyBudgetNumber();
							}
						}
					}
					else
					{
						oResult					+= new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "BudgetNumber component is null in OnClickUpdateBudgetNumber");
					}
				}
				// This check also covers failures from the load and the segment setters, not only
				// from ModifyBudgetNumber.
				if(oResult.Code == m_INVALID_BUDGET_NUMBERCode)
				{
					ServerApplication.LogEntry("OnClickAddBudgetNumber",oResult);
					oResult = DisplayMessage("BudgetNumberSegmentCannotBeModified","");
				}

				// Refresh Budget Number details (grid)
				oResult						+= RefreshBudgetNumberDetails();

				return oResult;
			}

			/// <summary>
			/// This method refreshes the Budget Number search page.
			/// </summary>
			/// <returns></returns>
			private Result RefreshBudgetNumberDetails()
			{
				Result oResult				= Result.Success;

				// Recalculate the results.
				oResult						+= PerformSearch();

				return oResult;
			}

			/// <summary>
			/// This method loads the Budget Segment Definition collections and
			/// returns the collection.
			/// </summary>
			/// <param name="p_oBudgetSegmentDefCollection"></param>
			/// <returns></returns>
			private Result LoadBudgetSegmentDefCollection(out IBudgetSegmentDefCollection p_oBudgetSegmentDefCollection)
			{
				Result oResult				= Result.Success;

				// The out parameter is always assigned, even when it is null, so callers must
				// check the result before using it.
				p_oBudgetSegmentDefCollection = this.NewComponent(m_BUDGET_SEGMENT_DEFINTIONSMoniker, CurrentUser) as IBudgetSegmentDefCollection;

				if (p_oBudgetSegmentDefCollection != null)
				{
					// Set Orderby Positions
					oResult += p_oBudgetSegmentDefCollection.SetOrderBy("Position", OrderByDirection.ASC);

					// Load up component
					oResult += p_oBudgetSegmentDefCollection.Load();
				}
				else
				{
					oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Critical, "BudgetSegmentDefCollection component is null in LoadBudgetSegmentDefCollection");
				}

				return oResult;
			}

			/// <summary>
			/// This method displays a localized message, optionally formatted with a value.
			/// </summary>
			/// <param name="p_sMsgID"></param>
			/// <param name="p_sValue"></param>
			/// <returns></returns>
			private Result DisplayMessage(string p_sMsgID, string p_sValue)
			{
				Result oResult	= Result.Success;
				// If no localized string is found, the message ID itself is shown as the text.
				string sMsg		= p_sMsgID;

				if (ServerApplication.Strings != null)
				{
					oResult += ServerApplication.Strings.LoadLocalString(ref sMsg, this, p_sMsgID);
				}

				if (oResult.IsSuccess && sMsg != null && sMsg.Length > 0)
				{
					// Format the message text with value substitution.
					if (p_sValue != null && p_sValue.Length > 0)
					{
						// The value is substituted for {0} in the localized text; for example
						// "Budget number {0} already exists" with "10-20" fills in the code.
						sMsg	= string.Format(sMsg, p_sValue);
					}

					// Display the message.
					oResult		+= this.OpenMessageBox(sMsg);
				}

				return oResult;
			}

			/// <summary>
			/// Method to update the budget segments expiration date.
			/// </summary>
			/// <param name="BudgetNumberKey"></param>
			/// <param name="ExpirationDate"></param>
			/// <returns></returns>
			private Result UpdateBudgetNumberExpirationDate(int BudgetNumberKey,DateTime ExpirationDate)
			{
				Result oResult		= Result.Success;

				// A direct cast is used here, so a missing component throws an exception instead
				// of returning an error result.
				IBudgetNumber oBudgetNumber = (IBudgetNumber) NewComponent(m_BUDGET_NUMBERMoniker, CurrentUser);

				oBudgetNumber.BudgetNumberKey = BudgetNumberKey;
				oResult += oBudgetNumber.LoadByKey();
				if(oResult.IsSuccess && !oResult.IsNoDataFound)
				{
					oBudgetNumber.ExpireDate = ExpirationDate;
					oResult += oBudgetNumber.Update();
				}

				return oResult;
			}

			/// <summary>
			/// This method removes the OK and Cancel buttons from the navigation toolbar.
			/// </summary>
			/// <returns></returns>
			private Result RemoveNavigationBarButtons()
			{
				Result oResult		= Result.Success;

				if (Page != null)
				{
					if(Page.Controls.Count > 0)
					{
						// Find the form control...
						HtmlForm oForm	= null;
						// The navigation bar is looked up only when the page contains an HtmlForm.
						foreach (object oControl in Page.Controls)
						{
							oForm		= oControl as HtmlForm;
							if (oForm != null)
							{
								break;
							}
						}

						// If the form object is valid...
						if (oForm != null)
						{
							// Get the navigation bar.
							NavigationBar oNaviBar		= Page.FindNaviBar();
							if (oNaviBar != null)
							{
								Welririx.UI.Web.Controls.Button oOKButton		= null;
								Welririx.UI.Web.Controls.Button oCancelButton	= null;

								// Loop through the buttons on the navigation bar and
								// find the OK and Cancel button references.
								foreach (Welririx.UI.Web.Controls.Button oButton in oNaviBar.Items)
								{
									switch (oButton.PredefinedType)
									{
										case Welririx.UI.Web.Controls.Button.PredefinedButtons.ButtonOK:
											oOKButton		= oButton;
											break;

										case Welririx.UI.Web.Controls.Button.PredefinedButtons.ButtonCANCEL:
											oCancelButton	= oButton;
											break;
									}
								}

								// If the OK button was found...
								if (oOKButton != null)
								{
									// Remove the OK button from the navigation bar.
									oNaviBar.Items.Remove(oOKButton);
								}

								// If the Cancel button was found...
								if (oCancelButton != null)
								{
									// Remove the Cancel button from the navigation bar.

									oNaviBar.Items.Remove(oCancelButton);
								}
							}
						}
					}
				}

				return oResult;
			}

		#endregion
	}
}
