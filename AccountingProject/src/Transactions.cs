/*
 * Defines two data objects for WPF binding. WeeklyTask is one timesheet row: customer, employee,
 * account, service item, task details, hours for each weekday, a stored total, a status and a
 * selection flag. It reports per-column errors through IDataErrorInfo. ReportSettings holds report
 * layout values such as title, header, footer, image sizes, font and theme. Both types route
 * change events through Dispatcher.CurrentDispatcher.BeginInvoke, so handlers run later, when the
 * setting thread's dispatcher processes its queue, not inside the setter. Most values use a
 * backing field, a "Val" property that compares, stores and notifies, and a plain-named wrapper
 * that delegates to it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Threading;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
namespace AccountingProject
{
    /// <summary>
    /// Row whose validation depends on globalvars.accounts and globalvars.cards being filled before
    /// a bound grid asks for errors.
    /// </summary>
    public class WeeklyTask: INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Raised only from LocalPropertyChanged, once per queued notification.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Typed one-argument delegate, so LocalPropertyChanged can be handed to BeginInvoke
        /// together with the property name it receives.
        /// </summary>
        public delegate void VFunc<T>(T item);
        /// <summary>
        /// Queues the notification at Send priority instead of raising it directly. Listeners
        /// therefore see the new value only after the current call returns to the dispatcher loop.
        /// </summary>
        void NotifyPropertyChanged(String property)
        {
            VFunc<String> doNotify = LocalPropertyChanged;
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Send, doNotify, property);
        }
        /// <summary>
        /// Checks for subscribers at delivery time, not at queue time, so a handler attached
        /// between the setter and delivery still receives the event.
        /// </summary>
        private void LocalPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Every new row starts with a StrTuple account object and the New status, instead of a
        /// null account.
        /// </summary>
        public WeeklyTask()
        {
            account = new StrTuple();
            status = TaskState.New;
        }

        private DateTime _dateStart;
        public DateTime dateStart{
            get { return _dateStart; }
            set {
                // DateTime.Equals compares ticks. A change to dateStart notifies only its own
                // name, not "Item".
                if (DateTime.Equals(_dateStart, value))
                    return;
                _dateStart = value;
                NotifyPropertyChanged("dateStart");
            }
        }
        private int _tsId;
        public int tsId
        {
            get { return _tsId; }
            set
            {
                if (_tsId == value)
                    return;
                _tsId = value;
                NotifyPropertyChanged("tsId");
            }
        }
        private string _customer;
        public string customer
        {
            get { return _customer; }
            set
            {
                // The static String.Equals treats two nulls as equal but null and "" as different,
                // so switching between them still notifies.
                if (String.Equals(_customer, value))
                    return;
                _customer = value;
                // "Item" is raised for every data field except dateStart and tsId, so a listener
                // on that single name hears about any content edit.
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("customer");
            }
        }
        private string _employee;
        public string employee
        {
            get { return _employee; }
            set
            {
                if (String.Equals(_employee, value))
                    return;
                _employee = value;
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("employee");
            }
        }
        private StrTuple _account;
        public StrTuple account
        {
            get { return _account; }
            set
            {
                // Uses StrTuple's == operator. Unless that type overloads it, this compares
                // references, and a new instance holding the same strings still counts as a
                // change.
                if (_account == value)
                    return;
                _account = value;
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("account");
            }
        }
        private string _tags;
        public string tags
        {
            get { return _tags; }
            set
            {
                if (String.Equals(_tags, value))
                    return;
                _tags = value;
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("tags");
            }
        }
        private string _item;
        public string item
        {
            get { return _item; }
            set
            {
                if (String.Equals(_item, value))
                    return;
                _item = value;
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("item");
            }
        }
        /// <summary>
        /// decimal.Equals compares numeric value, so 8.0 and 8.00 are equal and raise nothing. A
        /// change raises the plain name, "Item", and the Val name, so bindings to either property
        /// refresh.
        /// </summary>
        private decimal _hoursMon;
        public decimal hoursMonVal
        {
            get { return _hoursMon; }
            set
            {
                if (decimal.Equals(_hoursMon, value))
                    return;
                _hoursMon = value;
                NotifyPropertyChanged("hoursMon");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursMonVal");
            }
        }
        private decimal _hoursTue;
        public decimal hoursTueVal
        {
            get { return _hoursTue; }
            set
            {
                if (decimal.Equals(_hoursTue, value))
                    return;
                _hoursTue = value;
                NotifyPropertyChanged("hoursTue");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursTueVal");
            }
        }
        private decimal _hoursWed;
        public decimal hoursWedVal
        {
            get { return _hoursWed; }
            set
            {
                if (decimal.Equals(_hoursWed, value))
                    return;
                _hoursWed = value;
                NotifyPropertyChanged("hoursWed");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursWedVal");
            }
        }
        private decimal _hoursThu;
        public decimal hoursThuVal
        {
            get { return _hoursThu; }
            set
            {
                if (decimal.Equals(_hoursThu, value))
                    return;
                _hoursThu = value;
                NotifyPropertyChanged("hoursThu");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursThuVal");
            }
        }
        private decimal _hoursFri;
        public decimal hoursFriVal
        {
            get { return _hoursFri; }
            set
            {
                if (decimal.Equals(_hoursFri, value))
                    return;
                _hoursFri = value;
                NotifyPropertyChanged("hoursFri");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursFriVal");
            }
        }
        private decimal _hoursSat;
        public decimal hoursSatVal
        {
            get { return _hoursSat; }
            set
            {
                if (decimal.Equals(_hoursSat, value))
                    return;
                _hoursSat = value;
                NotifyPropertyChanged("hoursSat");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursSatVal");
            }
        }

        private decimal _hoursSun;
        public decimal hoursSunVal
        {
            get { return _hoursSun; }
            set
            {
                if (decimal.Equals(_hoursSun, value))
                    return;
                _hoursSun = value;
                NotifyPropertyChanged("hoursSun");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursSunVal");
            }
        }
        /// <summary>
        /// The total is stored, not computed from the seven days. Code that edits daily hours must
        /// also set it, or validation of hoursTotal reads a stale value.
        /// </summary>
        private decimal _hoursTotal;
        public decimal hoursTotalVal
        {
            get { return _hoursTotal; }
            set
            {
                if (decimal.Equals(_hoursTotal, value))
                    return;
                _hoursTotal = value;
                NotifyPropertyChanged("hoursTotal");
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("hoursTotalVal");
            }
        }
        /// <summary>
        /// Unlike the hour fields, status changes do not raise "Item".
        /// </summary>
        private TaskState _status;
        public TaskState statusVal
        {
            get { return _status; }
            set
            {
                if (_status == value)
                    return;
                _status = value;
                NotifyPropertyChanged("status");
                NotifyPropertyChanged("statusVal");
            }
        }
        /// <summary>
        /// The selection flag notifies only itself, so checking a row is not reported as a content
        /// edit.
        /// </summary>
        private bool _selected;
        public bool selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value)
                    return;
                _selected = value;
                NotifyPropertyChanged("selected");
            }
        }
        /// <summary>
        /// Wrapper over statusVal. A change queues "status" twice: once inside the statusVal setter
        /// and again here.
        /// </summary>
        public TaskState status
        {
            get { return statusVal; }
            set
            {
                if (value != statusVal)
                {
                    statusVal = value;
                    NotifyPropertyChanged("status");
                }
            }
        }
        /// <summary>
        /// Delegating wrapper for Monday hours. Example: setting it from 0 to 8 queues hoursMon,
        /// Item, hoursMonVal, then hoursMon again.
        /// </summary>
        public Decimal hoursMon
        {
            get { return hoursMonVal; }
            set
            {
                if (value != hoursMonVal)
                {
                    hoursMonVal = value;
                    NotifyPropertyChanged("hoursMon");
                }
            }
        }
        public Decimal hoursTue
        {
            get { return hoursTueVal; }
            set
            {
                if (value != hoursTueVal)
                {
                    hoursTueVal = value;
                    NotifyPropertyChanged("hoursTue");
                }
            }
        }
        public Decimal hoursWed
        {
            get { return hoursWedVal; }
            set
            {
                if (value != hoursWedVal)
                {
                    hoursWedVal = value;
                    NotifyPropertyChanged("hoursWed");
                }
            }
        }
        public Decimal hoursThu
        {
            get { return hoursThuVal; }
            set
            {
                if (value != hoursThuVal)
                {
                    hoursThuVal = value;
                    NotifyPropertyChanged("hoursThu");
                }
            }
        }
        public Decimal hoursFri
        {
            get { return hoursFriVal; }
            set
            {
                if (value != hoursFriVal)
                {
                    hoursFriVal = value;
                    NotifyPropertyChanged("hoursFri");
                }
            }
        }
        public Decimal hoursSat
        {
            get { return hoursSatVal; }
            set
            {
                if (value != hoursSatVal)
                {
                    hoursSatVal = value;
                    NotifyPropertyChanged("hoursSat");
                }
            }
        }
        public Decimal hoursSun
        {
            get { return hoursSunVal; }
            set
            {
                if (value != hoursSunVal)
                {
                    hoursSunVal = value;
                    NotifyPropertyChanged("hoursSun");
                }
            }
        }
        /// <summary>
        /// Delegating wrapper for the stored total. It does not check the total against the sum of
        /// the days.
        /// </summary>
        public Decimal hoursTotal
        {
            get { return hoursTotalVal; }
            set
            {
                if (value != hoursTotalVal)
                {
                    hoursTotalVal = value;
                    NotifyPropertyChanged("hoursTotal");
                }
            }
        }
        /// <summary>
        /// Always empty, so no row-level error is reported. Errors surface only per column through
        /// the indexer below.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns the error text for one column name, or an empty string when that column is valid
        /// or the name is not one checked here.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                // A row with no account text, customer, employee, item or tags, and zero in every
                // hour field including the total, is treated as blank and reports no errors, so an
                // untouched new row is not flagged. dateStart, tsId and status play no part in
                // this test.
                if ((account==null || account.str1==null || account.str1=="") 
                    && (customer==null || customer=="") 
                    && (employee==null || employee=="") 
                    && hoursFri == 0 && hoursMon == 0 && hoursSat == 0 && hoursSun == 0 && hoursThu == 0 && hoursTotal == 0 && hoursTue == 0 && hoursWed == 0 
                    && (item == null || item == "") && (tags==null || tags=="" ))
                {
                    return result;
                }
                // Task details must be non-empty and at most 500 characters. A 500-character value
                // passes; 501 fails.
                if (columnName == "tags")
                {
                    if (tags == null || tags.Length == 0)
                        result = "Must enter task details";
                    else if (tags != null && tags.Length > 500)
                        result = "task details is too long";
                }
                // Only checks that a service/rate was chosen. The value is not looked up anywhere.
                if (columnName == "item")
                {
                    if (item == null || item.Length == 0)
                        result = "Must select service/rate for each line";
                }
                // Account text must be present and must be a key of globalvars.accounts. The match
                // follows that collection's own key comparison.
                if (columnName == "account")
                {
                    if (account == null || account.str1 == null || account.str1.Length == 0)
                        result = "Account must be selected for all records, select account";
                    else if (!globalvars.accounts.ContainsKey(account.str1))
                        result = "Account could not be found in list of accounts: " + account.str1 + " make sure account exists";
                }
                // The daily range is inclusive: 0 and 24 pass, while -0.5 and 24.25 fail. The same
                // rule is repeated for each weekday below.
                if (columnName == "hoursFri")
                {
                    if (hoursFri < 0 || hoursFri > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursMon")
                {
                    if (hoursMon < 0 || hoursMon > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursSat")
                {
                    if (hoursSat < 0 || hoursSat > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursSun")
                {
                    if (hoursSun < 0 || hoursSun > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursThu")
                {
                    if (hoursThu < 0 || hoursThu > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursTue")
                {
                    if (hoursTue < 0 || hoursTue > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                if (columnName == "hoursWed")
                {
                    if (hoursWed < 0 || hoursWed > 24)
                        result = "Number of hours worked per day must be 0-24";
                }
                // Only a zero total is rejected. For example, Monday 8 with the total still 0
                // flags hoursTotal, while any non-zero total passes whatever the days hold.
                if (columnName == "hoursTotal")
                {
                    if (hoursTotal == 0)
                        result = "Must record hours for at least one day for each task";
                }
                // Customer must be non-empty and a key of globalvars.cards.
                if (columnName == "customer")
                {
                    if (customer == null || customer.Length == 0)
                        result = "Please select customer for each line";
                    else if(!globalvars.cards.ContainsKey(customer))
                        result = "Please select a valid customer for each line";
                }
                // Each column name matches at most one block, so at most one message is returned
                // per call.
                return result;
            }
        }
    }

    /// <summary>
    /// Report layout values with no validation and no constructor. Strings stay null and sizes stay
    /// 0 until set.
    /// </summary>
    public class ReportSettings: INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only from LocalPropertyChanged, after the dispatcher runs the queued call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate void VFunc<T>(T item);
        /// <summary>
        /// Same deferred, Send-priority notification as in WeeklyTask.
        /// </summary>
        void NotifyPropertyChanged(String property)
        {
            VFunc<String> doNotify = LocalPropertyChanged;
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Send, doNotify, property);
        }
        /// <summary>
        /// Subscribers are read when the queued call runs, not when the value changed.
        /// </summary>
        private void LocalPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Title text. The Val setter raises both "title" and "titleVal".
        /// </summary>
        private string _title;
        public string titleVal
        {
            get { return _title; }
            set
            {
                if (String.Equals(_title, value))
                    return;
                _title = value;
                NotifyPropertyChanged("title");
                NotifyPropertyChanged("titleVal");
            }
        }
        /// <summary>
        /// Int comparison, so setting the same size again raises nothing.
        /// </summary>
        private int _titleSize;
        public int titleSizeVal
        {
            get { return _titleSize; }
            set
            {
                if (_titleSize == value)
                    return;
                _titleSize = value;
                NotifyPropertyChanged("titleSize");
                NotifyPropertyChanged("titleSizeVal");
            }
        }
        /// <summary>
        /// Kept apart from dateRange below. The two are stored and notified independently.
        /// </summary>
        private string _dates;
        public string datesVal
        {
            get { return _dates; }
            set
            {
                if (String.Equals(_dates, value))
                    return;
                _dates = value;
                NotifyPropertyChanged("dates");
                NotifyPropertyChanged("datesVal");
            }
        }
        private string _header;
        public string headerVal
        {
            get { return _header; }
            set
            {
                if (String.Equals(_header, value))
                    return;
                _header = value;
                NotifyPropertyChanged("header");
                NotifyPropertyChanged("headerVal");
            }
        }
        private int _headerSize;
        public int headerSizeVal
        {
            get { return _headerSize; }
            set
            {
                if (_headerSize == value)
                    return;
                _headerSize = value;
                NotifyPropertyChanged("headerSize");
                NotifyPropertyChanged("headerSizeVal");
            }
        }
        /// <summary>
        /// Header image as a string. Nothing here checks or loads it.
        /// </summary>
        private string _headerImage;
        public string headerImageVal
        {
            get { return _headerImage; }
            set
            {
                if (String.Equals(_headerImage, value))
                    return;
                _headerImage = value;
                NotifyPropertyChanged("headerImage");
                NotifyPropertyChanged("headerImageVal");
            }
        }
        /// <summary>
        /// Header image height and width are separate ints, each notified under its own pair of
        /// names.
        /// </summary>
        private int _headerImageH;
        public int headerImageHVal
        {
            get { return _headerImageH; }
            set
            {
                if (_headerImageH == value)
                    return;
                _headerImageH = value;
                NotifyPropertyChanged("headerImageH");
                NotifyPropertyChanged("headerImageHVal");
            }
        }
        private int _headerImageW;
        public int headerImageWVal
        {
            get { return _headerImageW; }
            set
            {
                if (_headerImageW == value)
                    return;
                _headerImageW = value;
                NotifyPropertyChanged("headerImageW");
                NotifyPropertyChanged("headerImageWVal");
            }
        }
        /// <summary>
        /// Footer image dimensions follow the same pattern as the header image.
        /// </summary>
        private int _footerImageH;
        public int footerImageHVal
        {
            get { return _footerImageH; }
            set
            {
                if (_footerImageH == value)
                    return;
                _footerImageH = value;
                NotifyPropertyChanged("footerImageH");
                NotifyPropertyChanged("footerImageHVal");
            }
        }
        private int _footerImageW;
        public int footerImageWVal
        {
            get { return _footerImageW; }
            set
            {
                if (_footerImageW == value)
                    return;
                _footerImageW = value;
                NotifyPropertyChanged("footerImageW");
                NotifyPropertyChanged("footerImageWVal");
            }
        }
        /// <summary>
        /// footer, footerSize, theme and dateRange have no Val counterpart and notify only their
        /// own names.
        /// </summary>
        private string _footer;
        public string footer
        {
            get { return _footer; }
            set
            {
                if (String.Equals(_footer, value))
                    return;
                _footer = value;
                NotifyPropertyChanged("footer");
            }
        }
        private int _footerSize;
        public int footerSize
        {
            get { return _footerSize; }
            set
            {
                if (_footerSize == value)
                    return;
                _footerSize = value;
                NotifyPropertyChanged("footerSize");
            }
        }
        private string _footerImage;
        public string footerImageVal
        {
            get { return _footerImage; }
            set
            {
                if (String.Equals(_footerImage, value))
                    return;
                _footerImage = value;
                NotifyPropertyChanged("footerImage");
                NotifyPropertyChanged("footerImageVal");
            }
        }
        private string _theme;
        public string theme
        {
            get { return _theme; }
            set
            {
                if (String.Equals(_theme, value))
                    return;
                _theme = value;
                NotifyPropertyChanged("theme");
            }
        }
        /// <summary>
        /// Font as a plain string, raised as both "font" and "fontVal".
        /// </summary>
        private string _font;
        public string fontVal
        {
            get { return _font; }
            set
            {
                if (String.Equals(_font, value))
                    return;
                _font = value;
                NotifyPropertyChanged("font");
                NotifyPropertyChanged("fontVal");
            }
        }
        /// <summary>
        /// Independent of dates. Setting one does not update or notify the other.
        /// </summary>
        private string _dateRange;
        public string dateRange
        {
            get { return _dateRange; }
            set
            {
                if (String.Equals(_dateRange, value))
                    return;
                _dateRange = value;
                NotifyPropertyChanged("dateRange");
            }
        }
        /// <summary>
        /// String != compares contents ordinally. A real change queues "title" twice, once from
        /// titleVal and once here.
        /// </summary>
        public string title
        {
            get { return titleVal; }
            set
            {
                if (value != titleVal)
                {
                    titleVal = value;
                    NotifyPropertyChanged("title");
                }
            }
        }
        /// <summary>
        /// Delegating wrapper. An equal int value passes through without any notification.
        /// </summary>
        public int titleSize
        {
            get { return titleSizeVal; }
            set
            {
                if (value != titleSizeVal)
                {
                    titleSizeVal = value;
                    NotifyPropertyChanged("titleSize");
                }
            }
        }
        /// <summary>
        /// Wrapper over datesVal with the same double notification of its plain name.
        /// </summary>
        public string dates
        {
            get { return datesVal; }
            set
            {
                if (value != datesVal)
                {
                    datesVal = value;
                    NotifyPropertyChanged("dates");
                }
            }
        }
        /// <summary>
        /// Wrapper over headerVal. Null and "" count as different values.
        /// </summary>
        public string header
        {
            get { return headerVal; }
            set
            {
                if (value != headerVal)
                {
                    headerVal = value;
                    NotifyPropertyChanged("header");
                }
            }
        }
        /// <summary>
        /// Wrapper over headerSizeVal. A repeat of the current size is ignored.
        /// </summary>
        public int headerSize
        {
            get { return headerSizeVal; }
            set
            {
                if (value != headerSizeVal)
                {
                    headerSizeVal = value;
                    NotifyPropertyChanged("headerSize");
                }
            }
        }
        /// <summary>
        /// Wrapper over headerImageVal, comparing string contents.
        /// </summary>
        public string headerImage
        {
            get { return headerImageVal; }
            set
            {
                if (value != headerImageVal)
                {
                    headerImageVal = value;
                    NotifyPropertyChanged("headerImage");
                }
            }
        }
        /// <summary>
        /// Height wrapper. Pair changes with headerImageW when resizing, as each notifies
        /// separately.
        /// </summary>
        public int headerImageH
        {
            get { return headerImageHVal; }
            set
            {
                if (value != headerImageHVal)
                {
                    headerImageHVal = value;
                    NotifyPropertyChanged("headerImageH");
                }
            }
        }
        /// <summary>
        /// Width wrapper over headerImageWVal.
        /// </summary>
        public int headerImageW
        {
            get { return headerImageWVal; }
            set
            {
                if (value != headerImageWVal)
                {
                    headerImageWVal = value;
                    NotifyPropertyChanged("headerImageW");
                }
            }
        }
        /// <summary>
        /// Footer image height wrapper.
        /// </summary>
        public int footerImageH
        {
            get { return footerImageHVal; }
            set
            {
                if (value != footerImageHVal)
                {
                    footerImageHVal = value;
                    NotifyPropertyChanged("footerImageH");
                }
            }
        }
        /// <summary>
        /// Footer image width wrapper.
        /// </summary>
        public int footerImageW
        {
            get { return footerImageWVal; }
            set
            {
                if (value != footerImageWVal)
                {
                    footerImageWVal = value;
                    NotifyPropertyChanged("footerImageW");
                }
            }
        }
        /// <summary>
        /// Wrapper over footerImageVal, comparing string contents.
        /// </summary>
        public string footerImage
        {
            get { return footerImageVal; }
            set
            {
                if (value != footerImageVal)
                {
                    footerImageVal = value;
                    NotifyPropertyChanged("footerImage");
                }
            }
        }
        /// <summary>
        /// Wrapper over fontVal. Binding to either font or fontVal sees the same stored value.
        /// </summary>
        public string font
        {
            get { return fontVal; }
            set
            {
                if (value != fontVal)
                {
                    fontVal = value;
                    NotifyPropertyChanged("font");
                }
            }
        }
    }
}
