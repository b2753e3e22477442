// Stand-in for the framework that hosts these applets (the real one is not to be had): results,
// null defaults, conversions and the server application, with only the members the applets call.
using System;
using System.Diagnostics;
using System.Resources;
using System.Web.Compilation;

namespace Welririx.Core
{
	public enum ResultSeverity { None, Critical, Fatal }

	public class Result
	{
		/// <summary>Code of a load that found no row; such a result is still a success.</summary>
		public const long NODataFound = 100;

		public Result(object source, long code, ResultSeverity severity, string message)
		{
			Code = code;
			Severity = severity;
			Message = message;
		}

		[Obsolete("Put the exception's text in the message instead.")]
		public Result(object source, long code, ResultSeverity severity, string message, Exception exception)
			: this(source, code, severity, message + ": " + exception.Message) {}

		public static Result Success => new Result(null, 0, ResultSeverity.None, null);
		public long Code { get; }
		public ResultSeverity Severity { get; }
		public string Message { get; }
		public bool IsSuccess => Severity == ResultSeverity.None;
		public bool IsNoDataFound => Code == NODataFound;

		/// <summary>Keeps the first failure, else the first no-data-found.</summary>
		public static Result operator +(Result a, Result b) => a.IsSuccess && (a.Code == 0 || !b.IsSuccess) ? b : a;
	}

	public static class NullDefault
	{
		public const int IntDefault = int.MinValue;
		public const string StringDefault = "";
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;

		/// <summary>Each default, and the text "null", is written as SQL NULL; dates as text.</summary>
		internal static object ToDb(object value) =>
			value == null || "null".Equals(value) || StringDefault.Equals(value) || value.Equals(IntDefault) || value.Equals(DateTimeDefault)
				? DBNull.Value : value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss") : value;

		/// <summary>SQL NULL is read as the default of the column's type.</summary>
		internal static object FromDb(Type type) =>
			type == typeof(DateTime) ? DateTimeDefault : type == typeof(string) ? StringDefault : (object)IntDefault;
	}

	public static class Converter
	{
		public static int CastToInt(object value) => Convert.ToInt32(value);
		public static string CastToString(object value) => Convert.ToString(value);
	}

	public class LocalStrings
	{
		/// <summary>Reads the text from the Messages resource of the source's assembly.</summary>
		public Result LoadLocalString(ref string text, object source, string id)
		{
			var assembly = source.GetType().Assembly;
			text = new ResourceManager(assembly.GetName().Name + ".Messages", assembly).GetString(id) ?? text;
			return Result.Success;
		}
	}

	public static class ServerApplication
	{
		/// <summary>The SQLite database file; the host sets it.</summary>
		public static string Database;
		public static LocalStrings Strings = new LocalStrings();
		public static DateTime GetDateNow() => DateTime.Now;
		public static DateTime GetDateToday() => DateTime.Today;
		public static void LogEntry(string source, Result result) => Trace.WriteLine(source + ": " + result.Message);
		/// <summary>Creates a component by moniker, the class's full name.</summary>
		public static object NewComponent(string moniker, string user) => Activator.CreateInstance(BuildManager.GetType(moniker, true));
	}
}
