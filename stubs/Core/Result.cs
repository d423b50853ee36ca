// Stand-in for the host platform (not part of the scheduling module): result values.
using System;

namespace Welririx.Core
{
	/// <summary>Severity of a result.</summary>
	public enum ResultSeverity
	{
		Success,
		Warning,
		Error
	}

	/// <summary>
	/// Outcome of a call. NoDataFound is a success-severity result; adding results keeps a failure and its code.
	/// </summary>
	public class Result
	{
		public const int NoDataFoundCode = 100;

		private readonly int m_Code;
		private readonly ResultSeverity m_Severity;
		private readonly string m_Message;

		public Result(int code, ResultSeverity severity, string message)
		{
			m_Code = code;
			m_Severity = severity;
			m_Message = message ?? "";
		}

		public static Result Success
		{
			get { return new Result(0, ResultSeverity.Success, ""); }
		}

		public static Result NoDataFound
		{
			get { return new Result(NoDataFoundCode, ResultSeverity.Success, "No data found"); }
		}

		public static Result Error(string message)
		{
			return new Result(1, ResultSeverity.Error, message);
		}

		public int Code { get { return m_Code; } }
		public ResultSeverity Severity { get { return m_Severity; } }
		public string Message { get { return m_Message; } }
		public bool IsSuccess { get { return m_Severity != ResultSeverity.Error; } }
		public bool IsNoDataFound { get { return m_Code == NoDataFoundCode && IsSuccess; } }

		/// <summary>Combines two results by handing back one of them: the first failure wins, then NoDataFound, then the first.</summary>
		public static Result operator +(Result a, Result b)
		{
			if (a == null) return b;
			if (b == null) return a;
			if (!a.IsSuccess) return a;
			if (!b.IsSuccess) return b;
			if (a.IsNoDataFound) return a;
			return b.IsNoDataFound ? b : a;
		}

		public override string ToString()
		{
			return m_Severity + (m_Code != 0 ? " " + m_Code : "") + (m_Message.Length > 0 ? ": " + m_Message : "");
		}
	}
}
