using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Resources
{
	public interface IBudgetSegmentDef
	{
		string Description { get; }
		int Length { get; }
		Result Load(DBOperativeCollection p_oWhere);
	}

	public interface IBudgetSegmentDefCollection
	{
		int Count { get; }
		object this[int p_iIndex] { get; }
		Result SetOrderBy(string p_sColumn, OrderByDirection p_eDirection);
		Result Load();
	}

	/// <summary>
	/// The definition of the budget number segment at a position (1 to 15): its description and
	/// the length of its codes.
	/// </summary>
	public class BudgetSegmentDef : BusinessObject, IBudgetSegmentDef
	{
		public BudgetSegmentDef() : base("BudgetSegmentDef", "Position") {}

		public string Description
		{
			get { return Converter.CastToString(this["Description"]); }
		}
		public int Length
		{
			get { return Converter.CastToInt(this["Length"]); }
		}
	}

	public class BudgetSegmentDefCollection : BusinessCollection, IBudgetSegmentDefCollection
	{
		public BudgetSegmentDefCollection() : base(() => new BudgetSegmentDef()) {}
	}
}
