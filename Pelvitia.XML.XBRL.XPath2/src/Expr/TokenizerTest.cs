/*
 * Console driver that tokenizes the expression in the first argument and writes each token's name
 * to standard error, with "=value" added when the token has a value, ending with the EOF line.
 */
using System;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// <p><code>ExprTokenizer</code>の動作を確認するためのクラス。</p>
/// </summary>
internal class TokenizerTest
{
    [STAThread]
    public static void Main(System.String[] args)
    {
        // The array is indexed by ExprTokenizer's token numbers, so its order must follow that
        // numbering; a token number past the end throws IndexOutOfRangeException.
        System.String[] tokenNames = new System.String[]{"EOF", "QNAME", "STAR", "NAME_COLON_STAR", "AT", "DOT", "DOT_DOT", "COMMENT_LPAR", "PI_LPAR", "TEXT_LPAR", "NODE_LPAR", "MULTIPLY", "LPAR", "RPAR", "LSQB", "RSQB", "LITERAL", "NUMBER", "AXIS_LPAR", "FUNCTION_LPAR", "CNAME_LPAR", "VARIABLE_REF", "SLASH", "SLASH_SLASH", "VBAR", "COMMA", "PLUS", "MINUS", "EQUALS", "GT", "LT", "GTE", "LTE", "AND", "OR", "MOD", "DIV", "QUO"};
        // With no arguments, args[0] throws before anything is printed.
        ExprTokenizer tokenizer = new XPath2.Expr.ExprTokenizer(args[0]);
        do 
        {
            tokenizer.next();
            System.Console.Error.Write(tokenNames[tokenizer.currentToken]);
            if (tokenizer.currentTokenValue != null)
            {
                System.Console.Error.WriteLine("=" + tokenizer.currentTokenValue);
            }
            else
            {
                System.Console.Error.WriteLine();
            }
        }
        while (tokenizer.currentToken != ExprTokenizer.EOF);
    }
}
}
