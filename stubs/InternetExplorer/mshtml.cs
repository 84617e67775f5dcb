// Stand-in for the MSHTML document classes (mshtml COM interop), which no registry serves: the
// page of an SHDocVw.InternetExplorer window, over an AngleSharp document. Each element comes as
// the class of its tag, as Internet Explorer hands them out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

namespace mshtml
{
    public interface IHTMLElement
    {
        string innerText { get; }
        string tagName { get; }
        IHTMLElement parentElement { get; }
        void click();
    }

    public class HTMLDocument
    {
        readonly SHDocVw.InternetExplorer browser;
        readonly IDocument page;

        internal HTMLDocument(SHDocVw.InternetExplorer browser, IDocument page)
        {
            this.browser = browser;
            this.page = page;
        }

        internal SHDocVw.InternetExplorer Browser { get { return browser; } }
        internal string url { get { return page.Url; } }
        public HTMLElementCollection links { get { return Wrap(page.Links); } }
        public HTMLElement documentElement { get { return Wrap(page.DocumentElement); } }
        public HTMLElementCollection getElementsByName(string name) { return Wrap(page.QuerySelectorAll("[name]").Where(e => e.GetAttribute("name") == name)); }
        public HTMLElementCollection getElementsByTagName(string tag) { return Wrap(page.GetElementsByTagName(tag)); }
        public HTMLElement getElementById(string id) { return Wrap(page.GetElementById(id)); }

        internal HTMLElementCollection Wrap(IEnumerable<IElement> elements) { return new HTMLElementCollection(elements.Select(Wrap).ToList()); }

        internal HTMLElement Wrap(IElement e)
        {
            if (e == null) return null;
            HTMLElement w;
            switch (e.LocalName)
            {
                case "a": w = new HTMLAnchorElementClass(); break;
                case "input": w = new HTMLInputElement(); break;
                case "table": w = new HTMLTable(); break;
                case "thead": case "tbody": case "tfoot": w = new HTMLTableSection(); break;
                case "tr": w = new HTMLTableRow(); break;
                case "td": case "th": w = new HTMLTableCell(); break;
                case "div": w = new HTMLDivElement(); break;
                case "span": w = new HTMLSpanElement(); break;
                default: w = new HTMLElement(); break;
            }
            w.Doc = this;
            w.DomNode = e;
            return w;
        }

        internal HTMLDOMNode WrapNode(INode n)
        {
            if (n == null) return null;
            if (n is IElement e) return Wrap(e);
            return new HTMLDOMNode { Doc = this, DomNode = n };
        }
    }

    /// <summary>A list of elements; item takes an index, or a name or id and then an index among those.</summary>
    public class HTMLElementCollection : IEnumerable
    {
        readonly List<HTMLElement> list;
        internal HTMLElementCollection(List<HTMLElement> list) { this.list = list; }
        public int length { get { return list.Count; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        public object item(object name = null, object index = null)
        {
            IList<HTMLElement> from = list;
            int at = index is int i ? i : 0;
            if (name is int n) at = n;
            else if (name is string s) from = list.Where(e => e.Node.Id == s || e.Node.GetAttribute("name") == s).ToList();
            return at >= 0 && at < from.Count ? from[at] : null;
        }
    }

    /// <summary>A node of the page: an element, or the text between elements (white space too).</summary>
    public class HTMLDOMNode
    {
        internal HTMLDocument Doc;
        internal INode DomNode;
        public HTMLDOMNode firstChild { get { return Doc.WrapNode(DomNode.FirstChild); } }
        public HTMLDOMNode nextSibling { get { return Doc.WrapNode(DomNode.NextSibling); } }
    }

    public class HTMLElement : HTMLDOMNode, IHTMLElement
    {
        internal IElement Node { get { return (IElement)DomNode; } }

        /// <summary>
        /// The text as shown: runs of white space become one space (a no-break space stays, as in the
        /// browser); an element without text gives null.
        /// </summary>
        public string innerText
        {
            get
            {
                string text = Regex.Replace(Node.TextContent ?? "", @"[ \t\n\r\f]+", " ").Trim(' ');
                return text.Length == 0 ? null : text;
            }
        }
        public string className { get { return Node.ClassName; } }
        public string tagName { get { return Node.TagName.ToUpperInvariant(); } }
        public IHTMLElement parentElement { get { return Doc.Wrap(Node.ParentElement); } }
        public HTMLElementCollection getElementsByTagName(string tag) { return Doc.Wrap(Node.GetElementsByTagName(tag)); }

        /// <summary>
        /// A click acts on the nearest link or button that holds the element (or the element itself):
        /// a link opens its address in the window, a submit button or image sends its form, anything
        /// else gets a click event. Scripts are not run, so "javascript:" links do nothing.
        /// </summary>
        public void click()
        {
            var browser = Doc.Browser;
            IElement target = Node.Closest("a, button, input") ?? Node;
            var anchor = target as IHtmlAnchorElement;
            if (anchor != null)
            {
                string href = anchor.Href;
                if (!String.IsNullOrEmpty(href) && !href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                    browser.Load(() => anchor.NavigateAsync());
                return;
            }
            var input = target as IHtmlInputElement;
            var button = target as IHtmlButtonElement;
            bool submits = (input != null && (input.Type == "submit" || input.Type == "image")) || (button != null && button.Type == "submit");
            IHtmlFormElement form = input != null ? input.Form : button != null ? button.Form : null;
            if (submits && form != null)
                browser.Load(() => form.SubmitAsync((IHtmlElement)target));
            else if (target is IHtmlElement html)
                html.DoClick();
        }
    }

    public class HTMLInputButtonElement : HTMLElement { }

    public class HTMLInputElement : HTMLInputButtonElement
    {
        public string value
        {
            get { return ((IHtmlInputElement)Node).Value; }
            set { ((IHtmlInputElement)Node).Value = value; }
        }
    }

    public class HTMLAnchorElement : HTMLElement { }

    public class HTMLAnchorElementClass : HTMLAnchorElement { }

    public class HTMLTable : HTMLElement
    {
        public HTMLElementCollection rows { get { return Doc.Wrap(((IHtmlTableElement)Node).Rows); } }
    }

    public class HTMLTableSection : HTMLElement
    {
        public HTMLElementCollection rows { get { return Doc.Wrap(((IHtmlTableSectionElement)Node).Rows); } }
    }

    public class HTMLTableRow : HTMLElement
    {
        public HTMLElementCollection cells { get { return Doc.Wrap(((IHtmlTableRowElement)Node).Cells); } }
    }

    public class HTMLTableCell : HTMLElement { }
    public class HTMLDivElement : HTMLElement { }
    public class HTMLSpanElement : HTMLElement { }
}
