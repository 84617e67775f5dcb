/*
 * Two switches that default to false and are copied by the copy constructor.
 */
using System;



namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class XBRLDataProperties
	{
		public bool AutoNSCorrectionEnabled
		{
			get
			{
				return m_autoNSCorrection;
			}

			set
			{
				m_autoNSCorrection = value;
			}
		}

		/// <summary>
		/// When set, TitleImpl stores interned validated forms of names and languages instead of
		/// the raw values.
		/// </summary>
		public bool NormalizeValueEnabled
		{
			get
			{
				return m_normalizing;
			}

			set
			{
				m_normalizing = value;
			}
		}

		private bool m_autoNSCorrection = false;
		private bool m_normalizing = false;

		public XBRLDataProperties()
		{
		}

		/// <summary>
		/// Copies both flags, so later changes to either object do not affect the other.
		/// </summary>
		public XBRLDataProperties(XBRLDataProperties props)
		{
			m_autoNSCorrection = props.AutoNSCorrectionEnabled;
			m_normalizing = props.NormalizeValueEnabled;
		}
	}
}
