/*
 * Holds a company's details as settable properties and raises PropertyChanged from every setter,
 * so bindings to an instance refresh when a property is assigned. Each setter stores the value in
 * its backing field before raising the event, so a handler that reads the property sees the new
 * value. Assigning the same value again still raises the event.
 */
using System;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// The company a file belongs to. It is stored as key/value rows in as_general and bound by the
    /// start-up wizard and the company details page through the companyInfoKey resource.
    /// </summary>
    public class CompanyInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            // Nothing is raised when no handler has subscribed, since invoking a null delegate
            // would throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// All string fields stay null until a setter assigns them; nothing here gives them
        /// defaults.
        /// </summary>
        private string _companyName, _companyABN, _companyAddress1, _companyAddress2, _companyCity, _companyState,
            _companyCountry, _phoneNumber, _faxNumber, _emailAddress, _webSite, _FileName, _FileVersion;
        /// <summary>
        /// As an int, the post code starts at 0 and holds digits only.
        /// </summary>
        private int _companyPostCode;

        /// <summary>
        /// The name passed to NotifyPropertyChanged has to match the property name exactly, or
        /// bound controls will not pick up the change; each setter below follows that pattern.
        /// </summary>
        public string companyName { get { return _companyName; } set { _companyName = value; NotifyPropertyChanged("companyName"); } }
        public string companyABN { get { return _companyABN; } set { _companyABN = value; NotifyPropertyChanged("companyABN"); } }
        public string companyAddress1 { get { return _companyAddress1; } set { _companyAddress1 = value; NotifyPropertyChanged("companyAddress1"); } }
        public string companyAddress2 { get { return _companyAddress2; } set { _companyAddress2 = value; NotifyPropertyChanged("companyAddress2"); } }
        public string companyCity { get { return _companyCity; } set { _companyCity = value; NotifyPropertyChanged("companyCity"); } }
        public string companyState { get { return _companyState; } set { _companyState = value; NotifyPropertyChanged("companyState"); } }
        public int companyPostCode { get { return _companyPostCode; } set { _companyPostCode = value; NotifyPropertyChanged("companyPostCode"); } }
        public string companyCountry { get { return _companyCountry; } set { _companyCountry = value; NotifyPropertyChanged("companyCountry"); } }
        public string phoneNumber { get { return _phoneNumber; } set { _phoneNumber = value; NotifyPropertyChanged("phoneNumber"); } }
        public string faxNumber { get { return _faxNumber; } set { _faxNumber = value; NotifyPropertyChanged("faxNumber"); } }
        public string emailAddress { get { return _emailAddress; } set { _emailAddress = value; NotifyPropertyChanged("emailAddress"); } }
        public string webSite { get { return _webSite; } set { _webSite = value; NotifyPropertyChanged("webSite"); } }
        public string FileName { get { return _FileName; } set { _FileName = value; NotifyPropertyChanged("FileName"); } }
        public string FileVersion { get { return _FileVersion; } set { _FileVersion = value; NotifyPropertyChanged("FileVersion"); } }
    }
}
