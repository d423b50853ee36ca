// Stand-in for the host platform (not part of the scheduling module): query criteria evaluated against in-memory rows.
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace Welririx.Core.Data
{
	/// <summary>How a criterion compares a field with its value.</summary>
	public enum ComparisonOperator
	{
		Equal,
		GreaterThan,
		GreaterThanEqual,
		LessThan,
		LessThanEqual
	}

	/// <summary>
	/// How a criterion joins the criteria around it. <c>None</c> means the default, AND.
	/// </summary>
	public enum Concatinator
	{
		None,
		And,
		Or
	}

	/// <summary>
	/// One operand of a <see cref="DBOperativeCollection"/>: a condition on a row, with the joiners that
	/// link it to the operand before it and the operand after it.
	/// </summary>
	public abstract class DBOperative
	{
		private Concatinator m_Before = Concatinator.None;
		private Concatinator m_After = Concatinator.None;

		/// <summary>How this operand joins the operand before it (None: the previous operand's After, else AND).</summary>
		public Concatinator Before
		{
			get { return m_Before; }
			set { m_Before = value; }
		}

		/// <summary>How the operand after this one joins it, when that operand gives no joiner of its own.</summary>
		public Concatinator After
		{
			get { return m_After; }
			set { m_After = value; }
		}

		/// <summary>True when the row satisfies this operand.</summary>
		public abstract bool Matches(DataRow row);
	}

	/// <summary>
	/// An ordered list of criteria. The operands are evaluated left to right: each one is joined to the
	/// result so far with AND, or with OR when its joiner (or the previous operand's trailing joiner) says so.
	/// An empty collection matches every row.
	/// </summary>
	public class DBOperativeCollection : IEnumerable
	{
		private readonly ArrayList m_Items = new ArrayList();

		/// <summary>Adds a criterion (an <see cref="IDOperativeByCommonID"/>, an <see cref="IDOpNestCollection"/> or another <see cref="DBOperative"/>).</summary>
		public void Add(object operative)
		{
			if (operative == null)
				throw new ArgumentNullException("operative");
			if (!(operative is DBOperative))
				throw new ArgumentException("Not a query criterion: " + operative.GetType().FullName, "operative");
			m_Items.Add(operative);
		}

		/// <summary>Number of criteria.</summary>
		public int Count
		{
			get { return m_Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		/// <summary>True when the row satisfies the criteria (always true when there are none).</summary>
		public bool Matches(DataRow row)
		{
			if (row == null)
				return false;
			bool bResult = true;
			DBOperative oPrevious = null;
			foreach (DBOperative oOperative in m_Items)
			{
				bool bMatch = oOperative.Matches(row);
				if (oPrevious == null)
				{
					bResult = bMatch;
				}
				else
				{
					Concatinator join = oOperative.Before != Concatinator.None ? oOperative.Before : oPrevious.After;
					if (join == Concatinator.Or)
						bResult = bResult || bMatch;
					else
						bResult = bResult && bMatch;
				}
				oPrevious = oOperative;
			}
			return bResult;
		}
	}

	/// <summary>
	/// A condition on one field, named by a common id "BusinessObject.Field[.SubField]". The field read is
	/// the row's column named by the part after the first dot or, when there is no such column, by the
	/// first segment of that part ("Asset.AssetType.AssetType" reads column "AssetType").
	/// </summary>
	public class IDOperativeByCommonID : DBOperative
	{
		private readonly string m_ProductFamily;
		private readonly string m_CommonID;
		private readonly ComparisonOperator m_Operator;
		private readonly object m_Value;

		public IDOperativeByCommonID(string productFamily, string commonId, ComparisonOperator op, object value)
		{
			m_ProductFamily = productFamily ?? "";
			m_CommonID = commonId ?? "";
			m_Operator = op;
			m_Value = value;
		}

		public string ProductFamily { get { return m_ProductFamily; } }
		public string CommonID { get { return m_CommonID; } }
		public ComparisonOperator Operator { get { return m_Operator; } }
		public object Value { get { return m_Value; } }

		/// <summary>The column of the table this criterion reads, or null when the table has none of that name.</summary>
		public DataColumn ResolveColumn(DataTable table)
		{
			if (table == null)
				return null;
			string sRest = m_CommonID;
			int iDot = sRest.IndexOf('.');
			if (iDot >= 0)
				sRest = sRest.Substring(iDot + 1);
			if (table.Columns.Contains(sRest))
				return table.Columns[sRest];
			int iNext = sRest.IndexOf('.');
			if (iNext >= 0)
			{
				string sFirst = sRest.Substring(0, iNext);
				if (table.Columns.Contains(sFirst))
					return table.Columns[sFirst];
			}
			return null;
		}

		/// <summary>True when the row's field compares with the value as the operator asks; false when the field is absent.</summary>
		public override bool Matches(DataRow row)
		{
			if (row == null)
				return false;
			DataColumn oColumn = ResolveColumn(row.Table);
			if (oColumn == null)
				return false;
			object oField = row[oColumn];
			bool bFieldNull = oField == null || oField == DBNull.Value;
			bool bValueNull = m_Value == null || m_Value == DBNull.Value;
			if (bFieldNull || bValueNull)
				return m_Operator == ComparisonOperator.Equal && bFieldNull && bValueNull;

			int iCompare;
			if (!TryCompare(oField, m_Value, out iCompare))
				return false;

			switch (m_Operator)
			{
				case ComparisonOperator.Equal:
					return iCompare == 0;
				case ComparisonOperator.GreaterThan:
					return iCompare > 0;
				case ComparisonOperator.GreaterThanEqual:
					return iCompare >= 0;
				case ComparisonOperator.LessThan:
					return iCompare < 0;
				case ComparisonOperator.LessThanEqual:
					return iCompare <= 0;
				default:
					return false;
			}
		}

		/// <summary>
		/// Compares a field with a value after converting the value to the field's kind: dates as dates,
		/// numbers as numbers, anything else as text (case-insensitive). False when they can't be compared.
		/// </summary>
		private static bool TryCompare(object field, object value, out int compare)
		{
			compare = 0;
			if (field is DateTime)
			{
				DateTime dtValue;
				if (!TryGetDate(value, out dtValue))
					return false;
				compare = ((DateTime)field).CompareTo(dtValue);
				return true;
			}
			if (IsNumber(field))
			{
				decimal dField = System.Convert.ToDecimal(field, CultureInfo.InvariantCulture);
				decimal dValue;
				if (TryGetNumber(value, out dValue))
				{
					compare = dField.CompareTo(dValue);
					return true;
				}
				compare = String.Compare(System.Convert.ToString(field, CultureInfo.InvariantCulture), value.ToString(), StringComparison.OrdinalIgnoreCase);
				return true;
			}
			if (field is bool)
			{
				bool bValue;
				if (value is bool)
					bValue = (bool)value;
				else if (!Boolean.TryParse(value.ToString().Trim(), out bValue))
					return false;
				compare = ((bool)field).CompareTo(bValue);
				return true;
			}
			string sValue = value is DateTime
				? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture)
				: System.Convert.ToString(value, CultureInfo.InvariantCulture);
			compare = String.Compare(System.Convert.ToString(field, CultureInfo.InvariantCulture), sValue, StringComparison.OrdinalIgnoreCase);
			return true;
		}

		private static bool IsNumber(object o)
		{
			return o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float
				|| o is uint || o is ulong || o is ushort || o is sbyte;
		}

		private static bool TryGetNumber(object value, out decimal number)
		{
			number = 0;
			if (IsNumber(value) || value is Enum)
			{
				try
				{
					number = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
			return Decimal.TryParse(value.ToString().Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number);
		}

		private static bool TryGetDate(object value, out DateTime date)
		{
			if (value is DateTime)
			{
				date = (DateTime)value;
				return true;
			}
			return DateTime.TryParse(value.ToString().Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
		}
	}

	/// <summary>
	/// A bracketed group of criteria. <c>before</c> joins the group to the operand before it (None: AND);
	/// <c>after</c> joins the operand that follows it when that one gives no joiner of its own. The
	/// criteria inside join among themselves as their own joiners say (default AND).
	/// The one-argument form is the plain nest and joins as any operand does (AND).
	/// </summary>
	public class IDOpNestCollection : DBOperative
	{
		private readonly DBOperativeCollection m_Inner;

		public IDOpNestCollection(DBOperativeCollection inner)
			: this(inner, Concatinator.None, Concatinator.None)
		{
		}

		public IDOpNestCollection(DBOperativeCollection inner, Concatinator before, Concatinator after)
		{
			m_Inner = inner ?? new DBOperativeCollection();
			Before = before;
			After = after;
		}

		/// <summary>The criteria in the brackets.</summary>
		public DBOperativeCollection Inner
		{
			get { return m_Inner; }
		}

		public override bool Matches(DataRow row)
		{
			return m_Inner.Matches(row);
		}
	}
}
