namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Xml;
	
	/// <summary>
	/// Resolves message texts by code from an XML message file that is embedded as a resource in
	/// the assembly of the subclass, which names the file through FileName. A file for the
	/// culture ("Name_ja.xml" for "Name.xml") is taken before the neutral one. Each element of the
	/// file that has an id (or code) attribute gives the text of that code; "{0}", "{1}"... in
	/// the text are replaced by the strings passed to getMessage.
	/// </summary>
	public abstract class MessageResolver {
		private static readonly Hashtable cache = new Hashtable();
		
		private readonly CultureInfo m_locale;
		private Hashtable m_messages;
		
		/// <summary>
		/// A null locale stands for the current UI culture.
		/// </summary>
		protected MessageResolver(CultureInfo locale) {
			m_locale = locale ?? CultureInfo.CurrentUICulture;
		}
		
		/// <summary>
		/// Name of the message file, for example "CommonXMsg.xml".
		/// </summary>
		protected abstract string FileName { get; }
		
		public virtual string getMessage(int code) {
			return getMessage(code, null);
		}
		
		/// <summary>
		/// The text of the code with the strings put in place. A code the file does not hold (or
		/// a file that is not there) gives the code followed by the strings.
		/// </summary>
		public virtual string getMessage(int code, string[] texts) {
			string template = (string) Messages[code.ToString(CultureInfo.InvariantCulture)];
			if (template == null) {
				string text = code.ToString(CultureInfo.InvariantCulture);
				if (texts != null && texts.Length > 0)
					text += ": " + string.Join(", ", texts);
				return text;
			}
			if (texts == null || texts.Length == 0)
				return template;
			try {
				return string.Format(CultureInfo.InvariantCulture, template, (object[]) texts);
			}
			catch (FormatException) {
				return template + ": " + string.Join(", ", texts);
			}
		}
		
		private Hashtable Messages {
			get {
				if (m_messages == null) {
					Assembly assembly = GetType().Assembly;
					string key = assembly.FullName + "|" + FileName + "|" + m_locale.Name;
					lock (cache) {
						m_messages = (Hashtable) cache[key];
						if (m_messages == null) {
							m_messages = load(assembly);
							cache[key] = m_messages;
						}
					}
				}
				return m_messages;
			}
		}
		
		private Hashtable load(Assembly assembly) {
			Hashtable messages = new Hashtable();
			string baseName = Path.GetFileNameWithoutExtension(FileName);
			string ext = Path.GetExtension(FileName);
			// The neutral file first, then the culture's file over it.
			read(assembly, FileName, messages);
			read(assembly, baseName + "_" + m_locale.TwoLetterISOLanguageName + ext, messages);
			return messages;
		}
		
		private static void read(Assembly assembly, string fileName, Hashtable messages) {
			foreach (string name in assembly.GetManifestResourceNames()) {
				if (!name.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase) && !name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
					continue;
				using (Stream stream = assembly.GetManifestResourceStream(name)) {
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(stream);
					foreach (XmlElement elem in doc.GetElementsByTagName("*")) {
						string id = elem.GetAttribute("id");
						if (id.Length == 0)
							id = elem.GetAttribute("code");
						if (id.Length > 0)
							messages[id.Trim()] = elem.InnerText;
					}
				}
				return;
			}
		}
	}
}

namespace Pelvitia.XML.XBRL.Xsc.Common {
	using System.Globalization;
	
	/// <summary>
	/// The schema compiler's and the XPath processor's name for the message resolver.
	/// </summary>
	public abstract class MessageResolver : Pelvitia.XML.XBRL.Support.MessageResolver {
		protected MessageResolver(CultureInfo locale) : base(locale) {
		}
	}
}
