using System;
using System.Globalization;
using MessageResolver = Pelvitia.XML.XBRL.Xsc.Common.MessageResolver;

namespace Pelvitia.XML.XBRL.Xsc {

	///<summary>
	/// <b>SchemaCompilerMessages</b> is a sub-class of
	/// the class <code>Pelvitia.XML.XBRL.Xsc.Common.MessageResolver</code>
	/// to deliver errors and warnings in the XBRL Schema Compiler.
	///
	///<seealso cref="Pelvitia.XML.XBRL.Xsc.Common.MessageResolver"/>
	///</summary>
	sealed class SchemaCompilerMessages: MessageResolver
	{
		/// <summary>
		/// Name of the message file the base resolver loads error and warning texts from.
		/// </summary>
		override protected String FileName 
		{
			get {return "SchemaCompilerExceptionXMsg.xml";}
		}

		///<summary>
		/// Constructs a SchemaCompilerMessages instance.
		///</summary>
		internal SchemaCompilerMessages(): this(null) {}

		///<summary>
		/// Constructs a SchemaCompilerMessages instance.
		///</summary>
		///<param name="locale"></param>
		internal SchemaCompilerMessages(CultureInfo locale): base(locale){}

	}
}
