using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.common{
	/// <summary>
	/// A class providing C# interface that java interface has by using "public final static".
	/// </summary>
	[Guid("8C86C500-C97D-3AB3-ACB7-5C8319AD4451")]
	public sealed class CXBRLArc_Fields
	{
		/// <summary>
		/// Exposes the arc "use" attribute values as instance properties, so callers need an
		/// instance to read them.
		/// </summary>
		public CXBRLArc_Fields(){
		}

		/// <summary>
		/// The strings are fixed literals; code that compares "use" attribute values should match
		/// them exactly, including case.
		/// </summary>
		public string USE_OPTIONAL
		{
			get
			{
				return "optional";
			}
		}

		public string USE_PROHIBITED
		{
			get
			{
				return "prohibited";
			}
		}

		public string USE_REQUIRED
		{
			get
			{
				return "required";
			}
		}
	}
}
