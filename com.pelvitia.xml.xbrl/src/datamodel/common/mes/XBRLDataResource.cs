/*
 * Two message tables for the XBRL data module, one in English and one in Japanese, each a subclass
 * of ResourceBundle that hands its key/message rows to the base class through the Contents
 * property. MessageCreator loads the table by its fully qualified name; ResourceBundle.getBundle
 * appends "_ja" when the current culture equals "ja" or "ja-JP", creates the class through its
 * parameterless constructor, and copies the rows into a hashtable keyed by the first column.
 * MessageCreator then looks up a code as lowercase hexadecimal text and replaces the numbered "$n"
 * placeholders in the message it finds. Both tables must keep the same keys so that a code gives a
 * message in either language.
 */
using com.pelvitia.xml.xbrl.datamodel.common.mes;

namespace com.pelvitia.xml.xbrl.datamodel.common.mes
{
    /// <summary>
    /// The default table, chosen whenever the current culture is not Japanese. Keys are hexadecimal
    /// strings because MessageCreator turns an int code into text with Convert.ToString(code, 16).
    /// For example, code 0x100a becomes "100a" and 0x10031 becomes "10031", so callers must pass
    /// the hex value and not the decimal digits of the key. Row order does not matter, because the
    /// rows end up in a hashtable; "1100" sits among the "100x" keys without any effect. A key that
    /// appears twice would keep only its later message, since each row is written with the table
    /// indexer. MessageCreator reads the table once in its static constructor, so the culture in
    /// effect at that moment fixes the language for the rest of the process.
    /// </summary>
    internal sealed class XBRLDataResource : com.pelvitia.xml.xbrl.util.ResourceBundle{
        /// <summary>
        /// The resource data for the XBRLData module messages.
        /// </summary>
        internal static string[,] contents = {
            { "0", "Unknown error." },
            { "1001", "There are links that have no link information." },
            { "1002", "Values of the items '$1' and '$2' (cid=$3) must be equal because of their conceptual equivalency. ($4)" },
            { "1003", "'precision' attribute's value must be positive integer." },
            { "10031", "'precision' attribute's value must be be 28 or less." },
            { "1004", "'order' attribute's value must be non-negative decimal." },
            { "1005", "'stockFlow' attribute's value of the '$1' in the taxonomy '$2' is 'stock', so period of the context '$3' in the instance document '$4' shall contain an 'instant' element." },
            { "1006", "'stockFlow' attribute's value of the '$1' in the taxonomy '$2' is 'flow', so period of the context '$3' in the instance document '$4' shall contain a valid combination of 'startData', 'duration' and 'endData'." },
            { "1007", "Duplicate items are prohibited: $1 ($2)" },
            { "1009", "The item '$1' of the context '$2' must occur in the instance document '$3'." },
            { "100a", "Unknown 'use' attribute value: $1" },
            { "100b", "Unknown 'arcrole' attribute value: $1" },
            { "100c", "Unknown 'name' attribute value of a operator: $1" },
            { "100d", "Unknown 'balance' attribute value: $1" },
            { "1100", "Validation error of the value '$1': $2" },
            { "100f", "'substitutionGroup' attribute value of OtherElement can not be 'xbrli:item' or 'xbrli:tuple'." },
            { "1010", "Can not add values to the abstract item '$1'." },
            { "2001", "The element '$1' is not registered in the owner XBRL document." },
            { "2002", "The context '$1' is not registered in the owner XBRL document." },
            { "2003", "The owner taxonomy of the element '$1' is not registered to the XBRL document." },
            { "2004", "The owner instance of the context '$1' is not registered to the XBRL document." },
            { "2005", "The specified label resource is not registered." },
            { "2006", "The specified reference resource is not registered." },
            { "2007", "The specified footnote resource is not registered." },
            { "2008", "The specified value of an item is not registered." },
            { "3001", "The owner document is not identical." },
            { "3002", "Owner XLink declarations are not identical." },
            { "3003", "Context-type and Value-type are not identical." },
            { "3004", "Arc types are not identical." },
            { "3005", "The owner document information is not identical." },
            { "3006", "The owner link data is not identical." },
            { "3007", "The numeric context '$1' can not be set to the item '$2' whose type is '$3'." },
            { "3008", "The non-numeric context '$1' can not be set to the item '$2' whose type is '$3'." },
            { "4001", "The relation link for reference not found." },
            { "4002", "The element '$1' for reference not found." },
            { "4003", "The context '$1' for reference not found." },
            { "4004", "The taxonomy '$1' for reference not found." },
            { "4005", "The part element '$1' for reference not found." },
            { "4006", "The schema import '$1' for reference not found." },
            { "4007", "The linkbase '$1' for reference not found." },
            { "4101", "Unknown value type: $1" },
            { "4102", "Unknown link type: $1" },
            { "4103", "Unknown context type: $1" },
            { "4104", "Unknown element type: $1" },
            { "4105", "Unknown period type: $1" },
            { "4106", "Unknown unit type: $1" },
            { "4107", "Unknown arc type: $1" },
            { "5001", "The element name '$1' is already used in the taxonomy '$2'." },
            { "5002", "The element id '$1' is already used in the taxonomy '$2'." },
            { "5003", "The context id '$1' is already used in the instance document '$2'." },
            { "5004", "The element '$1' is referred in a $2 link." },
            { "5005", "The context '$1' is referred in the item '$2'." },
            { "5006", "The value is referred in a footnote link." },
            { "5007", "The taxonomy '$1' is referred in the element '$2'." },
            { "5008", "The instance '$1' is referred in the context '$2'." },
            { "6001", "The specified link data is not a $1 link data." },
            { "6002", "The specified link information is not $1 link information." },
            { "6004", "The element '$1', which is set to a relation link, is not an item." },
            { "6005", "The specified link data is not a child of this link data." },
            { "6006", "No item is set to a relation link." },
            { "6007", "Loop of a link tree is detected ($1)." },
            { "6008", "Loop of linkbase information is detected ($1)." },
            { "7000", "Pseudo XPath syntax error. ($1)" },
            { "7001", "Invalid location step. The specified element is not defined or it is not a tuple, or the root path is invalid. ($1)" }
        };

