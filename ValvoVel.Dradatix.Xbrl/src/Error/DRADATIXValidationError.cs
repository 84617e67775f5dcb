/*
 * Stores a finding's code, description, parameter list, severity and location paths; it derives
 * only from object, so it carries no inner exception, and ToString yields just the description.
 */
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Error {
	/// <summary>
	/// Plain result object with the same fields as DRADATIXException. It is used for validation findings
	/// that are reported rather than thrown.
	/// </summary>
	public class DRADATIXValidationError { 
		public const string SEVERITY_CODE_ERROR = "Error";

		private string errorCode;
		
		private string detailedDescription;

		private IList<string> parameters;

		private string severityCode;

		/// <summary>
		/// Owned list created with the object and never null; location paths passed in are copied
		/// into it, while parameters are kept by reference.
		/// </summary>
		private IList<string> locationPaths = new List<string>();

		public DRADATIXValidationError(string errorCode, string detailedDescription, IList<string> parameters) {
			this.errorCode = errorCode;
			this.detailedDescription = detailedDescription;
			this.parameters = parameters;

			severityCode = SEVERITY_CODE_ERROR;
		}

		public DRADATIXValidationError(string errorCode, string detailedDescription, IList<string> parameters, string severityCode, IList<string> locationPaths) {
			this.errorCode = errorCode;
			this.detailedDescription = detailedDescription;
			this.parameters = parameters;
			this.severityCode = severityCode;
			
			if (locationPaths != null) {
				foreach (string locationPath in locationPaths) {
					this.locationPaths.Add(locationPath);
				}
			}
		}

		public string ErrorCode {
			get { return errorCode; }
		}

		public string ShortDescription {
			get { return errorCode; }
		}

		public string DetailedDescription {
			get { return detailedDescription; }
		}

		public IList<string> Parameters {
			get { return parameters; }
		}

		public string SeverityCode {
			get { return severityCode; }
			set { severityCode = value; }
		}

		public IList<string> LocationPaths {
			get { return locationPaths; }
			// Clears before copying, so null empties the list, and assigning back the list from
			// the getter also leaves it empty.
			set {
				locationPaths.Clear();

				if (value != null) {
					foreach (string locationPath in value) {
						locationPaths.Add(locationPath);
					}
				}
			}
		}

		/// <summary>
		/// Returns only the detailed description, without the code or severity, e.g. when the
		/// finding is printed or concatenated.
		/// </summary>
		public override string ToString() {
			return detailedDescription;
		}
	}
}
