// Stand-in for the framework that hosts these applets (the real one is not to be had): search
// criteria turned into parameterised SQL on the SQLite file that ServerApplication.Database names.
// A common ID "Entity.Column" names table Entity and column Column (which may hold dots).
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator { E, Equals, IN, IS, IsNull, IsNotNull, Contains, LessThanOrEqualTo, GreaterThanOrEqualTo }
	public enum Concatinator { None, Or }
	public enum OrderByDirection { ASC }

	public abstract class DBOperative
	{
		internal Concatinator Outer;
		internal abstract string ToSql(SqliteCommand command);
	}

	/// <summary>Criteria joined with AND, or with OR where an item says so.</summary>
	public class DBOperativeCollection : List<DBOperative>
	{
		internal string ToSql(SqliteCommand command, string joiner = " AND ") =>
			string.Concat(this.Select((o, i) => (i == 0 ? "" : o.Outer == Concatinator.Or ? " OR " : joiner) + o.ToSql(command)));
	}

	public class IDOperativeByCommonID : DBOperative
	{
		static readonly string[] s_Sql = { "{0} = {1}", "{0} = {1}", "{0} IN ({1})", "{0} IS {1}", "{0} IS NULL", "{0} IS NOT NULL",
			"{0} LIKE '%' || {1} || '%'", "{0} <= {1}", "{0} >= {1}" };
		readonly string m_CommonID;
		readonly ComparisonOperator m_Operator;
		readonly object m_Value;

		public IDOperativeByCommonID(string family, string commonID, ComparisonOperator op, object value)
		{
			m_CommonID = commonID;
			m_Operator = op;
			m_Value = value;
		}

		/// <summary>Dates compare by day.</summary>
		internal override string ToSql(SqliteCommand command)
		{
			string sql = s_Sql[(int)m_Operator], column = "\"" + Db.Column(m_CommonID) + "\"";
			string value = sql.Contains("{1}") ? Db.Parameter(command, m_Value) : null;
			return m_Value is DateTime ? string.Format(sql, "date(" + column + ")", "date(" + value + ")") : string.Format(sql, column, value);
		}
	}

	public class IDOpNestCollection : DBOperative
	{
		readonly DBOperativeCollection m_Items;
		readonly Concatinator m_Inner;

		public IDOpNestCollection(DBOperativeCollection items, Concatinator inner, Concatinator outer)
		{
			m_Items = items;
			m_Inner = inner;
			Outer = outer;
		}

		internal override string ToSql(SqliteCommand command) => "(" + m_Items.ToSql(command, m_Inner == Concatinator.Or ? " OR " : " AND ") + ")";
	}

	internal static class Db
	{
		internal static string Table(string commonID) => commonID.Substring(0, commonID.IndexOf('.'));
		internal static string Column(string commonID) => commonID.Substring(commonID.IndexOf('.') + 1);

		internal static string Parameter(SqliteCommand command, object value)
		{
			string name = "@p" + command.Parameters.Count;
			command.Parameters.AddWithValue(name, NullDefault.ToDb(value));
			return name;
		}

		static SqliteCommand Command(string sql, object[] values)
		{
			var connection = new SqliteConnection("Data Source=" + ServerApplication.Database);
			connection.Open();
			var command = connection.CreateCommand();
			foreach (object value in values)
				Parameter(command, value);
			command.CommandText = sql;
			return command;
		}

		/// <summary>Rows of the table as column-value maps, NULL read as its type's default.</summary>
		internal static List<Dictionary<string, object>> Select(string table, DBOperativeCollection where, string orderBy)
		{
			var rows = new List<Dictionary<string, object>>();
			using (var command = Command("", new object[0]))
			using (command.Connection)
			{
				string filter = where == null || where.Count == 0 ? "" : " WHERE " + where.ToSql(command);
				command.CommandText = "SELECT * FROM \"" + table + "\"" + filter + orderBy;
				using (var reader = command.ExecuteReader())
					while (reader.Read())
						rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName,
							i => reader.IsDBNull(i) ? NullDefault.FromDb(reader.GetFieldType(i)) : reader.GetValue(i)));
			}
			return rows;
		}

		/// <summary>Runs a statement whose parameters are @p0, @p1...; answers the last inserted row ID.</summary>
		internal static long Execute(string sql, params object[] values)
		{
			using (var command = Command(sql + "; SELECT last_insert_rowid()", values))
			using (command.Connection)
				return (long)command.ExecuteScalar();
		}
	}
}