        /// <summary>
        /// Gets the resource data.
        /// </summary>
        protected internal override string[,] Contents
        {
            // getBundle reads this property several times while it builds the hashtable: once for
            // the null check, once for the capacity, and once per row.
            get {
                // This returns the shared static array itself. Any change to it after the first
                // getBundle call would not reach the cached hashtable, which is built only once
                // for each class name.
                return contents;
            }
        }
    }

    /// <summary>
    /// The Japanese table, found only by name: its name must be the base class name plus "_ja", in
    /// the same namespace, or getBundle cannot find it and throws. Its keys should match the
    /// English table one for one. The placeholder numbers refer to argument positions and not to
    /// their place in the sentence: message 1005 uses $2 before $1 here, and formatMessage still
    /// substitutes by number. Because formatMessage replaces only the first occurrence of each
    /// "$n", a translation should use each placeholder at most once.
    /// </summary>
    public sealed class XBRLDataResource_ja : com.pelvitia.xml.xbrl.util.ResourceBundle{
        /// <summary>
        /// The resource data for the XBRLData module messages.
        /// </summary>
        internal static string[,] contents = {
            { "0", "未知のエラーです．" },
            { "1001", "リンク情報が設定されていないリンクが存在します．" },
            { "1002", "概念等価な項目 '$1' と '$2' (cid=$3) の値が同じではありません．($4)" },
            { "1003", "'precision' 属性値は正の整数でなければなりません．" },
            { "10031", "'precision' 属性値は28以下でなければなりません．" },
            { "1004", "'order' 属性値は非負実数でなければなりません．" },
            { "1005", "タクソノミ '$2' 中の '$1' の 'stockFlow' 属性値は 'stock' です．従って，インスタンス文書 '$4' 中のコンテキスト '$3' の時期は 'instant' 要素を含まなければなりません．" },
            { "1006", "タクソノミ '$2' 中の '$1' の 'stockFlow' 属性値は 'flow' です．従って，インスタンス文書 '$4' 中のコンテキスト '$3' の時期は 'startData'，'duration' 及び 'endData' 要素の適切な組を含まなければなりません．" },
            { "1007", "項目の重複定義は許されていません: $1 ($2)" },
            { "1009", "インスタンス文書 '$3' において，コンテキスト '$2' の項目 '$1' は存在することが要求されています．" },
            { "100a", "未知の 'use' 属性値です: $1" },
            { "100b", "未知の 'arcrole' 属性値です: $1" },
            { "100c", "演算子における未知の 'name' 属性値です: $1" },
            { "100d", "未知の 'balance' 属性値です: $1" },
            { "1100", "値 '$1' の妥当性検証エラー: $2" },
            { "100f", "OtherElement の 'substitutionGroup' 属性値は 'xbrli:item' または 'xbrli:tuple' であってはいけません．" },
            { "1010", "抽象項目 '$1' に対して値を追加することはできません．" },
            { "2001", "XBRL要素 '$1' は所属する XBRL 文書に登録されていません．" },
            { "2002", "コンテキスト '$1' は所属する XBRL 文書に登録されていません．" },
            { "2003", "XBRL要素 '$1' の所属するタクソノミ情報が XBRL 文書に登録されていません．" },
            { "2004", "コンテキスト '$1' の所属するインスタンス情報が XBRL 文書に登録されていません．" },
            { "2005", "指定されたラベルリソースは登録されていません．" },
            { "2006", "指定されたリファレンスリソースは登録されていません．" },
            { "2007", "指定された脚注リソースは登録されていません．" },
            { "2008", "指定された項目の値は登録されていません．" },
            { "3001", "所属する文書が一致しません．" },
            { "3002", "所属するリンク宣言情報が一致しません．" },
            { "3003", "コンテキストの型と項目の値の型が一致しません．" },
            { "3004", "アークの型が一致しません．" },
            { "3005", "所属するリンク文書が一致しません．" },
            { "3006", "所属するリンクが一致しません．" },
            { "3007", "型が '$3' である項目 '$2' に数値コンテキスト '$1' を設定することは出来ません．" },
            { "3008", "型が '$3' である項目 '$2' に非数値コンテキスト '$1' を設定することは出来ません．" },
            { "4001", "参照のための関係性リンクが見つかりません．" },
            { "4002", "参照のためのXBRL要素 '$1' が見つかりません．" },
            { "4003", "参照のためのコンテキスト '$1' が見つかりません．" },
            { "4004", "参照のためのタクソノミ '$1' が見つかりません．" },
            { "4005", "参照のための part 要素 '$1' が見つかりません．" },
            { "4006", "参照のためのスキーマインポート '$1' が見つかりません．" },
            { "4007", "参照のためのリンクベース '$1' が見つかりません．" },
            { "4101", "未知の値の型です: $1" },
            { "4102", "未知のリンクの型です: $1" },
            { "4103", "未知のコンテキストの型です: $1" },
            { "4104", "未知のXBRL要素の型です: $1" },
            { "4105", "未知の時期の型です: $1" },
            { "4106", "未知の単位の型です: $1" },
            { "4107", "未知のアークの型です: $1" },
            { "5001", "XBRL要素名 '$1' はタクソノミ '$2' 中で既に使用されています．" },
            { "5002", "XBRL要素の ID '$1' はタクソノミ '$2' 中で既に使用されています．" },
            { "5003", "コンテキスト ID '$1' はインスタンス文書 '$2' 中で既に使用されています．" },
            { "5004", "XBRL要素 '$1' は$2リンクから参照されています．" },
            { "5005", "コンテキスト '$1' は項目 '$2' から参照されています．" },
            { "5006", "値は脚注リンクから参照されています．" },
            { "5007", "タクソノミ '$1' は XBRL 要素 '$2' から参照されています．" },
            { "5008", "インスタンス '$1' はコンテキスト '$2' から参照されています．" },
            { "6001", "指定されたリンクは$1リンクではありません．" },
            { "6002", "指定されたリンク情報は$1リンク情報ではありません．" },
            { "6004", "関係性リンクに設定されたXBRL要素 '$1' は項目ではありません．" },
            { "6005", "指定されたリンクはこのリンクの子ではありません．" },
            { "6006", "関係性リンクに項目が設定されていません．" },
            { "6007", "リンクのループが検出されました($1)．" },
            { "6008", "リンクベース情報のループが検出されました($1)．" },
            { "7000", "擬似 XPath シンタックスエラー．($1)" },
            { "7001", "ロケーションステップが不正です．指定された XBRL 要素が定義されていないかタプルではありません．或いは，ルートのパスが不正です．($1)" }
        };

        /// <summary>
        /// Gets the resource data.
        /// </summary>
        protected internal override string[,] Contents
        {
            // Same role as the English getter: getBundle reads this property to fill the lookup
            // table for the "_ja" name, and the result is cached under that name.
            get {
                // This returns the shared static array, not a copy. The cached hashtable is built
                // from it once and does not follow later edits to the array.
                return contents;
            }
        }
    }
}
