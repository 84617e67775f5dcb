namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	
	/// <summary>
	/// The port of java.util.StringTokenizer: splits a string into tokens separated by any of the
	/// delimiter characters (white space by default). As an enumerator, MoveNext tells whether a
	/// token is left and Current takes the next token.
	/// </summary>
	public class Tokenizer : IEnumerator {
		private readonly string source;
		private readonly string delimiters = " \t\n\r\f";
		private int currentPos;
		
		public Tokenizer(string source) {
			this.source = source ?? "";
		}
		
		public Tokenizer(string source, string delimiters) : this(source) {
			this.delimiters = delimiters;
		}
		
		private int SkipDelimiters(int pos) {
			while (pos < source.Length && delimiters.IndexOf(source[pos]) >= 0)
				pos++;
			return pos;
		}
		
		private int ScanToken(int pos) {
			while (pos < source.Length && delimiters.IndexOf(source[pos]) < 0)
				pos++;
			return pos;
		}
		
		public bool HasMoreTokens() {
			return SkipDelimiters(currentPos) < source.Length;
		}
		
		/// <exception cref="InvalidOperationException">When no token is left.</exception>
		public string NextToken() {
			int start = SkipDelimiters(currentPos);
			if (start >= source.Length)
				throw new InvalidOperationException("No more tokens.");
			currentPos = ScanToken(start);
			return source.Substring(start, currentPos - start);
		}
		
		/// <summary>
		/// The number of tokens left, counted without moving on.
		/// </summary>
		public int Count {
			get {
				int count = 0;
				for (int pos = SkipDelimiters(currentPos); pos < source.Length; pos = SkipDelimiters(ScanToken(pos)))
					count++;
				return count;
			}
		}
		
		public Object Current {
			get {
				return NextToken();
			}
		}
		
		public bool MoveNext() {
			return HasMoreTokens();
		}
		
		public void Reset() {
			currentPos = 0;
		}
	}
}
