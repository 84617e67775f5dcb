// Stand-in for the WPF Toolkit AutoCompleteBox (not served by any registry): an editable combo box
// that offers the items of its source starting with the typed text.
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class AutoCompleteBox : ComboBox
    {
        public AutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) => Filter()));
        }

        public string SearchText { get { return Text; } }

        void Filter()
        {
            string t = Text ?? "";
            Items.Filter = o => Convert.ToString(o).StartsWith(t, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
