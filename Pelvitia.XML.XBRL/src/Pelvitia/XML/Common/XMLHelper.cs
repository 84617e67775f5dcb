using System;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;

namespace Pelvitia.XML.Common {
    /// <summary> XMLライブラリ ヘルパークラス
    /// 
    /// </summary>
    internal class XMLHelper {
        /// <summary> DocumentBuilderの作成
        /// 
        /// </summary>
        /// <param name="isValidating
        /// DTD検証"/>
        /// <param name="isNamespaceAware
        /// DocumentBuilderFactoryの名前空間"/>
        /// <returns> DocumentBuilder
        /// 
        /// </returns>
        /// <throws>  ParserConfigurationException </throws>
        public static DocumentBuilder createDocBuilder(bool isValidating, bool isNamespaceAware) {
            // The third constructor argument is always false here; only validation and namespace
            // awareness are exposed to callers.
            return new DocumentBuilder(isValidating, isNamespaceAware, false);
        }

        /// <summary> Transformer作成メッソド
        ///
        /// </summary>
        /// <returns> Transformer
        ///
        /// </returns>
        /// <throws> Exception</throws>
        public static Transformer createDefaultTransformer() {
            // Each call returns a new Transformer instance, so callers do not share state through
            // this helper.
            return new Transformer();
        }
    }
}
