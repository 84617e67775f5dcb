using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.impl;
using com.pelvitia.xml.xbrl.util;
using ArrayList = System.Collections.ArrayList;
using StringBuilder = System.Text.StringBuilder;

namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>
    /// The object to relate DOM and ResourceSet
    /// </summary>
	[Guid("2A482F6D-1E09-3F5D-8E18-81FD4CF9DAC0")]	// .NET only (GUID for .NET)
	public class DOMResource
	{
        /// <summary>
        /// The set of document
        /// </summary>
        private System.Xml.XmlDocument document;

        /// <summary>
        /// The set of public id
        /// </summary>
        private System.String pubId;

        /// <summary>
        /// The set of system id
        /// </summary>
        private System.String sysId;


        /// <summary>
        /// Gets or sets the document property.
        /// </summary>
        public virtual System.Xml.XmlDocument Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        /// <summary>
        /// Gets or sets the public id property.
        /// </summary>
        public virtual System.String PublicId
        {
            set
            {
                this.pubId = value;
            }
            get
            {
                return pubId;
            }
        }

        /// <summary>
        /// Gets or sets the system id property.
        /// </summary>
        public virtual System.String SystemId
        {
            set
            {
                this.sysId = value;
            }
            get
            {
                return sysId;
            }
        }
        

        /// <summary>
        /// Creates a new DOMResource object.
        /// </summary>
        public DOMResource()
        {
            // Every field starts null until set through the properties or the other constructor.
            document = null;
            pubId = null;
            sysId = null;
        }
		
        /// <summary>
        /// Creates a new DOMResource object with specified values.
        /// </summary>
        /// <param name="document">document object.</param>
        /// <param name="pubId">public id.</param>
        /// <param name="sysId">system id.</param>
        public DOMResource(XmlDocument document, System.String pubId, System.String sysId)
        {
            // Stores the references as given, with no null checks.
            this.document = document;
            this.pubId = pubId;
            this.sysId = sysId;
        }
	}

    /// <summary>
	/// C# fields for CLinkbaseProcessor
	/// </summary>
	[Guid("DB3A3492-2EE6-33D7-9894-FE7473947CDD")]				// NET only (GUID for .NET)
	public sealed class CLinkbaseProcessor_Fields
	{
		/// <summary>
		/// The linkbase kind names are exposed as instance properties, so the class must be
		/// instantiated to read them.
		/// </summary>
		public string NAME_PRESENTATION
		{
			get
			{
				return "presentation";
			}
		}

		public string NAME_CALCULATION
		{
			get
			{
				return "calculation";
			}
		}

		public string NAME_DEFINITION
		{
			get
			{
				return "definition";
			}
		}

        public string NAME_LABEL
        {
            get
            {
                return "label";
            }
        }

        public string NAME_REFERENCE
        {
            get
            {
                return "reference";
            }
        }
	}
}
