/*
 * Represents one employee leave entry, with start and end dates, hours and a leave type, for
 * binding and validation in WPF. Setters store changed values and queue PropertyChanged through
 * the current thread's dispatcher at ApplicationIdle priority, so notifications arrive once that
 * dispatcher has no more urgent work. The indexer validates hours, date order and required text.
 * For the type, both dates and the employee it also calls isLeaveOverlapping, which compares this
 * record against the application's LeaveRecordList.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace AccountingProject
{
    public class LeaveRecord:INotifyPropertyChanged,IDataErrorInfo
    {
       /// <summary>
        /// Event implementation
        /// </summary>
        /// 
        public event PropertyChangedEventHandler PropertyChanged;
        //call on UI thread, and use dispatcher to ensure
        //that updating UI happens on the correct thread

        private void NotifyPropertyChanged(string property)
        {
            VFunc<String> vCallback = new VFunc<String>(LocalPropertyChanged);
            // ApplicationIdle is lower than the Send priority the other bindable types use, so
            // this record's change events wait behind other queued dispatcher work instead of
            // running ahead of it.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, vCallback, property);
        }
        public delegate void VFunc<T>(T item);

        //performed on UI thread to update the UI
        private void LocalPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private String LeaveTypeVal;
        public String Leave_Type
        {
            get { return LeaveTypeVal; }
            set
            {
                if (value != LeaveTypeVal)
                {
                    LeaveTypeVal = value;
                    NotifyPropertyChanged("Leave_Type");
                }
            }
        }

        private String EmployeeVal;
        public String Employee
        {
            get { return EmployeeVal; }
            set
            {
                if (value != EmployeeVal)
                {
                    EmployeeVal = value;
                    NotifyPropertyChanged("Employee");
                }
            }
        }

        private DateTime StartDateVal;
        public DateTime StartDate
        {
            get { return StartDateVal; }
            set
            {
                if (value != StartDateVal)
                {
                    StartDateVal = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        private DateTime EndDateVal;
        public DateTime EndDate
        {
            get { return EndDateVal; }
            set
            {
                if (value != EndDateVal)
                {
                    EndDateVal = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }
        private decimal HoursVal;
        public decimal Hours
        {
            get { return HoursVal; }
            set
            {
                if (value != HoursVal)
                {
                    HoursVal = value;
                    NotifyPropertyChanged("Hours");
                }
            }
        }
        public string Error{ get {return string.Empty;}}
        private int IdVal;
        public int Id
        {
            get { return IdVal; }
            set
            {
                if (value != IdVal)
                {
                    IdVal = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Changing the employee, the type or either date reruns the overlap check, so any of them
        /// can flag a clash. The overlap message replaces any earlier message in the same branch.
        /// Names with no branch, such as Id, are always valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (columnName == "Hours")
                {
                    // Zero counts as invalid: 0 hours gives the positive-number message, while 0.5
                    // passes.
                    if (HoursVal <= 0)
                        result = "Leave hours must be a positive number";
                    if (HoursVal > Int32.MaxValue)
                        result = "Leave hours value is too large";
                }
                else if (columnName == "Leave_Type")
                {
                    if (Leave_Type == null || Leave_Type.Length == 0)
                        result = "Leave type must not be empty";
                    if (isLeaveOverlapping(this))
                        result = "Please make sure leave does not overlap with existing leave record for the same employee and same leave type";
                }
                else if (columnName == "StartDate")
                {
                    // A one-day leave with equal start and end dates passes, since only a strictly
                    // earlier end fails.
                    if (EndDateVal < StartDateVal)
                        result = "Start date cannot be after end date";
                    if (isLeaveOverlapping(this))
                        result = "Please make sure leave does not overlap with existing leave record for the same employee and same leave type";
                }
                else if (columnName == "EndDate")
                {
                    if (EndDateVal < StartDateVal)
                        result = "End date cannot be before start date";
                    if (isLeaveOverlapping(this))
                        result = "Please make sure leave does not overlap with existing leave record for the same employee and same leave type";
                }
                else if (columnName == "Employee")
                {
                    if (String.IsNullOrEmpty(this.Employee))
                        result = "Employee name must not be empty";
                    if (isLeaveOverlapping(this))
                        result = "Please make sure leave does not overlap with existing leave record for the same employee and same leave type";
                }
                return result;
            }
        }
        /// <summary>
        /// Returns true when rec shares employee and leave type with a record of a different Id and
        /// their date ranges meet. Records with an equal Id are treated as the same record, so rec
        /// is never compared with itself when it is already in the list.
        /// </summary>
        public bool isLeaveOverlapping(LeaveRecord rec)
        {
            // Each matching record l is tested three ways: rec starts inside l, rec ends inside l,
            // or rec encloses l. Bounds are inclusive, so ranges that only touch clash. With l
            // from 1 to 5 March, a rec starting on 5 March is caught by the first test, and a rec
            // from 28 February to 10 March misses the first two and is caught by the third.
            foreach (LeaveRecord l in ((App)Application.Current).LeaveRecordList)
                if (l.Id != rec.Id && l.Employee == rec.Employee && l.Leave_Type == rec.Leave_Type)
                {
                    // perform before and after checks
                    if (rec.StartDate >= l.StartDate && rec.StartDate <= l.EndDate)
                        return true;
                    if (rec.EndDate >= l.StartDate && rec.EndDate <= l.EndDate)
                        return true;
                    if (rec.StartDate < l.StartDate && rec.EndDate > l.EndDate)
                        return true;
                }
            // Also reached for an empty list, or when no other record shares both employee and
            // type.
            return false;
        }
    }
}
