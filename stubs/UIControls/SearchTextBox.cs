// Stand-in for UIControls (not served by any registry): a text box that raises Search on Enter.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace UIControls
{
    public class SearchTextBox : TextBox
    {
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent(
            "Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        public event RoutedEventHandler Search
        {
            add { AddHandler(SearchEvent, value); }
            remove { RemoveHandler(SearchEvent, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                RaiseEvent(new RoutedEventArgs(SearchEvent, this));
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
