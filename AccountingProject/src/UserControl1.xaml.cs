/*
 * A WPF date-range selector: a combo box of named presets fills a "from" and a "to" date picker,
 * the pickers can also be edited by hand, and two buttons shift the whole range back or forward by
 * its length. Every path that changes the range ends by raising the bubbling DateRangeChanged
 * routed event. While the preset handler or a shift button is writing both pickers, the
 * comboboxChange flag makes the pickers' own change handlers return early, so those writes don't
 * trigger clamping, preset recalculation or extra events. Hosts read the result through the
 * dateFrom/dateTo properties or their dd.MM.yyyy string forms.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// Bubble routing lets any ancestor element subscribe to range changes without a direct
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent DateRangeChangedEvent = EventManager.RegisterRoutedEvent("DateRangeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControl1));
        
        /// <summary>
        /// True only while code here writes both pickers; the picker handlers check it so the range
        /// is clamped or recalculated at most once and only one DateRangeChanged is raised per user
        /// action.
        /// </summary>
        private bool comboboxChange = false;

        public event RoutedEventHandler DateRangeChanged
        {           
            add { this.AddHandler(DateRangeChangedEvent, value); }
            remove { this.RemoveHandler(DateRangeChangedEvent, value); }          
        }

        /// <summary>
        /// Returns the selected preset's text, or an empty string when no item is selected.
        /// </summary>
        public string dateRange
        {
            get
            {
                if (comboBox1.SelectedItem != null)
                    return (string)((ComboBoxItem)comboBox1.SelectedItem).Content;
                else
                    return "";
            }
            // Setting Text selects a matching item by its text, then the preset handler is called
            // directly with null arguments so the pickers are filled and the event raised even if
            // no selection change is routed.
            set
            {
                comboBox1.Text = value;
                comboBox1_SelectionChanged(null, null);
            }
        }

        public DateTime dateFrom
        {
            // Reading this while the picker is empty writes today's date into it, so a getter call
            // can change the picker's state.
            get
            {
                if (dtPickFrom.SelectedDate == null)
                    dtPickFrom.SelectedDate = DateTime.Today;
                return (DateTime)dtPickFrom.SelectedDate;
            }
            set { dtPickFrom.SelectedDate = value; }
        }

        public DateTime dateTo
        {
            get
            {
                if (dtPickTo.SelectedDate == null)
                    dtPickTo.SelectedDate = DateTime.Today;
                return (DateTime)dtPickTo.SelectedDate; 
            }
            set { dtPickTo.SelectedDate = value; }
        }

        public string dateFromStr
        {
            // Like dateFrom, an empty picker is first set to today; the result is zero-padded day,
            // month and four-digit year separated by dots.
            get
            {
                if(dtPickFrom.SelectedDate == null)
                    dtPickFrom.SelectedDate = DateTime.Today;
                return ((DateTime)dtPickFrom.SelectedDate).ToString("dd.MM.yyyy"); 
            }
        }

        public string dateToStr
        {
            get 
            {
                if (dtPickTo.SelectedDate == null)
                    dtPickTo.SelectedDate = DateTime.Today;
                return ((DateTime)dtPickTo.SelectedDate).ToString("dd.MM.yyyy"); 
            }
        }
        /// <summary>
        /// Compact form: the pickers and their labels are hidden and both dates start at today, so
        /// reads never find them empty and only the preset box stays visible.
        /// </summary>
        public UserControl1(Boolean minimal)
        {
            InitializeComponent();
            dtPickFrom.Visibility = System.Windows.Visibility.Hidden;
            dtPickTo.Visibility = System.Windows.Visibility.Hidden;
            label1.Visibility = System.Windows.Visibility.Hidden;
            label2.Visibility = System.Windows.Visibility.Hidden;
            dtPickFrom.SelectedDate = DateTime.Today;
            dtPickTo.SelectedDate = DateTime.Today;

        }

        public UserControl1()
        {
            InitializeComponent();        
        }

        /// <summary>
        /// Maps the chosen preset name to a from/to pair; a name matching no case leaves the
        /// pickers alone but still raises DateRangeChanged.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(comboBox1.SelectedItem == null)
                return;


            String s = (string)((ComboBoxItem)comboBox1.SelectedItem).Content;
            if (s == null || s.Length == 0)
                return;

            // Suppresses the picker handlers while both dates are written, so an intermediate
            // state with to before from is not clamped.
            comboboxChange = true;
            int diff = 0;
   

            switch (s)
            {
                case "Today":
                    dtPickFrom.SelectedDate = DateTime.Today;
                    dtPickTo.SelectedDate = DateTime.Today;
                    break;

                case "Yesterday":
                    dtPickFrom.SelectedDate = DateTime.Today.AddDays(-1);
                    dtPickTo.SelectedDate = DateTime.Today.AddDays(-1);
                    break;



                case "This Week":
                    // DayOfWeek runs Sunday=0 to Saturday=6, so subtracting 1 gives days since
                    // Monday, with Sunday's -1 mapped to 6. On a Wednesday diff is 2 and the range
                    // starts two days back.
                    diff = (int)DateTime.Today.DayOfWeek - 1;

                    if (diff == -1) diff = 6;

                    dtPickFrom.SelectedDate = DateTime.Today.AddDays(-diff);                   

                    dtPickTo.SelectedDate = DateTime.Today;
                    break;

                case "Last Week":
                    diff = (int)DateTime.Today.DayOfWeek - 1;

                    if (diff == -1) diff = 6;

                    // Goes back to this week's Monday and another seven days, then spans Monday to
                    // Sunday of the previous week.
                    dtPickFrom.SelectedDate = DateTime.Today.AddDays(-7 - diff);

                    dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddDays(6);
                    break;


                case "This Month":
                    // On day 15, AddDays(-14) lands on the 1st; adding a month and subtracting a
                    // day gives the month's last day.
                    dtPickFrom.SelectedDate = DateTime.Today.AddDays(-DateTime.Today.Day + 1);

                    dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddMonths(1).AddDays(-1);
                    break;


                case "Last Month":
                    // Subtracting the day-of-month reaches the last day of the previous month; if
                    // that is the 30th, AddDays(1 - 30) then moves to its 1st.
                    dtPickTo.SelectedDate = DateTime.Today.AddDays(-DateTime.Today.Day);

                    dtPickFrom.SelectedDate = ((DateTime)dtPickTo.SelectedDate).AddDays(1 - ((DateTime)dtPickTo.SelectedDate).Day);
                    break;



                case "This Quarter":
                    // Months 1-3, 4-6, 7-9 and 10-12 start their quarters on the 1st of January,
                    // April, July and October.
                    switch(DateTime.Today.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 1, 1);
                            break;

                        case 4:
                        case 5:
                        case 6:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 4, 1);
                            break;

                        case 7:
                        case 8:
                        case 9:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 7, 1);
                            break;

                        case 10:
                        case 11:
                        case 12:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 10, 1);
                            break;
                    }

                    // Three months after the quarter start, minus one day, is the quarter's last
                    // day.
                    dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddMonths(3).AddDays(-1);
                    break;


                case "Last Quarter":
                    // In the first quarter the previous quarter is October to December of last
                    // year, hence Year - 1.
                    switch (DateTime.Today.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year - 1, 10, 1);
                            break;

                        case 4:
                        case 5:
                        case 6:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 1, 1);
                            break;

                        case 7:
                        case 8:
                        case 9:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 4, 1);
                            break;

                        case 10:
                        case 11:
                        case 12:
                            dtPickFrom.SelectedDate = new DateTime(DateTime.Today.Year, 7, 1);
                            break;
                    }

                    dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddMonths(3).AddDays(-1);
                    break;




                case "This Year":
                    dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year, 1, 1);

                    // DateTime.Now, unlike Today, carries the current time of day into the end
                    // value.
                    dtPickTo.SelectedDate = DateTime.Now;
                    break;

                case "Last Year":
                    dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year - 1, 1, 1);

                    dtPickTo.SelectedDate = new DateTime(DateTime.Now.Year, 1, 1).AddDays(-1);
                    break;




                case "This Fin. Year":

                    // The financial year here begins on the 1st of July, so before July it began
                    // in the previous calendar year.
                    if (DateTime.Today.Month >= 7)
                        dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year, 7, 1);
                    else
                        dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year - 1, 7, 1);

                    dtPickTo.SelectedDate = DateTime.Now;

                    break;
                case "Last Fin. Year":

                    if (DateTime.Today.Month >= 7)
                        dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year - 1, 7, 1);
                    else
                        dtPickFrom.SelectedDate = new DateTime(DateTime.Now.Year - 2, 7, 1);

                    // One year after the July start minus a day is the 30th of June that ends that
                    // financial year.
                    dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddYears(1).AddDays(-1);

                    break;

                // Keeps the chosen start and puts the end seven days after it.
                case "Week From":

                    if (dtPickFrom.SelectedDate != null)
                        dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddDays(7);

                    break;

                case "Month From":

                    // The day count comes from the current month, not from the start date's month,
                    // so a 30-day current month always adds 30.
                    if (dtPickFrom.SelectedDate != null)
                        dtPickTo.SelectedDate =  ((DateTime)dtPickFrom.SelectedDate).AddDays( DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

                    break;


            }

            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = UserControl1.DateRangeChangedEvent;
            RaiseEvent(newEventArgs);
            // Cleared only after the event is raised, so handlers reacting to the event that set a
            // picker are also ignored by the picker handlers.
            comboboxChange = false;
        }

        /// <summary>
        /// Without a selected preset this returns before raising any event, so hand edits made with
        /// no preset chosen are silent.
        /// </summary>
        private void dtPickFrom_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboboxChange)
                return;

            // comboBox1 can be null only before InitializeComponent has assigned the named fields,
            // which guards calls during XAML loading.
            if(comboBox1 == null || comboBox1.SelectedItem == null || dtPickFrom.SelectedDate == null)
                return;
            

            // Clamps a start later than the end down to the end; that assignment changes
            // SelectedDate again while this handler is still running.
            if (dtPickTo.SelectedDate != null && dtPickFrom.SelectedDate != null && dtPickTo.SelectedDate < dtPickFrom.SelectedDate)
                dtPickFrom.SelectedDate = dtPickTo.SelectedDate;    

            String s = (string)((ComboBoxItem)comboBox1.SelectedItem).Content;

            // For the relative presets the end is recomputed from the new start, matching the
            // offsets used in the preset handler.
            if (s == "Week From")
            {
                dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddDays(7);
            }
            else if(s == "Month From")
            {
                dtPickTo.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).AddDays(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            }

            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = UserControl1.DateRangeChangedEvent;
            RaiseEvent(newEventArgs);
        }

        private void dtPickTo_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboboxChange)
                return;

            // Clamps an end earlier than the start up to the start; unlike the start handler, this
            // raises the event even when no preset is selected.
            if (dtPickTo.SelectedDate != null && dtPickFrom.SelectedDate != null && dtPickTo.SelectedDate < dtPickFrom.SelectedDate)
                dtPickTo.SelectedDate = dtPickFrom.SelectedDate;    

            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = UserControl1.DateRangeChangedEvent;
            RaiseEvent(newEventArgs);
        }

        private void btnPre_Click(object sender, RoutedEventArgs e)
        {
            if (dtPickFrom.SelectedDate == null || dtPickTo.SelectedDate == null)
                return;

            comboboxChange = true;
            // The span is start minus end, so zero or negative. With start on day 10 and end on
            // day 16 it is -6 days, and both move back to days 4 and 10; a single-day range gives
            // a zero span and does not move.
            TimeSpan ts = ((DateTime)dtPickFrom.SelectedDate) - ((DateTime)dtPickTo.SelectedDate);
            dtPickFrom.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).Add(ts);
            dtPickTo.SelectedDate = ((DateTime)dtPickTo.SelectedDate).Add(ts);

            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = UserControl1.DateRangeChangedEvent;
            RaiseEvent(newEventArgs);
            comboboxChange = false;
        }

        private void btnPost_Click(object sender, RoutedEventArgs e)
        {
            if (dtPickFrom.SelectedDate == null || dtPickTo.SelectedDate == null)
                return;

            comboboxChange = true;
            // Negating the same span moves forward instead: days 10 and 16 become 16 and 22, so
            // the new range starts where the old one ended.
            TimeSpan ts = ((DateTime)dtPickFrom.SelectedDate) - ((DateTime)dtPickTo.SelectedDate);
            dtPickFrom.SelectedDate = ((DateTime)dtPickFrom.SelectedDate).Add(-ts);
            dtPickTo.SelectedDate = ((DateTime)dtPickTo.SelectedDate).Add(-ts);

            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = UserControl1.DateRangeChangedEvent;
            RaiseEvent(newEventArgs);
            comboboxChange = false;

        }

    }


}
