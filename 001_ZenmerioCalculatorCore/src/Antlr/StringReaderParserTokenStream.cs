namespace Antlr {

	/// <summary>
	/// The parser's rules read their tokens through TokenStream; on the Antlr4.Runtime 4.6 parser
	/// that stream is the input stream.
	/// </summary>
	public partial class StringReaderParser {
		private Antlr4.Runtime.ITokenStream TokenStream {
			get {
				return _input;
			}
		}
	}
}
