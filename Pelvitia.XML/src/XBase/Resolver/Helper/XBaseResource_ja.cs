using System;
using System.Collections;

namespace Pelvitia.XML.XBase.Resolver.Helper
{
	/// <summary>
	/// The XBase messages in Japanese, by error code in hexadecimal.
	/// </summary>
	internal class XBaseResource_ja
	{
		private static readonly Hashtable messages = new Hashtable();

		static XBaseResource_ja()
		{
			messages["0000"] = "不明なエラーです。";
			messages["1"] = "文書のベースURIが正しい絶対URIではありません。";
		}

		internal static String getString(String key)
		{
			return XBaseResource.lookup(messages, key);
		}
	}
}
