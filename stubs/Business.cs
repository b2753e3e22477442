// Stand-in for the framework that hosts these applets (the real one is not to be had): base classes
// for a business component holding one table row, and for a collection of them.
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	public abstract class BusinessObject
	{
		internal readonly string Table, Key;
		internal Dictionary<string, object> Values = new Dictionary<string, object>();

		protected BusinessObject(string table, string key)
		{
			Table = table;
			Key = key;
		}

		/// <summary>The value of a column, null when never set or loaded.</summary>
		protected object this[string column]
		{
			get { Values.TryGetValue(column, out object value); return value; }
			set { Values[column] = value; }
		}

		public Result SetProperty(string name, object value)
		{
			this[name] = value;
			return Result.Success;
		}

		/// <summary>Loads the first row that fits; no row gives a no-data-found result.</summary>
		public Result Load(DBOperativeCollection where)
		{
			var rows = Db.Select(Table, where, null);
			if (rows.Count == 0)
				return new Result(this, Result.NODataFound, ResultSeverity.None, Table + " not found");
			Values = rows[0];
			return Result.Success;
		}

		public Result LoadByKey() =>
			Load(new DBOperativeCollection { new IDOperativeByCommonID(null, Table + "." + Key, ComparisonOperator.E, this[Key]) });

		public Result Update()
		{
			var columns = Values.Keys.Where(c => c != Key).ToList();
			Db.Execute("UPDATE \"" + Table + "\" SET " + string.Join(", ", columns.Select((c, i) => "\"" + c + "\" = @p" + i))
				+ " WHERE \"" + Key + "\" = @p" + columns.Count, columns.Select(c => Values[c]).Concat(new[] { this[Key] }).ToArray());
			return Result.Success;
		}

		/// <summary>Inserts the row; the key becomes the new row's ID.</summary>
		protected Result Insert()
		{
			var columns = Values.Keys.Where(c => c != Key).ToList();
			this[Key] = Db.Execute("INSERT INTO \"" + Table + "\" (\"" + string.Join("\", \"", columns) + "\") VALUES ("
				+ string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")", columns.Select(c => Values[c]).ToArray());
			return Result.Success;
		}
	}

	public abstract class BusinessCollection
	{
		readonly Func<BusinessObject> m_NewItem;
		string m_OrderBy;
		internal List<BusinessObject> Items = new List<BusinessObject>();

		protected BusinessCollection(Func<BusinessObject> newItem)
		{
			m_NewItem = newItem;
		}

		public int Count => Items.Count;
		public object this[int index] => Items[index];

		public Result SetOrderBy(string column, OrderByDirection direction)
		{
			m_OrderBy = " ORDER BY \"" + column + "\" " + direction;
			return Result.Success;
		}

		public Result Load() => Load(null);

		public Result Load(DBOperativeCollection where)
		{
			var item = m_NewItem();
			Items = Db.Select(item.Table, where, m_OrderBy).Select(row => { var o = m_NewItem(); o.Values = row; return o; }).ToList();
			return Result.Success;
		}
	}
}
