/*
 * Holds one account's id, parent id, name, type, group and balance as a serializable value type,
 * plus a BASfield string. The six core fields are plain get/set properties. BASfield is the one
 * property that raises PropertyChanged, and it queues that notice on the current thread's
 * dispatcher. String() renders the six core fields as text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

using Newtonsoft.Json.Linq;

using QifApi.Transactions;

namespace AccountingProject
{
    [Serializable]
    public struct Account : INotifyPropertyChanged
    {
        /// <summary>
        /// The attribute targets the compiler-generated backing field, so subscribers are not
        /// carried along when the struct is binary-serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Excluded from serialization, so a deserialized Account has a null BASfield.
        /// </summary>
        [NonSerialized]
        public string _BASfield;

        public delegate void VFunc<T>(T item);
        /// <summary>
        /// Defers the event by queueing LocalPropertyChanged at Send priority on the calling
        /// thread's dispatcher, so handlers run when that dispatcher processes its queue, not
        /// inside the setter.
        /// </summary>
        private void NotifyPropertyChanged(String property)
        {
            VFunc<string> del = new VFunc<string>(this.LocalPropertyChanged);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Send, del, property);
        }
        private void LocalPropertyChanged(String info)
        {
            // If something has registered for notifications, notify it
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        int _id;
        int _parent;
        String _name;
        String _type;
        String _group;
        decimal _balance;
        /// <summary>
        /// Only BASfield raises a change notice.
        /// </summary>
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        public String type
        {
            get { return _type; }
            set { _type = value; }
        }
        public String group
        {
            get { return _group; }
            set { _group = value; }
        }
        public decimal balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        public String BASfield
        {
            get
            {
                return _BASfield;
            }
            set
            {
                if (value != _BASfield)
                {
                    _BASfield = value;
                    this.NotifyPropertyChanged("BASfield");
                }
            }
        }

        /// <summary>
        /// Builds one key:value line per core field, each ending in a newline, and leaves BASfield
        /// out. For id 3, parent 1 and name Cash, the text starts with id:3, parent:1 and name:Cash
        /// on separate lines. A null string field adds just its key.
        /// </summary>
        public string String()
        {
            string outStr = "";

            outStr += "id:" + id.ToString() + "\n";
            outStr += "parent:" + parent.ToString() + "\n";
            outStr += "name:" + name + "\n";
            outStr += "type:" + type + "\n";
            outStr += "group:" + group + "\n";
            outStr += "balance:" + balance.ToString() + "\n";

            return outStr;
        }
    }
}
