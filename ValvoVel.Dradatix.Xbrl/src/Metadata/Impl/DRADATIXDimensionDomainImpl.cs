/*
 * Holds a dimension and domain string pair that is set once at construction and read through
 * get-only properties and ToString. Each member writes entering and exiting trace entries through
 * ResourceHandler, but only when debug logging is on.
 */
using System;
using log4net;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl {
	/// <summary>
	/// DTO object to provide access to the values of a DRADATIXDimensionDomain combination.
	/// </summary>
	internal class DRADATIXDimensionDomainImpl : DRADATIXDimensionDomain {
		/// <summary>
		/// Passed with each method name so trace entries identify this class.
		/// </summary>
		private static readonly string					CLASS_NAME			= typeof(DRADATIXDimensionDomainImpl).ToString();
		/// <summary>
		/// Shared by all instances; checking IsDebugEnabled first skips building trace arguments
		/// when debug is off.
		/// </summary>
		private static readonly ILog					logger				= LogManager.GetLogger(typeof(DRADATIXDimensionDomainImpl));
		
		private String dimension;
		private String domain;

		/// <summary>
		/// Arguments are stored without any null or empty checks.
		/// </summary>
		internal DRADATIXDimensionDomainImpl(String dimension, String domain) {
			const String METHOD_NAME	= "DRADATIXDimensionDomainImpl";
			if(logger.IsDebugEnabled)	{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "dimension = " + dimension, "domain = " + domain);
			}

			this.dimension = dimension;
			this.domain = domain;

			if(logger.IsDebugEnabled)	{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}

		public String Dimension {
			get {
				const String METHOD_NAME	= "Dimension(get)";
				if(logger.IsDebugEnabled)	{
					ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				}

				if(logger.IsDebugEnabled)	{
					ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, dimension);
				}
				return dimension;
			}
		}

		public String Domain {
			get {
				const String METHOD_NAME	= "Domain(get)";
				if(logger.IsDebugEnabled)	{
					ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				}

				if(logger.IsDebugEnabled)	{
					ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, domain);
				}
				return domain;
			}
		}

		public override string ToString() {
			const String METHOD_NAME	= "ToString";
			if(logger.IsDebugEnabled)	{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
			}
			
			// String.Format writes null as empty text, so dimension "A" with a null domain gives
			// "[Dimension=A, Domain=]".
			String temp = String.Format("[Dimension={0}, Domain={1}]", dimension, domain);
			if(logger.IsDebugEnabled)	{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, temp);
			}
			return temp;
		}
	}
}
