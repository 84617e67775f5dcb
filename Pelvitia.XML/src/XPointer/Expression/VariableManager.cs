using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Variable manager class.
    /// </summary>
    public class VariableManager
    {

        /// <summary>
        /// names and values are parallel lists: the value bound to names[i] is values[i], so every
        /// add must append to both and clear must empty both.
        /// </summary>
        private ArrayList              names;
        private ArrayList              values;
        /// <summary>
        /// A namespace node set of context node of variable expression.
        /// </summary>
        private NamespaceBindingMap namespaceBindingMap;
        /// <summary>
        /// Namespace binding set is setter and getter.
        /// </summary>
        public virtual NamespaceBindingMap NamespaceBindingMap
        {
            get { return namespaceBindingMap; }

            set { this.namespaceBindingMap = value; }

        }

        /// <summary>
        /// The constructor of the VariableManager.
        /// </summary>

        public VariableManager()
        {
            // With this constructor, the map must be assigned through NamespaceBindingMap before
            // any addVariable overload that takes only a name is called.
            namespaceBindingMap = null;
            names = new ArrayList();
            values = new ArrayList();
        }

        /// <summary>
        /// The constructor of the VariableManager.
        /// </summary>
        /// <param name="namespaceBindingMap">
        /// A namespace node set of context node of variable expression.
        /// </param>
        public VariableManager(NamespaceBindingMap namespaceBindingMap)
        {
            this.namespaceBindingMap = namespaceBindingMap;
            names = new ArrayList();
            values = new ArrayList();
        }

        /// <summary>
        /// Double values are bound by variable name.
        /// </summary>
        /// <param name="name">
        /// name of variable
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string name, double value_Renamed)
        {
            // The prefixed-name overloads resolve the name through the namespace binding map, so
            // one must be set first; the parameterless constructor leaves it null.
            ExpandedName expandedNameBuf = namespaceBindingMap.parseExpandedName(name);
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// Boolean values are bound by variable name.
        /// </summary>
        /// <param name="name">
        /// name of variable
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string name, bool value_Renamed)
        {
            // The name is resolved the same way as in the double overload, and the map must not be
            // null.
            ExpandedName expandedNameBuf = namespaceBindingMap.parseExpandedName(name);
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// String values are bound by variable name.
        /// </summary>
        /// <param name="name">
        /// name of variable
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string name, string value_Renamed)
        {
            // The name is resolved the same way as in the double overload, and the map must not be
            // null.
            ExpandedName expandedNameBuf = namespaceBindingMap.parseExpandedName(name);
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// A node value is bound by variable name.
        /// </summary>
        /// <param name="name">
        /// name of variable
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string name, XmlNode value_Renamed)
        {
            // The name is resolved the same way as in the double overload, and the map must not be
            // null.
            ExpandedName expandedNameBuf = namespaceBindingMap.parseExpandedName(name);
            names.Add(expandedNameBuf);

            // A single node is wrapped in a location set of one, so it is handed back as a node
            // set, just like a bound array.
            Location.Location location = new XPNodeImpl(value_Renamed);
            LocationSet locationSet = new LocationSetImpl();
            locationSet.addLocation(location);
            ExpressionResult argValue = new ExpressionResult(locationSet);
            values.Add(argValue);
        }

        /// <summary>
        /// Bound node set is bound by variable name.
        /// </summary>
        /// <param name="name">
        /// name of variable
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string name, XmlNode[] value_Renamed)
        {
            // The name is resolved the same way as in the double overload, and the map must not be
            // null.
            ExpandedName expandedNameBuf = namespaceBindingMap.parseExpandedName(name);
            names.Add(expandedNameBuf);

            Location.Location location;
            LocationSet locationSet = new LocationSetImpl();
            // Each array element becomes one location, in array order. An empty array binds an
            // empty node set.
            for (int i = 0; i < value_Renamed.Length; i++)
            {
                location = new XPNodeImpl(value_Renamed[i]);
                locationSet.addLocation(location);
            }

            ExpressionResult argValue = new ExpressionResult(locationSet);
            values.Add(argValue);
        }

        /// <summary>
        /// Double values with namespaces, are bound by variable name.
        /// </summary>
        /// <param name="localName">
        /// local name of expanded name
        /// </param>
        /// <param name="namespaceURI">
        /// Namespace URI of expanded name
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string localName, string namespaceURI, double value_Renamed)
        {
            // An empty namespace URI is stored as null, so "" and null give the same expanded name
            // and match the same variable.
            if (null == namespaceURI || (0 == namespaceURI.Length))
            {
                namespaceURI = null;
            }
            // The prefix is left empty because the namespace URI is given directly and no prefix
            // has to be resolved.
            ExpandedName expandedNameBuf = new ExpandedName(localName, namespaceURI, "");
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// Boolean values with namespaces, are bound by variable name.
        /// </summary>
        /// <param name="localName">
        /// local name of expanded name
        /// </param>
        /// <param name="namespaceURI">
        /// Namespace URI of expanded name
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string localName, string namespaceURI, bool value_Renamed)
        {
            // Empty and null namespace URIs are treated the same here as in the double overload.
            if (null == namespaceURI || (0 == namespaceURI.Length))
            {
                namespaceURI = null;
            }
            ExpandedName expandedNameBuf = new ExpandedName(localName, namespaceURI, "");
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// String values with namespaces, are bound by variable name.
        /// </summary>
        /// <param name="localName">
        /// local name of expanded name
        /// </param>
        /// <param name="namespaceURI">
        /// Namespace URI of expanded name
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string localName, string namespaceURI, string value_Renamed)
        {
            // Empty and null namespace URIs are treated the same here as in the double overload.
            if (null == namespaceURI || (0 == namespaceURI.Length))
            {
                namespaceURI = null;
            }
            ExpandedName expandedNameBuf = new ExpandedName(localName, namespaceURI, "");
            names.Add(expandedNameBuf);

            ExpressionResult argValue = new ExpressionResult(value_Renamed);
            values.Add(argValue);
        }

        /// <summary>
        /// A node value with namespaces, is bound by variable name.
        /// </summary>
        /// <param name="localName">
        /// local name of expanded name
        /// </param>
        /// <param name="namespaceURI">
        /// namespace URI of expanded name
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string localName, string namespaceURI, XmlNode value_Renamed)
        {
            // Empty and null namespace URIs are treated the same here as in the double overload.
            if (null == namespaceURI || (0 == namespaceURI.Length))
            {
                namespaceURI = null;
            }
            // The namespace-aware overloads never consult the binding map, so they also work when
            // no map was set.
            ExpandedName expandedNameBuf = new ExpandedName(localName, namespaceURI, "");
            names.Add(expandedNameBuf);

            // Like the prefixed-name overload, this stores the single node as a location set of
            // one.
            LocationSet locationSet = new LocationSetImpl();
            Location.Location location = new XPNodeImpl(value_Renamed);
            locationSet.addLocation(location);
            ExpressionResult argValue = new ExpressionResult(locationSet);
            values.Add(argValue);
        }

        /// <summary>
        /// Bound node set with namespaces, is bound by variable name.
        /// </summary>
        /// <param name="localName">
        /// local name of expanded name
        /// </param>
        /// <param name="namespaceURI">
        /// namespace URI of expanded name
        /// </param>
        /// <param name="value">
        /// variable value
        /// </param>
        public virtual void addVariable(string localName, string namespaceURI, XmlNode[] value_Renamed)
        {
            // Empty and null namespace URIs are treated the same here as in the double overload.
            if (null == namespaceURI || (0 == namespaceURI.Length))
            {
                namespaceURI = null;
            }
            ExpandedName expandedNameBuf = new ExpandedName(localName, namespaceURI, "");
            names.Add(expandedNameBuf);

            Location.Location location;
            LocationSet locationSet = new LocationSetImpl();
            // The nodes are kept in array order. An empty array binds an empty set.
            for (int i = 0; i < value_Renamed.Length; i++)
            {
                location = new XPNodeImpl(value_Renamed[i]);
                locationSet.addLocation(location);
            }

            ExpressionResult argValue = new ExpressionResult(locationSet);
            values.Add(argValue);
        }

        /// <summary>
        /// All variable of the registration has been taken out.
        /// </summary>
        public virtual void clear()
        {
            // Each RemoveRange covers the whole list, so both lists end up empty together and stay
            // aligned.
            names.RemoveRange(0, (names.Count - 0));
            values.RemoveRange(0, (values.Count - 0));
        }

        /// <summary>
        /// Value of variable is taken out from variable manager.
        /// The parameter is matched with the registered variable names, and the value of the
        /// matching variable is returned.
        /// </summary>
        /// <param name="expandedName">
        /// variable expanded name
        /// </param>
        /// <returns>
        /// variable value
        /// </returns>
        public virtual ExpressionResult getValue(ExpandedName expandedName)
        {
            // IndexOf compares with Equals, so a lookup matches whatever ExpandedName treats as
            // equal. When a name is bound more than once, the first binding wins and later ones
            // are never returned.
            int index = names.IndexOf(expandedName);
            if (index < 0)
            {
                // An unbound name yields null rather than an error, so callers must check for
                // null.
                return null;
            }
            // The index comes from names and is used for values, which relies on the two lists
            // being kept in step.
            ExpressionResult result = (ExpressionResult)values[index];

            return result;
        }
    }
}
