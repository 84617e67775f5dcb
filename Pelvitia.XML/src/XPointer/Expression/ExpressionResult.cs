using System;
using System.Globalization;
using System.Text;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A value of an expression (location-set, boolean, number or string) with the XPath
	/// conversions between the types.
	/// </summary>
	public class ExpressionResult
	{
		private short type;
		private bool boolValue;
		private double numberValue;
		private string stringValue;
		private LocationSet locationSet;

		public ExpressionResult(double value_Renamed)
		{
			type = Expression.TYPE_NUMBER;
			numberValue = value_Renamed;
		}

		public ExpressionResult(bool value_Renamed)
		{
			type = Expression.TYPE_BOOLEAN;
			boolValue = value_Renamed;
		}

		public ExpressionResult(string value_Renamed)
		{
			type = Expression.TYPE_STRING;
			stringValue = value_Renamed;
		}

		public ExpressionResult(LocationSet value_Renamed)
		{
			type = Expression.TYPE_NODE_SET;
			locationSet = value_Renamed;
		}

		public virtual short ResultType
		{
			get { return type; }
		}

		public virtual bool ResultAsBoolean
		{
			get
			{
				switch (type)
				{
					case Expression.TYPE_NODE_SET:
						return locationSet.size() > 0;
					case Expression.TYPE_NUMBER:
						return numberValue != 0.0 && !Double.IsNaN(numberValue);
					case Expression.TYPE_STRING:
						return stringValue.Length > 0;
					default:
						return boolValue;
				}
			}
		}

		public virtual double ResultAsNumber
		{
			get
			{
				switch (type)
				{
					case Expression.TYPE_NUMBER:
						return numberValue;
					case Expression.TYPE_BOOLEAN:
						return boolValue ? 1.0 : 0.0;
					default:
						return stringToNumber(ResultAsString);
				}
			}
		}

		/// <summary>
		/// A location-set gives the string-value of its first location, or "" when empty.
		/// </summary>
		public virtual string ResultAsString
		{
			get
			{
				switch (type)
				{
					case Expression.TYPE_STRING:
						return stringValue;
					case Expression.TYPE_BOOLEAN:
						return boolValue ? "true" : "false";
					case Expression.TYPE_NUMBER:
						return numberToString(numberValue);
					default:
						return (locationSet.size() == 0) ? "" : locationSet.getLocation(0).StringValue;
				}
			}
		}

		/// <summary>
		/// Only a location-set result can be taken as one; other types throw 8205.
		/// </summary>
		public virtual LocationSet ResultAsLocationSet
		{
			get
			{
				if (type != Expression.TYPE_NODE_SET)
				{
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8205);
				}
				return locationSet;
			}
		}

		/// <summary>
		/// XPath number(): optional white space, an optional minus, digits with an optional
		/// fraction, optional white space. Anything else is NaN.
		/// </summary>
		internal static double stringToNumber(string str)
		{
			string s = str.Trim(' ', '\t', '\r', '\n');
			int i = (s.Length > 0 && s[0] == '-') ? 1 : 0;
			bool digits = false;
			bool dot = false;
			for (int j = i; j < s.Length; j++)
			{
				char c = s[j];
				if (c >= '0' && c <= '9')
				{
					digits = true;
				}
				else if (c == '.' && !dot)
				{
					dot = true;
				}
				else
				{
					return Double.NaN;
				}
			}
			if (!digits)
			{
				return Double.NaN;
			}
			return Double.Parse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// XPath string() of a number: NaN, Infinity, -Infinity, an integer without a decimal
		/// point, otherwise a decimal without exponent.
		/// </summary>
		internal static string numberToString(double d)
		{
			if (Double.IsNaN(d))
			{
				return "NaN";
			}
			if (Double.IsInfinity(d))
			{
				return (d > 0) ? "Infinity" : "-Infinity";
			}
			if (d == 0.0)
			{
				return "0";
			}
			return d.ToString("0.###################", CultureInfo.InvariantCulture);
		}
	}
}
