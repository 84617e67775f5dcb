/*
 * Stores the attribute values of a simple link. The language, arcrole and role setters pass values
 * through the validator only when one was supplied, and arcrole and role then also reject empty
 * strings. The actuate and show setters accept only null or values that XBRLStringManager
 * recognizes, and throw otherwise. Title and fragment identifier are stored as given, and
 * subclasses may override any of these virtual properties.
 */
using System;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl.Mes;
using Pelvitia.XML.XBRL.XWand.Helper;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the <code>SimpleLinkProps</code>
 * interface, which delivers the other methods that are not specified by the
 * interface.
 */
[Serializable]
public class SimpleLinkPropsImpl : SimpleLinkProps {
	string lang;
	string title;
	string m_role;
	string m_arcrole;
	string show;
	string actuate;
	string m_fid;

 /// <summary>
 /// Shared by all instances; it supplies the message argument for the empty-URI error.
 /// </summary>
 static readonly MessageResolver m_mesResolver = new CommonMessages();
	/// <summary>
	/// May be null; then the setters skip validation and the empty-string check entirely.
	/// </summary>
	protected internal XBRLValidator m_validator;
	protected internal XBRLDataProperties m_xdProps;

	public virtual string Language {
		set {
			if (m_validator != null) {
				string s = m_validator.validate(value,
											  XBRLValidator.XML_SCHEMA_NS_URI,
											  "language");
				// If the validator returns a string and normalization is enabled, the interned
				// result replaces the input; otherwise the input is stored unchanged. m_xdProps is
				// read here, so it must be non-null whenever a validator is set.
				if (s != null && m_xdProps.NormalizeValueEnabled) {
					value = String.Intern(s);
				}
			}
			lang = value;
		}

		get {
			return lang;
		}

	}

	public virtual string Title {
		set {
			title = value;
		}

		get {
			return title;
		}

	}

	public virtual string Arcrole {
		set {

			if (m_validator != null) {
				string s = m_validator.validate(value,
											  XBRLValidator.XML_SCHEMA_NS_URI,
											  "anyURI");
				if (s != null && m_xdProps.NormalizeValueEnabled) {
					value = String.Intern(s);
				}
				// The empty check runs after any normalization and only when a validator is
				// present, so without a validator "" is stored.
				if (value != null && value.Length == 0) {
					string[] msgArgs = new[]{ m_mesResolver.getMessage(
																		4097) };
					object[] sources = null;
					throw new XBRLDataException(
											4134,
											msgArgs, sources);
				}
			}

			m_arcrole = value;
		}

		get {
			return m_arcrole;
		}

	}

	public virtual string Actuate {
		set {

			// Null passes, so a caller can clear the attribute.
			if (value == null ||
				XBRLStringManager.isActuateAttr(value)) {
				actuate = value;
			} else {
				string[] replacements = new[]{ value };
				throw new XBRLIllegalArgumentException(
														4102,
														replacements);
			}
		}

		get {
			return actuate;
		}

	}

	public virtual string Show {
		set {

			if (value == null ||
				XBRLStringManager.isShowAttr(value)) {
				show = value;
			} else {
				string[] replacements = new[]{ value };
				throw new XBRLIllegalArgumentException(
														4103,
														replacements);
			}
		}

		get {
			return show;
		}

	}

	public virtual string FragmentIdentifier {
		set {
			m_fid = value;
		}

		get {
			return m_fid;
		}

	}


	// Constructor

	public SimpleLinkPropsImpl(XBRLValidator validator,
								XBRLDataProperties xdProps) {
		m_validator = validator;
		m_xdProps = xdProps;
	}

	public virtual string Role {
		set {

			// Works on a local copy, with the same checks as Arcrole.
			string val = value;
			if (m_validator != null) {
				string s = m_validator.validate(val,
											  XBRLValidator.XML_SCHEMA_NS_URI,
											  "anyURI");
				if (s != null && m_xdProps.NormalizeValueEnabled) {
					val = String.Intern(s);
				}
				if (val != null && val.Length == 0) {
					string[] msgArgs = new[]{ m_mesResolver.getMessage(
																		4097) };
					object[] sources = null;
					throw new XBRLDataException(
											4134,
											msgArgs, sources);
				}
			}

			m_role = val;
		}

		get {
			return m_role;
		}

	}
}
}
