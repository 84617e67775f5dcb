using System;
using System.Collections;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Parses the pseudo XPath that locates an item value in an instance document: a sequence of
	/// steps "/{namespace URI}:local name[position]", from the document element down to the
	/// tuple that holds the item, for example "/{ns}:group[1]/{ns}:tuple[2]".
	/// </summary>
	public sealed class PseudoXPathProcessor
	{
		private PseudoXPathProcessor()
		{
		}

		/// <exception cref="PseudoXPathException">When the string is not such a path.</exception>
		public static LocationPath process(string xpath)
		{
			if (xpath == null)
				throw new PseudoXPathException("null");
			ArrayList steps = new ArrayList();
			int i = 0;
			while (i < xpath.Length)
			{
				if (xpath[i] != '/' || i + 1 >= xpath.Length || xpath[i + 1] != '{')
					throw new PseudoXPathException(xpath);
				int nsEnd = xpath.IndexOf('}', i + 2);
				if (nsEnd < 0 || nsEnd + 1 >= xpath.Length || xpath[nsEnd + 1] != ':')
					throw new PseudoXPathException(xpath);
				int posStart = xpath.IndexOf('[', nsEnd + 2);
				int posEnd = posStart < 0 ? -1 : xpath.IndexOf(']', posStart + 1);
				if (posEnd < 0 || posStart == nsEnd + 2)
					throw new PseudoXPathException(xpath);
				int position;
				if (!int.TryParse(xpath.Substring(posStart + 1, posEnd - posStart - 1),
						System.Globalization.NumberStyles.None,
						System.Globalization.CultureInfo.InvariantCulture, out position))
					throw new PseudoXPathException(xpath);
				steps.Add(new LocationStep(xpath.Substring(i + 2, nsEnd - i - 2),
					xpath.Substring(nsEnd + 2, posStart - nsEnd - 2), position));
				i = posEnd + 1;
			}
			return new LocationPath(steps);
		}
	}

	/// <summary> The steps of a pseudo XPath, from the document element down.
	/// </summary>
	public sealed class LocationPath
	{
		private ArrayList steps;

		internal LocationPath(ArrayList steps)
		{
			this.steps = steps;
		}

		public int Length
		{
			get { return steps.Count; }
		}

		public LocationStep item(int index)
		{
			return (LocationStep) steps[index];
		}
	}

	/// <summary> One step of a pseudo XPath: the expanded name of an element and its position
	/// among the same-named siblings, counted from 1.
	/// </summary>
	public sealed class LocationStep
	{
		private string namespaceURI;
		private string localName;
		private int position;

		internal LocationStep(string namespaceURI, string localName, int position)
		{
			this.namespaceURI = namespaceURI;
			this.localName = localName;
			this.position = position;
		}

		public string NamespaceURI
		{
			get { return namespaceURI; }
		}

		public string LocalName
		{
			get { return localName; }
		}

		public int Position
		{
			get { return position; }
		}
	}

	/// <summary> Thrown when a string is not a pseudo XPath.
	/// </summary>
	public class PseudoXPathException : Exception
	{
		public PseudoXPathException(string message) : base(message)
		{
		}
	}
}
