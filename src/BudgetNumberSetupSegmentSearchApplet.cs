/*
 * Lets the user search and pick codes for one budget-number segment, chosen by a position number
 * kept in applet state. InitView saves the code filter and position, then hands off to the base
 * search applet. On first load, SetControlsOnLoad loads the segment definition for that position
 * and rebinds the edit boxes, checkbox and grid columns to the segment component named from the
 * position. PerformSearchOnLoad then runs a search limited to effective codes. Selecting a row is
 * allowed only if its dates make it effective today, and a delete first checks that no budget
 * number still uses the code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.Core.Data;
using Welririx.UI.Web;


namespace Welririx.Resources
{
	///<summary>
	///Implements Resources.BudgetNumber Applet interaction.
	///</summary>
	public class BudgetNumberSetupSegmentSearchApplet : Search.SearchApplet
	{
		#region State Variables
		/// <summary>
		/// State keys written by InitView and read back by the load, search, select and delete
		/// steps; CleanUpStateSettings clears both.
		/// </summary>
		private const string m_CODEState = "SegmentCode";
		private const string m_POSITIONState = "SegmentPosition";
		#endregion State Variables

		#region Runtime Monikers

		/// <summary>
		/// Moniker of the component that holds each segment's definition; SetControlsOnLoad reads
		/// its Length to size the code controls.
		/// </summary>
		private const string m_BUDGET_SEGMENT_DEFINTIONMoniker = "Welririx.Resources.BudgetSegmentDef";

		#endregion
	
		#region Data Members
		private const string m_PORDUCT_FAMILY = "Resources" ;

		private const string m_GRIDId = "sGrid";
		private const string m_SEGMENT_SEARCHPage = "/BudgetNumberSetupSegmentSearch.ascx";
		#endregion Data Members
		#region Constructor For The Editor Projects

		///<summary>
		///Constructor
		///</summary>
		public BudgetNumberSetupSegmentSearchApplet() : base()
		{
		}
		#endregion

		#region implemented abstract properties and methods

		#region Resulcodes Applet
		/// <summary>
		/// NULLComponent is the result code attached to the fatal result SetControlsOnLoad returns
		/// when the segment definition component cannot be created.
		/// </summary>
		public struct ResultCodesApplet
		{
			public static long NULLComponent = 0;   // Generic for a component that is null
		}
		
		#endregion Resulcodes Applet

		///<summary>
		///Page URL for Visual Applet.
		///</summary>
		protected override string PageUrl
		{
			get
			{
				return base.PagePath + m_SEGMENT_SEARCHPage;
			}
		}
		/// <summary>
		/// Builds the segment entity name from the saved position, e.g. position 3 gives
		/// "BudgetNumberSegment3"; every bind path and filter field in this class is prefixed with
		/// it.
		/// </summary>
		private string BudegetNumberSegment
		{
			get
			{
				string sSegment = "BudgetNumberSegment" + Converter.CastToString(GetStateValue(m_POSITIONState)) ;

				return sSegment;
			}
			
		}

		/// <summary>
		/// Position 3 gives "Welririx.Resources.BudgetNumberSegment3", the moniker put on every
		/// control and grid column.
		/// </summary>
		private string BudegetNumberSegmentMoniker
		{
			get
			{
				return "Welririx.Resources." + BudegetNumberSegment;
			}
			
		}

		#region Overrides


		/// <summary>
		/// Set Default values for instance properties of the business objects
		/// </summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result += base.SetDefaultValues ();

			return result;
		}

		/// <summary>
		/// Both state values are cleared along with the base settings, so a later InitView starts
		/// without an old code or position.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();

			ClearStateValue(m_CODEState);
			ClearStateValue(m_POSITIONState);

		}

		#endregion overrides

		/// <summary>
		/// Initialize screen view.
		/// Set up dba object for initial search.
		/// </summary>
		/// <returns></returns>
		public Result InitView(int p_iPosition, string p_sCode, string p_sPopupTitle)
		{
			Result result = Result.Success;

			SaveStateValue(m_CODEState, p_sCode);
			SaveStateValue(m_POSITIONState, p_iPosition);

			DefaultTitle = p_sPopupTitle;


			DBOperativeCollection dbWhere = new DBOperativeCollection();
			// A code filter is added only for a non-empty code, matching any segment code that
			// contains it; a null or empty code uses the base InitView without a where collection.
			if (p_sCode !=null && p_sCode.Length > 0)
			{
				dbWhere.Add(new IDOperativeByCommonID(m_PORDUCT_FAMILY, BudegetNumberSegment + ".Code", ComparisonOperator.Contains, p_sCode));



				result += base.InitView (true, false, PageUrl, dbWhere);
			} 
			else 
			{
				result += base.InitView (true, false, PageUrl);

			}
	

			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			// The search runs only if the controls were set up, so the grid is never queried
			// before its columns are bound to the segment.
			result += this.SetControlsOnLoad();

			if(result.IsSuccess)
			{
				result += this.PerformSearchOnLoad();
			}

			return result;
		}

		public Result PerformSearch()
		{
			Result result = Result.Success;
			bool effectiveChecked = false;
			// The checkbox value is unboxed straight to bool, so the control must return a boxed
			// bool.
			effectiveChecked = (bool) base.GetControlValue( base.GetDecoratedName("ckEffectiveOnly") ); 
			DBOperativeCollection dbWhere = new DBOperativeCollection ();

			// With the box unchecked the where collection stays empty, so the search has no date
			// limit; unlike the load search, no code filter is re-applied here.
			if (effectiveChecked)
			{
							
				BuildEffectiveOnlyWhereClause( ref dbWhere);
			}
					
            		
			result += base.PerformSearch  (dbWhere,false);

			return result;		

		}

		public Result SelectRecord()
		{
			Result res = Result.Success;

			// Only the first selected row is checked; nothing is selected and success is returned
			// when the grid state is missing or has no selected rows.
			GridState gridState = base.GetControlValueContaining( m_GRIDId  ) as GridState;
			if ( gridState  != null && gridState .SelectedRows.Count > 0 )
			{
            
				// Both date cells are unboxed directly, so the grid must supply DateTime values
				// for them.
				DateTime dtEffectiveDate = (DateTime) gridState.SelectedRows[0].Cells.GetByInternalColumnID("EffectiveDate").Value;
				DateTime dtExpireDate = (DateTime)gridState.SelectedRows[0].Cells.GetByInternalColumnID("ExpireDate").Value;

				if( IsEffective(dtEffectiveDate,dtExpireDate ))
				{
					res += base.SelectRecord();
				}
				else
				{
					res +=  DisplayMessage("SegmentCodeIsNotEffective");
				}
			}

			return res;
		}

		public Result CheckDeleteRecord()
		{
			Result result = Result.Success;

			IBudgetNumberCollection oBudgetNumbers = (IBudgetNumberCollection) ServerApplication.NewComponent( "Welririx.Resources.BudgetNumberCollection" , CurrentUser ) ;


			
			// The position gives the segment number for the usage check; without it iSegment stays
			// at the int default and the check is skipped.
			object position = GetStateValue(m_POSITIONState);
			string sDeletedCKey = NullDefault.StringDefault;
			int iSegment = NullDefault.IntDefault;
		
				
			if (position != null )
			{
				iSegment = Converter.CastToInt(position);

			}
				

			
			GridState gs = GetControlValue( GetDecoratedName(m_GRIDId) ) as GridState;


			if (gs != null && gs.DeletedKeys.Count > 0)
			{
				// Only the first deleted key is used, even when the grid reports more than one.
				sDeletedCKey =  gs.DeletedKeys[0].ToString();

				
			}

		           
            
            
			// Budget numbers are searched for an exact match on the segment code at this position,
			// e.g. position 2 and key "A1" filter on BudgetNumber.Segment2.Code equal to "A1".
			if( sDeletedCKey != NullDefault.StringDefault && iSegment > 0)
			{

				DBOperativeCollection dbWhere = new DBOperativeCollection();
				dbWhere.Add( new IDOperativeByCommonID ( m_PORDUCT_FAMILY,
					"BudgetNumber.Segment" + iSegment + ".Code",
					ComparisonOperator.Equals,
					sDeletedCKey )	);

				result += oBudgetNumbers.Load(dbWhere);

				// If any budget number uses the code, the user is told and the grid is searched
				// again instead of deleting; the delete happens only when none is found and the
				// load succeeded.
				if(oBudgetNumbers.Count > 0)
				{
					string sMessage = "Cannot delete: Segment code is currently in use.";
					sMessage = LoadLocalString("SegmentCodeCanNotDelete", sDeletedCKey);
					result+= OpenMessageBox( sMessage );

					result += PerformSearch();
				}
				else if (result.IsSuccess)
				{
				
					DeleteRecord();
				}

			}

			return result;
		 }
		#endregion implemented abstract properties and methods

		#region Private Methods

		///<summary>
		///Set All Custom Control Default Values
		///</summary>
		///
		///<returns>Welririx.Core.Result</returns>
		private Result SetControlsOnLoad()
		{
			Result result = Result.Success;

			IBudgetSegmentDef oBudgetSegmentDef = NewComponent( m_BUDGET_SEGMENT_DEFINTIONMoniker, CurrentUser) as IBudgetSegmentDef;
	


         
			if(oBudgetSegmentDef != null)
			{
				//Check If Budget segment is found						
				DBOperativeCollection dbWhere = new DBOperativeCollection();
				// The definition is looked up by the position saved in state.
				dbWhere.Add (new IDOperativeByCommonID (m_PORDUCT_FAMILY,
					"BudgetSegmentDef.Position",
					ComparisonOperator.Equals,
					GetStateValue( m_POSITIONState)		)	);
				
				result += oBudgetSegmentDef.Load(dbWhere);
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent , ResultSeverity.Fatal,
                    "BudgetSegmentDef component is null in InitialLoad");		
				
			}

			
			// The controls are rebound only when a definition row was actually found, because its
			// Length is read next.
			if(result.IsSuccess && !result.IsNoDataFound)
			{
                                		
                    
				int iMaxlength = oBudgetSegmentDef.Length;
                SearchGridLayout sglBudgetSegment =  FindControl( GetDecoratedName("sglBudgetSegment") ) as SearchGridLayout;

				if( sglBudgetSegment != null)
				{					
					
					
					// Child controls are matched by substring of their ID and in this order, so an
					// ID containing "ebCode" is handled as the code box before any other test.
					foreach(Control child in sglBudgetSegment.Controls)
					{
						string ID = child.ID;



						if(ID != null && ID.IndexOf("ebCode") >= 0 )
						{
							EditBox ebCode = (EditBox) child;
							ebCode.Moniker = BudegetNumberSegmentMoniker;
							ebCode.Bind = BudegetNumberSegment + ".Code";
							// The code box is prefilled with the saved code and limited to the
							// defined segment length, as is the grid's code column below.
							ebCode.Text = Converter.CastToString( GetStateValue(m_CODEState) );
							ebCode.MaxLength = iMaxlength;

						}
						else if(ID != null && ID.IndexOf("ebDescription") >= 0 )
						{
							EditBox ebDescription = (EditBox) child;
							ebDescription.Moniker = BudegetNumberSegmentMoniker;
							ebDescription.Bind = BudegetNumberSegment + ".Description";

						}
						else if(ID != null && ID.IndexOf("ckEffectiveOnly") >= 0 )
						{

							Welririx.UI.Web.Controls.CheckBox  ck = (Welririx.UI.Web.Controls.CheckBox ) child;
							ck.Moniker = BudegetNumberSegmentMoniker;						

						}
						else if(ID != null && ID.IndexOf( m_GRIDId ) >= 0 )
						{
							Grid sGrid = (Grid) child;

							foreach(GridColumn gc in sGrid.Columns)
							{
								gc.Moniker = BudegetNumberSegmentMoniker;
								string sColumn = gc.ID;

								// The first matching name wins, so a column ID containing "Code"
								// is bound to Code even if it also contains another column name.
								if(sColumn != null && sColumn.IndexOf("Code") >= 0 )
								{
									gc.Bind = BudegetNumberSegment + ".Code";
									gc.MaxSize = iMaxlength;

								}
								else if(sColumn != null && sColumn.IndexOf("Description") >= 0 )
								{
									gc.Bind = BudegetNumberSegment + ".Description";
								}
								else if(sColumn != null && sColumn.IndexOf("EffectiveDate") >= 0 )
								{
									gc.Bind = BudegetNumberSegment + ".EffectiveDate";
								}
								else if(sColumn != null && sColumn.IndexOf("ExpireDate") >= 0 )
								{
									gc.Bind = BudegetNumberSegment + ".ExpireDate";
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Perform Initial Search
		/// Set Effective Dates
		/// Then Perform Search
		/// </summary>
		/// <returns></returns>
		private Result PerformSearchOnLoad()
		{
			Result result = Result.Success;

			DBOperativeCollection dbWhere = new DBOperativeCollection();

			// The load search always applies the effective-date limits, whatever the checkbox
			// shows.
			BuildEffectiveOnlyWhereClause( ref dbWhere);

			string sCode = Converter.CastToString( GetStateValue(m_CODEState) );

			if(sCode.Length > 0)
			{
				dbWhere.Add( new IDOperativeByCommonID ( m_PORDUCT_FAMILY,
					BudegetNumberSegment + ".Code",
					ComparisonOperator.Contains,
					sCode )	);
			}
				
			// The saved code filter is used only here, on load; PerformSearch does not re-add it.
			result += base.PerformSearch (dbWhere, true);

			return result;
		}

	/// <summary>
	/// Determine if Segment is Effective 
	/// </summary>
	/// <param name="p_dtEffectiveDate"></param>
	/// <param name="p_dtExpireDate"></param>
	/// <returns></returns>
		private bool IsEffective(DateTime p_dtEffectiveDate, DateTime p_dtExpireDate)
		{
			// Both dates are compared by calendar day and inclusively, and the default date means
			// no limit; e.g. an effective date of tomorrow gives false, while an expiry date of
			// today still gives true.
			bool isEffective = false;

			if (
				p_dtEffectiveDate == NullDefault.DateTimeDefault
				|| DateTime.Compare( p_dtEffectiveDate.Date,  DateTime.Now.Date) <= 0 
				)
			{

				if( p_dtExpireDate == NullDefault.DateTimeDefault
					|| DateTime.Compare( p_dtExpireDate.Date , DateTime.Now.Date) >= 0 )
				{

					isEffective = true;

				}
			}

			return isEffective;

		}

		/// <summary>
		/// Adds two nested groups to the caller's collection, one letting the effective date be
		/// null or on or before today and one letting the expiry date be null or on or after today,
		/// the same rule IsEffective applies to a selected row.
		/// </summary>
		private void BuildEffectiveOnlyWhereClause(ref DBOperativeCollection dbWhere )
		{
			DBOperativeCollection dbSubWhere = new DBOperativeCollection();

			dbSubWhere.Add(  new IDOperativeByCommonID ( m_PORDUCT_FAMILY, 
				BudegetNumberSegment + ".EffectiveDate", 
				ComparisonOperator.IsNull, "null" )	);

			dbSubWhere.Add( new IDOperativeByCommonID ( m_PORDUCT_FAMILY, 
				BudegetNumberSegment + ".EffectiveDate",
				ComparisonOperator.LessThanOrEqualTo,
				ServerApplication.GetDateToday() )	);

			dbWhere.Add( new IDOpNestCollection(dbSubWhere, Concatinator.Or, Concatinator.None ) );

			dbSubWhere = new DBOperativeCollection();
			dbSubWhere.Add(  new IDOperativeByCommonID ( m_PORDUCT_FAMILY, 
				BudegetNumberSegment + ".ExpireDate", 
				ComparisonOperator.IsNull, "null" )	);

			dbSubWhere.Add( new IDOperativeByCommonID ( m_PORDUCT_FAMILY, 
				BudegetNumberSegment + ".ExpireDate",
				ComparisonOperator.GreaterThanOrEqualTo,
				ServerApplication.GetDateToday() )	);

			dbWhere.Add( new IDOpNestCollection(dbSubWhere, Concatinator.Or, Concatinator.None ) );



		}
		/// <summary>
		/// The message ID is the fallback text when no string table exists; the message box opens
		/// only if the lookup succeeded and the text is not empty.
		/// </summary>
		private Result DisplayMessage(string p_sMsgID)
		{
			Result res = Result.Success;
			
			string sMessage = p_sMsgID;
			
			if( ServerApplication.Strings != null )
			{
				
				res += ServerApplication.Strings.LoadLocalString (ref sMessage, this, p_sMsgID);
			}
			
			// Display the localized message
			if ( res.IsSuccess )
			{
				if( sMessage != null && sMessage.Length > 0 )
				{
					res += OpenMessageBox( sMessage );
				}
			}
			
			return res;
			
		}
		#endregion Private Methods
	}
}
