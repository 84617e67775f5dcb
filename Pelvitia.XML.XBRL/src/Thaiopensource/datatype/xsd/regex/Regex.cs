/*
 * Declares a regular expression contract: matching a string as a whole or with matches, setting
 * and applying a replacement, and tokenizing a string into an ArrayList.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex
{
    internal interface Regex
    {
        bool matchesAsWhole(String str);
        bool matches(String str);
        void setReplacement(String replacement);
        String replace(String str);
        object[] getReplacement();
        ArrayList tokenize(String str);
    }
}
