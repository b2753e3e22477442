using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Resources
{
	public interface IBudgetNumber
	{
		int BudgetNumberKey { get; set; }
		string Code { get; }
		string Description { get; set; }
		DateTime ExpireDate { get; set; }
		Result SetProperty(string p_sName, object p_oValue);
		Result LoadByKey();
		Result Update();
		Result CreateBudgetNumber();
		Result ModifyBudgetNumber();
	}

	public interface IBudgetNumberCollection
	{
		int Count { get; }
		Result Load(DBOperativeCollection p_oWhere);
	}

	/// <summary>
	/// A budget number: its code is its segment codes ("Segment1.Code" to "Segment15.Code") joined
	/// with "-" in position order, and its segments cannot change once it is created.
	/// </summary>
	public class BudgetNumber : BusinessObject, IBudgetNumber
	{
		// The applet maps these codes to the DuplicateBudgetNumber and BudgetNumberSegmentCannotBeModified messages.
		private const long m_DUPLICATE_BUDGET_NUMBERCode	= 1162995;
		private const long m_INVALID_BUDGET_NUMBERCode		= 1162994;

		public BudgetNumber() : base("BudgetNumber", "BudgetNumberKey") {}

		public int BudgetNumberKey
		{
			get { return Converter.CastToInt(this["BudgetNumberKey"]); }
			set { this["BudgetNumberKey"] = value; }
		}
		public string Code
		{
			get { return Converter.CastToString(this["Code"]); }
		}
		public string Description
		{
			get { return Converter.CastToString(this["Description"]); }
			set { this["Description"] = value; }
		}
		public DateTime ExpireDate
		{
			get { return this["ExpireDate"] is DateTime dtExpire ? dtExpire : NullDefault.DateTimeDefault; }
			set { this["ExpireDate"] = value; }
		}

		private string SegmentCode(int p_iPosition)
		{
			return Converter.CastToString(this["Segment" + p_iPosition + ".Code"]);
		}

		/// <summary>
		/// Sets the code from the segment codes (segments 10 and 20 give 10-20) and inserts the budget
		/// number, unless one with that code exists.
		/// </summary>
		public Result CreateBudgetNumber()
		{
			this["Code"] = string.Join("-", Enumerable.Range(1, 15).Select(SegmentCode).Where(s => s.Length > 0));

			DBOperativeCollection oWhere = new DBOperativeCollection();
			oWhere.Add(new IDOperativeByCommonID("Resources", "BudgetNumber.Code", ComparisonOperator.E, Code));
			if (!new BudgetNumber().Load(oWhere).IsNoDataFound)
			{
				return new Result(this, m_DUPLICATE_BUDGET_NUMBERCode, ResultSeverity.Critical, "Budget number " + Code + " already exists");
			}
			return Insert();
		}

		/// <summary>
		/// Saves the budget number, unless a segment code differs from the stored one.
		/// </summary>
		public Result ModifyBudgetNumber()
		{
			BudgetNumber oStored = new BudgetNumber();
			oStored.BudgetNumberKey = BudgetNumberKey;

			Result oResult = oStored.LoadByKey();
			if (oResult.IsSuccess && Enumerable.Range(1, 15).Any(i => oStored.SegmentCode(i) != SegmentCode(i)))
			{
				oResult += new Result(this, m_INVALID_BUDGET_NUMBERCode, ResultSeverity.Critical, "The segments of budget number " + Code + " cannot be modified");
			}
			return oResult.IsSuccess ? oResult + Update() : oResult;
		}
	}

	public class BudgetNumberCollection : BusinessCollection, IBudgetNumberCollection
	{
		public BudgetNumberCollection() : base(() => new BudgetNumber()) {}
	}
}
