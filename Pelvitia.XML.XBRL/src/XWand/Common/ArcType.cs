using Pelvitia.XML.XBRL.XWand.Helper;
using System;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.XWand.Common
{
    /// <summary>
    /// The fixed GUID keeps the COM identity stable across builds; changing it breaks existing COM
    /// clients.
    /// </summary>
    [Guid("74EC42F1-C6A9-4a43-B001-9E77F33D261F")]
	public struct Arc_Fields
	{
		/// <summary>
		/// Constant attribute value: actuate onLoad
		/// </summary>
		public static readonly System.String ACTUATE_ON_LOAD = "onLoad";
		/// <summary>
		/// Constant attribute value: actuate onRequest
		/// </summary>
		public static readonly System.String ACTUATE_ON_REQUEST = "onRequest";
		/// <summary>
		/// Constant attribute value: actuate other
		/// </summary>
		public static readonly System.String ACTUATE_OTHER = "other";
		/// <summary>
		/// Constant attribute value: actuate none
		/// </summary>
		public static readonly System.String ACTUATE_NONE = "none";
		/// <summary>
		/// Constant attribute value: show new
		/// </summary>
		public static readonly System.String SHOW_NEW = "new";
		/// <summary>
		/// Constant attribute value: show replace
		/// </summary>
		public static readonly System.String SHOW_REPLACE = "replace";
		/// <summary>
		/// Constant attribute value: show embed
		/// </summary>
		public static readonly System.String SHOW_EMBED = "embed";
		/// <summary>
		/// Constant attribute value: show other
		/// </summary>
		public static readonly System.String SHOW_OTHER = "other";
		/// <summary>
		/// Constant attribute value: show none
		/// </summary>
		public static readonly System.String SHOW_NONE = "none";
		/// <summary>
		/// Constant attribute value: use optional
		/// </summary>
		public static readonly System.String USE_OPTIONAL = "optional";
		/// <summary>
		/// Constant attribute value: use prohibited
		/// </summary>
		public static readonly System.String USE_PROHIBITED = "prohibited";
	}

    /// <summary>
    /// Gives COM clients instance properties over the static fields in Arc_Fields, since static
    /// members are not reachable through COM. Each property returns the same shared string.
    /// </summary>
    [GuidAttribute("E7FC8D51-C312-4008-8F90-D90F959AC3C3")]
    public sealed class ArcType
    {
        /// <summary>
        /// Values match the xlink:actuate and xlink:show attribute spellings exactly, so they can
        /// be compared directly against attribute text.
        /// </summary>
        public string ACTUATE_ON_LOAD
        {
            get { return Arc_Fields.ACTUATE_ON_LOAD; }
        }
        public string ACTUATE_ON_REQUEST
        {
            get { return Arc_Fields.ACTUATE_ON_REQUEST; }
        }
        public string ACTUATE_OTHER
        {
            get { return Arc_Fields.ACTUATE_OTHER; }
        }
        public string ACTUATE_NONE
        {
            get { return Arc_Fields.ACTUATE_NONE; }
        }
        public string SHOW_NEW
        {
            get { return Arc_Fields.SHOW_NEW; }
        }
        public string SHOW_REPLACE
        {
            get { return Arc_Fields.SHOW_REPLACE; }
        }
        public string SHOW_EMBED
        {
            get { return Arc_Fields.SHOW_EMBED; }
        }
        public string SHOW_OTHER
        {
            get { return Arc_Fields.SHOW_OTHER; }
        }
        public string SHOW_NONE
        {
            get { return Arc_Fields.SHOW_NONE; }
        }
        public string USE_OPTIONAL
        {
            get { return Arc_Fields.USE_OPTIONAL; }
        }
        public string USE_PROHIBITED
        {
            get { return Arc_Fields.USE_PROHIBITED; }
        }
    }
}
