/*
 * Handles the selector and field elements of an XML Schema identity constraint. The internal
 * create overload checks the element's attributes, pushes itself as the reader's content handler,
 * and turns the xpath attribute into normalized path strings, one for each "|" alternative.
 * Children then reach startElement, which accepts at most one xs:annotation and reports any other
 * schema-namespace child. The attributes, annotation and isError fields persist across elements,
 * and reset clears them before an instance is reused.
 */
using System;
using System.Collections;
using System.Text;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

    public class XSCIdentityConstraintContentFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
    {
        // Private constants
        private const String XPATH_ATTR = "xpath";
        private const char  CHAR_DOT        = '.';
        private const char  CHAR_SLASH      = '/';
        private const char  CHAR_ASTERISK   = '*';
        private const char  CHAR_COLON      = ':';
        private const char  CHAR_ATMARK     = '@';
        private const char  CHAR_SPACE      = ' ';
        private const char  CHAR_LPARENTHESES = '(';
        private const char  CHAR_RPARENTHESES = ')';
        private const char  CHAR_SQUOTE      = '\'';
        private const char  CHAR_DQUOTE      = '"';
        
        private const String STRING_PIPE = "|";
        private const String STRING_DOT  = ".";
        private const String STRING_SLASH  = "/";

        internal const int SELECTOR = 0;
        internal const int FIELD    = 1;
        
        private XMLSchemaParsingContext context = null;

        private XMLSchemaComponent parent = null;
        private String elemName = null;
        private Attributes attributes = null;

        private XSCAnnotationFactory annotationFactory = null;
        private XSCAnnotation annotation = null;
        
        /// <summary>
        /// Set when the xpath attribute is missing, empty or malformed; while it is set,
        /// startElement ignores all children.
        /// </summary>
        private bool isError = false;
        
        /// <summary>
        /// Always reports an error and returns null; the overload that takes a category does the
        /// parsing.
        /// </summary>
        public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, 
                                            XMLSchemaComponent parent)
        {
            context.m_parser.OnError
                 (5893,
                    new String[] {""},
                    context.m_locator);
                    
            return null;
        }
        
        internal String[] create(XMLSchemaParsingContext context, Attributes atts, 
                                            XMLSchemaComponent parent, int category)
        {
            this.context = context;
            this.parent = parent;
            // The handler is pushed before validation, so children are routed here even when the
            // xpath turns out to be invalid.
            push(context.m_reader, this);
            
            elemName = (category == SELECTOR) ? "selector" : "field";
            
            // validation of attributes except annotation child elements -----
            int attsLength = atts.getLength();
            String xpath = null;
            for (int i = 0; i < attsLength; i++) {
                String uri = atts.getURI(i);
                // Attributes with a null URI are skipped, and attributes in a namespace other than
                // the schema namespace or none pass without checks.
                if (uri != null){
                    if(uri.Equals("http://www.w3.org/2001/XMLSchema")){
                        context.m_parser.OnError
                             (5929,
                                new String[] {atts.getQName(i), elemName},
                                context.m_locator);
                    }else if(uri.Equals("")){
                        String localName = atts.getLocalName(i);
                        if(localName.Equals("id")){
                            context.checkIdAttribute(atts.getValue(i), elemName, context.namespaceNameList.idTypeInstance);
                        }else if(localName.Equals(XPATH_ATTR)){
                            xpath = atts.getValue(i);
                        }else{
                            context.m_parser.OnError
                                 (5929,
                                    new String[] {atts.getLocalName(i), elemName},
                                    context.m_locator);
                        }
                    }
                }
            }

            if (atts.getLength() > 0) {
                // A copy is kept only when there are attributes; it is handed to the annotation
                // factory later.
                this.attributes = new Attributes(atts);
            }
            
            if(xpath == null){
                context.m_parser.OnError(6053, new String[] {elemName, XPATH_ATTR}, context.m_locator);
                isError = true;
                return null;
            }
            
            if(xpath.Length == 0){
                context.m_parser.OnError(5932, new String[] {elemName, XPATH_ATTR}, context.m_locator);
                isError = true;
                return null;
            }
            String[] xPaths = validateXPathFormat(xpath, category, context.NamespacePrefixMap);
            if(xPaths == null){
                context.m_parser.OnError(5931, new String[] {elemName, XPATH_ATTR, xpath}, context.m_locator);
                isError = true;
                return null;
            }
            
            //only xs:appinfo or xs:documentation is allowed +++++
            // validation of children elements -----------------
            // The xs:annotation element will be done in startElement method.

            return xPaths;
        }

        public override void startElement
			(String namespaceURI, String localName, String qName,
			 Attributes atts)
		{
			// Children outside the schema namespace are ignored without any error.
			if( !(namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))) return;
            if(isError) return;
            //For annotation ********************************************
      		if(localName.Equals("annotation"))
      		{
      			// A second annotation is an error, and the rest of that child's content goes to
      			// the null handler.
      			if(annotation != null){
                    context.m_parser.OnError(5896,
                                        new String[] { elemName },
                                        context.m_locator);
      				setNullContentHandler();
      				return;
      			}
      			// The annotation factory is created once and reset on each later use.
      			if (annotationFactory == null) {
      			    annotationFactory = new XSCAnnotationFactory();
      			} else {
      				annotationFactory.reset();
      			}

				if(attributes == null){
					annotation = (XSCAnnotation)annotationFactory.create(context, atts, parent, null);
				}else{
					annotation = (XSCAnnotation)annotationFactory.create(context, atts, parent, attributes);
				}
				return;
      		}else{
      			// Error
                context.m_parser.OnError(6120,
                                        new String[] { localName, elemName },
                                        context.m_locator);
      			setNullContentHandler();
      			return;
      		}
		}
		
		internal void reset(){
		    attributes = null;
		    annotation = null;
		    isError = false;
		}
		
		private void setNullContentHandler(){
            push(context.m_reader, context.m_nullContentHandler);
		}

        private String[] validateXPathFormat(String xpath, int category, NamespacePrefixMap nspm) {
            ArrayList result = new ArrayList(10);
            
            if(xpath == null) return null;
            
            xpath = xpath.Trim();
            
            if(xpath.Length == 0) return null;
            int beginIndex = 0;
            int endIndex = xpath.IndexOf(STRING_PIPE,beginIndex);
            if(endIndex == -1) endIndex = xpath.Length;
            // A leading "|" leaves the first alternative empty, so the whole expression is
            // rejected.
            if(beginIndex == endIndex) return null;

            do{
                StringBuilder buf = new StringBuilder(64);
                
                // One part
                String str = xpath.Substring(beginIndex,endIndex - beginIndex);
                
                int fromIndex = 0;
                if(str == null) return null;
                str = str.Trim();
                int len = str.Length;
              
                if(len == 0) return null;
                char ch = str[fromIndex];
                
                // Absolute paths are rejected.
                if(ch == CHAR_SLASH) return null;
                
                if(ch == CHAR_DOT){
                    // ".".trim() is valid.
                    if(len == 1){
                        result.Add(STRING_DOT); 
                        if(endIndex != xpath.Length){
                            return null;
                        }else{
                            endIndex = -1;
                        }
                        continue;
                    }
                    if(str[++fromIndex] != CHAR_SLASH) return null;
                    if(len==2) return null;
                    
                    // The part was trimmed and is longer than 2 characters, so the scan stops
                    // before its end and the character read next is in range.
                    fromIndex = ignoreWhiteSpace(str, ++fromIndex);
                    ch = str[fromIndex];
                    // For ".//x", the prefix is written to the buffer as ".// " and only "x" is
                    // parsed further, giving ".// x"; a third slash, as in ".///x", is rejected.
                    if(ch == CHAR_SLASH) {
                        if(len<=3) return null;
                        // ".//"
                        if(len>3){
                            if(str[++fromIndex] == CHAR_SLASH) return null;
                        }
                        buf.Append(".// ");
                        str = str.Substring(fromIndex,len - fromIndex);
                    }
                }

                // Apart from that leading ".//", a double slash anywhere is rejected.
                if(str.IndexOf(STRING_SLASH+STRING_SLASH,0) >= 0) return null;

                Tokenizer st = new Tokenizer(str,STRING_SLASH);
                len = st.Count;
                for(int i=0;i<len;i++){
                    String token = st.NextToken();
                    // An empty step, as in "a/ /b", rejects the whole expression.
                    if(token == null || (token = token.Trim()).Length == 0) return null;
                    int tokenLen = token.Length;
                    int colonIndex = -1;
                    bool astaFlg = false;
                    bool atTag   = false;
                    for(int j=0;j<tokenLen;j++){
                        ch = token[j];
                        
                        if(ch == CHAR_SQUOTE || ch == CHAR_DQUOTE) return null;
                        if(ch == CHAR_LPARENTHESES || ch == CHAR_RPARENTHESES) return null;
                        // A dot is accepted only as a step by itself.
                        if(ch == CHAR_DOT && (tokenLen >= 2 || j != 0)) return null;
                        if(ch == CHAR_COLON) {
                            // The colon may not be the first or last character, may not appear
                            // twice, and may not be directly followed by a space unless a space
                            // also precedes it.
                            if(j == 0 || (j+1) == tokenLen) return null;
                			if(token[j+1] == ' ' && token[j-1] != ' ') return null;
                            if(colonIndex != -1) return null;
                            colonIndex = j;
                        }
                        // Any character after an asterisk rejects the step, so "*" must end it.
                        if(astaFlg) return null;
                        if(ch == CHAR_ASTERISK){
                            // In a longer step, the nearest non-space character before "*" must be
                            // ":" or "@", so "p:*" and "@*" are accepted and "a*" is not.
                            if(tokenLen >= 2){
                                bool existCole = false;
                                for(int m=j-1;m>=0;m--){
                                    char ch1 = token[m];
                                    if(ch1 != CHAR_SPACE){
                                        if(ch1 == CHAR_COLON) {existCole=true;break;}
                                        if(ch1 != CHAR_ATMARK) break;
                                        existCole=true;break;
                                    }
                                }
                                if(!existCole) return null;
                            }
                            astaFlg = true;
                        }
                        if(ch == CHAR_ATMARK){
                            // "@" is accepted only for fields, only as the first character of a
                            // step with more characters after it, and only in the last step.
                            if(category == SELECTOR || j != 0 || tokenLen <= 1) return null;
                            if(((i+1) < len)) return null;
                            atTag = true;
                        }
                    }
                    if(atTag){
                        token = token.Substring(1,token.Length - 1);
                    }
                    // For "p:*", only the prefix is checked as an NCName; colonIndex moves back
                    // one place because the "@" has already been removed.
                    if(astaFlg && colonIndex != -1){
                        try{
                            if(atTag) colonIndex--;
                            context.validateNCNameXMLRepresentation(token.Substring(0,colonIndex));
                        }catch(XMLSchemaException){
                            return null;
                        }
                    }
                    
                    if(colonIndex == -1){
                        if(atTag){
                            buf.Append(CHAR_ATMARK);
                            buf.Append(CHAR_SPACE);
                        }
                        buf.Append(token);
                        buf.Append(CHAR_SPACE);
                    }else{
                        String[] qname = null;
                        try{
                            // A full QName is validated only when there is no wildcard; the name
                            // is then resolved through the context's prefix mappings.
                            if(!astaFlg) token = context.validateQNameXMLRepresentation(token);
                            qname = context.resolveQName(token);
                        }catch(XMLSchemaException){
                            return null;
                        }
                        if(qname == null) return null;

                        if(atTag){
                            buf.Append(CHAR_ATMARK);
                            buf.Append(CHAR_SPACE);
                        }
                        buf.Append(qname[0]);
                        buf.Append(CHAR_COLON);
                        buf.Append(qname[1]);
                        buf.Append(CHAR_SPACE);
                    }
                }
                result.Add((buf.ToString()).Trim());
                
                // The next part starts just after the pipe; when nothing follows a trailing "|",
                // one more empty part is read and rejected, and after the last part beginIndex
                // exceeds endIndex and the loop ends.
                beginIndex = endIndex;
                ++beginIndex;
                if(beginIndex+1 > xpath.Length){
                    endIndex = xpath.Length;
                }else{
                    endIndex = xpath.IndexOf(STRING_PIPE,beginIndex);
                    if(endIndex == -1) endIndex = xpath.Length;
                }
            }while(beginIndex<=endIndex);
            
            int resultCnt = result.Count;
            if(resultCnt == 0) return null;
            
            String[] rtn = new String[resultCnt];
            result.CopyTo(rtn);
            
            return rtn;
        }
        /// <summary>
        /// Skips tab, newline, carriage return and space; vertical tab and form feed stop the scan
        /// like any other character, and the length is returned when only skipped characters
        /// remain.
        /// </summary>
        private int ignoreWhiteSpace(String str, int startIndex) {
            if(str == null || str.Length == 0) return 0;
            int len = str.Length;
            for(int i=startIndex;i<len;i++){
                switch(str[i]){
                    case '\t': continue;
                    case '\n': continue;
                    case '\u000B': break;
                    case '\f': break;
                    case '\r': continue;
                    case ' ':  continue;
                }
                return i;
            }
            return len;
        }
    }
}
