/*
 * Describes a kind of leave, with an hour entitlement and paid and payslip flags, for WPF binding.
 * Setters queue PropertyChanged on the current thread's dispatcher at Send priority only when a
 * value actually changes. The indexer validates the name and the entitled hours.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace AccountingProject
{
    public class LeaveType:INotifyPropertyChanged,IDataErrorInfo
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
            // The event is raised by the dispatcher after this method returns, not inside the
            // setter, so handlers run after the set call has finished.
            VFunc<String> vCallback = new VFunc<String>(LocalPropertyChanged);
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, vCallback, property);
        }
        public delegate void VFunc<T>(T item);

        //performed on UI thread to update the UI
        private void LocalPropertyChanged(String info)
        {
            // With no handler attached the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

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

        private string NameVal;
        public string Name
        {
            get { return NameVal; }
            set
            {
                if (value != NameVal)
                {
                    NameVal = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        private decimal HoursEntitledVal;
        public decimal HoursEntitled
        {
            get { return HoursEntitledVal; }
            set
            {
                if (value != HoursEntitledVal)
                {
                    HoursEntitledVal = value;
                    NotifyPropertyChanged("HoursEntitled");
                }
            }
        }
        /// <summary>
        /// PaidLeave and ShowPaySlip are plain flags with no validation in the indexer.
        /// </summary>
        private bool PaidLeaveVal;
        public bool PaidLeave
        {
            get { return PaidLeaveVal; }
            set
            {
                if (value != PaidLeaveVal)
                {
                    PaidLeaveVal = value;
                    NotifyPropertyChanged("PaidLeave");
                }
            }
        }
        private bool ShowPaySlipVal;
        public bool ShowPaySlip
        {
            get { return ShowPaySlipVal; }
            set
            {
                if (value != ShowPaySlipVal)
                {
                    ShowPaySlipVal = value;
                    NotifyPropertyChanged("ShowPaySlip");
                }
            }
        }
        public string Error{ get {return string.Empty;}}

        /// <summary>
        /// Only Name and HoursEntitled are checked; Id and both flags always report no error. Each
        /// check uses else-if, so a field produces at most one message.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (columnName == "Name")
                {
                    // Null, empty, or more than 500 characters fails; a name of exactly 500
                    // characters passes.
                    if (string.IsNullOrEmpty(NameVal))
                        result = "Leave type name cannot be empty";
                    else if (NameVal.Length > 500)
                        result = "Name is too long";
                }
                if (columnName == "HoursEntitled")
                {
                    // Zero is allowed. -1 gives the negative message, and 3,000,000,000 exceeds
                    // int's 2,147,483,647 and gives the too-large message.
                    if (HoursEntitledVal > Int32.MaxValue)
                        result = "Number of hours too large";
                    else if (HoursEntitledVal < 0)
                        result = "Number of hours cannot be negative";
                }
                return result;
            }
        }
    }
}
