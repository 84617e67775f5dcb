/*
 * Holds the part of the document implementation that deals with units and periods, plus a small
 * helper that splits unique-ID strings. The document keeps three defaults: a monetary unit, a
 * numeric decimals value and a numeric precision value. Each setter checks its value before
 * storing it, and setting decimals or precision to a non-null value clears the other one. The unit
 * factories build simple, multiply and divide units against the shared XWand `instance` and record
 * each one through `addUnitToUnitsMap` under its id. The period factories build instant, duration
 * and forever periods against the same instance but do not record them anywhere. Most public
 * factories check that the document has not been freed and then call a private `*Impl` twin that
 * creates the object without that check.
 */
namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
    using System;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
	using System.Xml.Schema;
    
    using log4net;

    using Pelvitia.XML.XBRL.XWand;
    using Pelvitia.XML.XBRL.XWand.Instance;
    using Pelvitia.XML.XBRL.XWand.Util;

	using ValvoVel.Dradatix.Xbrl.Metadata;
	using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
	using ValvoVel.Dradatix.Xbrl.Logging.Impl;

    /// <summary>
    /// Implementation of DRADATIX document.
    /// </summary>
    internal partial class DRADATIXDocumentImpl : DRADATIXDocument
    {

		/// <inheritdoc/>
		public DRADATIXSimpleUnit DefaultMonetaryUnit {
			// Returns the field as the setter below stored it; the getter itself does no checking.
			get {
                String METHOD_NAME = "DefaultMonetaryUnit(get)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                        METHOD_NAME);

                // Every public member in this part calls this check before touching document
                // state, with the one exception of `GetInstance`.
                throwIllegalStateIfFreed(METHOD_NAME);
                
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                        defaultMonetaryUnit);
                return defaultMonetaryUnit;
			}
			// A null value is stored without checks and clears the default. A non-null value is
			// assigned only after both checks below, so when `ThrowError` raises, the previous
			// default stays in place.
			set {
                String METHOD_NAME = "DefaultMonetaryUnit(set)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                        METHOD_NAME, "defaultMonetaryUnit = " + value);
                throwIllegalStateIfFreed(METHOD_NAME);
                
                if (value != null) {
                   // The unit must belong to this document's XWand instance. A unit created by
                   // another document is rejected by reference identity, not by id. The cast
                   // assumes every DRADATIXSimpleUnit passed in is an DRADATIXUnitImpl, and any other
                   // implementation throws InvalidCastException.
                   if (!object.ReferenceEquals(instance, ((DRADATIXUnitImpl)value).GetUnit().OwnerInstance)) {
                       ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_ILLEGAL_DEFAULT_MONETARY_UNIT",
                            value.Id);
                    }
                   // Receives the enum value matched by `GetStandardMeasure`; only the true or
                   // false result of that call decides the check.
                   DRADATIXUnit_StandardMeasure standardMeasure;
                   // The three tests short-circuit in order: a non-null namespace, then the exact
                   // ISO 4217 namespace string, then a lookup the helper recognises. The null test
                   // keeps `Equals` from being called on null. A measure in any other namespace,
                   // such as the XBRL instance namespace used for pure or shares, fails the second
                   // test before the lookup runs.
                   if (value.Measure.NamespaceURI == null ||
                        !value.Measure.NamespaceURI.Equals("http://www.xbrl.org/2003/iso4217") ||
                        !DRADATIXUnit_StandardMeasure_Util.GetStandardMeasure(
                                    value.Measure.NamespaceURI, value.Measure.LocalName,
                                    out standardMeasure)) {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_INVALID_DEFAULT_MONETARY_UNIT_TYPE",
                            value.Id, value.Measure.NamespaceURI,
                            value.Measure.LocalName);
                        }
                }
                // Reached with null or with a unit that passed both checks; null clears the
                // default monetary unit.
                defaultMonetaryUnit = value;
                if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}

		}

		/// <inheritdoc/>
		public string DefaultNumericDecimals {
			get {
                String METHOD_NAME = "DefaultNumericDecimals(get)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                        METHOD_NAME);

                throwIllegalStateIfFreed(METHOD_NAME);

                if (logger.IsDebugEnabled)
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                        defaultNumericDecimals);
                return defaultNumericDecimals;
			}
			// "INF" is matched exactly and is case-sensitive, so "inf" goes on to the integer
			// parse and fails. Any other value must parse as an `Int32`, and negatives are allowed
			// here. For example, "-3" and "0" are accepted, while "2.5" and "3000000000" are
			// rejected.
			set {
                String METHOD_NAME = "DefaultNumericDecimals(set)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "defaultNumericDecimals = " + value);
                throwIllegalStateIfFreed(METHOD_NAME);

                if (value != null) {
                    if (!value.Equals("INF")) {
                        // Make sure the string is an integer
                        int tmp;
                        // `TryParse` without a style argument uses `NumberStyles.Integer`. That
                        // style allows leading and trailing white space and a leading sign, so " 2
                        // " passes and is stored with its spaces.
                        if (!Int32.TryParse(value, out tmp)) {
                            ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                "ERROR_INVALID_DEFAULT_NUMERIC_DECIMALS_VALUE",
                                value);
                        }
                    }
                    // Decimals and precision are kept mutually exclusive. For example, with
                    // precision "4" set, assigning decimals "2" leaves precision null and decimals
                    // "2". Assigning null to decimals leaves precision as it was.
                    defaultNumericPrecision = null;
                }
                defaultNumericDecimals = value;
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}

		/// <inheritdoc/>
		public string DefaultNumericPrecision { 
			get {
                String METHOD_NAME = "DefaultNumericPrecision(get)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                        METHOD_NAME);

                throwIllegalStateIfFreed(METHOD_NAME);

                if (logger.IsDebugEnabled)
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                        defaultNumericPrecision);
                return defaultNumericPrecision;
			}
			// Mirrors the decimals setter, except that an integer value must also be non-negative.
			set {
                String METHOD_NAME = "DefaultNumericPrecision(set)";
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "defaultNumericPrecision = " + value);
                throwIllegalStateIfFreed(METHOD_NAME);

                if (value != null) {
                    if (!value.Equals("INF")) {
                        // Make sure the string is an integer
                        int tmp;
                        // "0" is accepted, while "-1" fails the `tmp < 0` test even though it
                        // parses.
                        if (!Int32.TryParse(value, out tmp)
                                || tmp < 0) {
                            ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                "ERROR_INVALID_DEFAULT_NUMERIC_PRECISION_VALUE",
                                value);
                        }
                    }
                    // The same exclusion as in the decimals setter, seen from the other side.
                    // Setting precision to "6" clears any stored decimals.
                    defaultNumericDecimals = null;
                }
                defaultNumericPrecision = value;
                if (logger.IsDebugEnabled)
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}
        
		/// <inheritdoc/>
        public DRADATIXSimpleUnit CreateSimpleUnit(string id,
                DRADATIXUnit_StandardMeasure measure)
        {
            String METHOD_NAME = "CreateSimpleUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id, "measure = " + measure);
            throwIllegalStateIfFreed(METHOD_NAME);
            
            // Builds the unit from a standard-measure enum value against this document's instance
            // and records it under `id` before returning it.
            DRADATIXSimpleUnit simpleUnit = new DRADATIXSimpleUnitImpl(instance, id,
                measure);
            addUnitToUnitsMap(id, simpleUnit);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    simpleUnit);
            return simpleUnit;
        }

		/// <summary>
		/// Creates a simple unit without checking whether the document
		/// has been freed.
		/// </summary>
		private DRADATIXSimpleUnit CreateSimpleUnitImpl(string id,
				DRADATIXMeasure measure)
		{
            String METHOD_NAME = "CreateSimpleUnitImpl";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id, "measure = " + measure);
            
            // The measure object is passed through as given; this method does not check whether it
            // was made for the same instance.
            DRADATIXSimpleUnit simpleUnit = new DRADATIXSimpleUnitImpl(instance, id,
                measure);
            addUnitToUnitsMap(id, simpleUnit);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    simpleUnit);
            return simpleUnit;
		}

		/// <inheritdoc/>
		public DRADATIXSimpleUnit CreateSimpleUnit(string id,
				DRADATIXMeasure measure)
		{
            String METHOD_NAME = "CreateSimpleUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id, "measure = " + measure);
            throwIllegalStateIfFreed(METHOD_NAME);

            // Creation and recording of the id both happen inside `CreateSimpleUnitImpl`.
            DRADATIXSimpleUnit simpleUnit = CreateSimpleUnitImpl(id, measure);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    simpleUnit);
            return simpleUnit;
		}
		
		/// <inheritdoc/>
		public DRADATIXSimpleUnit CreateSimpleUnit(string id,
				string namespaceURI, string localName)
		{
            // Turns a namespace and local name into a `DRADATIXMeasureImpl` bound to this
            // document's instance, so the caller never builds the measure object.
            String METHOD_NAME = "CreateSimpleUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id,
                    "namespaceURI = " + namespaceURI,
                    "localName = " + localName);
            // The public overload called below repeats this freed check before it delegates.
            throwIllegalStateIfFreed(METHOD_NAME);

            // The DRADATIXMeasure overload called here already registers the unit under id, so this
            // second call registers the same id again. What that does depends on
            // addUnitToUnitsMap.
            DRADATIXSimpleUnit simpleUnit = CreateSimpleUnit(id,
                new DRADATIXMeasureImpl(instance, namespaceURI, localName));
            addUnitToUnitsMap(id, simpleUnit);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    simpleUnit);
            return simpleUnit;
		}

		/// <summary>
		/// Creates a multiply unit without checking whether the document
		/// has been freed.
		/// </summary>
		private DRADATIXMultiplyUnit CreateMultiplyUnitImpl(string id,
			IList<DRADATIXMeasure> measures)
		{
            // Builds a multiply unit from a list of measure objects and records it under `id`. It
            // is reached through the public overload that takes the id first.
            String METHOD_NAME = "CreateMultiplyUnitImpl";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id,
                    "measures = " + measures);
            
            // The measure list is handed to the unit's constructor as given; this method does not
            // inspect the list for null or empty input.
            DRADATIXMultiplyUnit multiplyUnit = new DRADATIXMultiplyUnitImpl(instance,
                id, measures);
            addUnitToUnitsMap(id, multiplyUnit);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    multiplyUnit);
            return multiplyUnit;
		}

		/// <inheritdoc/>
		public DRADATIXMultiplyUnit CreateMultiplyUnit(string id,
			IList<DRADATIXMeasure> measures)
		{
            String METHOD_NAME = "CreateMultiplyUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id,
                    "measures = " + measures);
            throwIllegalStateIfFreed(METHOD_NAME);

            // Only the freed check separates this public method from its private twin.
            DRADATIXMultiplyUnit multiplyUnit = CreateMultiplyUnitImpl(id,
                measures);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    multiplyUnit);
            return multiplyUnit;
		}

		/// <inheritdoc/>
		public DRADATIXMultiplyUnit CreateMultiplyUnit(
            IList<DRADATIXUnit_StandardMeasure> measures,
			string id)
		{
            String METHOD_NAME = "CreateMultiplyUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "measures = " + measures,
                    "id = " + id);
            throwIllegalStateIfFreed(METHOD_NAME);

			// This overload takes the measures before the id, unlike the DRADATIXMeasure overload, and
			// the parameter order is what tells the two list types apart for callers.
			DRADATIXMultiplyUnit multiplyUnit = new
                DRADATIXMultiplyUnitImpl(instance, measures, id);
            // This overload builds the unit directly rather than through a private helper, but it
            // records the unit under `id` in the same way.
            addUnitToUnitsMap(id, multiplyUnit);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    multiplyUnit);
            return multiplyUnit;
		}

		/// <summary>
		/// Creates a divide unit without checking whether the document
		/// has been freed.
		/// </summary>
		private DRADATIXDivideUnit CreateDivideUnitImpl(string id,
				IList<DRADATIXMeasure> numeratorMeasures,
				IList<DRADATIXMeasure> denominatorMeasures)
		{
            // Builds a divide unit from numerator and denominator lists and records it under `id`.
            // It is reached through the public overload that takes the id first.
            String METHOD_NAME = "CreateDivideUnitImpl";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id,
                    "numeratorMeasures = " + numeratorMeasures,
                    "denominatorMeasures = " + denominatorMeasures);

            // Both lists go to the constructor unchanged, so any rule about empty or overlapping
            // measure lists is enforced there, if anywhere.
            DRADATIXDivideUnit divideUnit = new DRADATIXDivideUnitImpl(instance, id,
                numeratorMeasures, denominatorMeasures);
            addUnitToUnitsMap(id, divideUnit);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    divideUnit);
            return divideUnit;
		}

		/// <inheritdoc/>
		public DRADATIXDivideUnit CreateDivideUnit(string id,
				IList<DRADATIXMeasure> numeratorMeasures,
				IList<DRADATIXMeasure> denominatorMeasures)
		{
            String METHOD_NAME = "CreateDivideUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "id = " + id,
                    "numeratorMeasures = " + numeratorMeasures,
                    "denominatorMeasures = " + denominatorMeasures);
            throwIllegalStateIfFreed(METHOD_NAME);

            // Only the freed check separates this public method from its private twin.
            DRADATIXDivideUnit divideUnit = CreateDivideUnitImpl(id,
                numeratorMeasures, denominatorMeasures);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    divideUnit);
            return divideUnit;
		}

		/// <summary>
		/// Creates a DRADATIXDivideUnit.
		/// </summary>
		/// <param name="numeratorMeasures">The standard measures of the numerator.</param>
		/// <param name="denominatorMeasures">The standard measures of the denominator.</param>
		/// <param name="id">The unit id.</param>
		public DRADATIXDivideUnit CreateDivideUnit(
            IList<DRADATIXUnit_StandardMeasure> numeratorMeasures,
			IList<DRADATIXUnit_StandardMeasure> denominatorMeasures,
			string id)
		{
            String METHOD_NAME = "CreateDivideUnit";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "numeratorMeasures = " + numeratorMeasures,
                    "denominatorMeasures = " + denominatorMeasures,
                    "id = " + id);
            throwIllegalStateIfFreed(METHOD_NAME);

			// As with the standard-measure multiply overload, the id comes last and the unit is
			// built and recorded directly.
			DRADATIXDivideUnit divideUnit = new DRADATIXDivideUnitImpl(instance,
                numeratorMeasures, denominatorMeasures, id);
            addUnitToUnitsMap(id, divideUnit);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    divideUnit);
            return divideUnit;
		}

		/// <inheritdoc/>
		public DRADATIXInstantPeriod CreateInstantPeriod(string datetime)
		{
            // Unlike units, periods have no id and are not recorded by the document. Each call
            // constructs a new period object.
            String METHOD_NAME = "CreateInstantPeriod";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "datetime = " + datetime);
            throwIllegalStateIfFreed(METHOD_NAME);

            // The string is passed to the constructor unparsed, so any check of its format happens
            // inside `DRADATIXInstantPeriodImpl`.
            DRADATIXInstantPeriod instantPeriod = new
                DRADATIXInstantPeriodImpl(instance, datetime);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    instantPeriod);
            return instantPeriod;
		}

		/// <summary>
		/// Create the instant period implementation
		/// </summary>
		private DRADATIXInstantPeriod CreateInstantPeriodImpl(DateTime date)
		{
            // Takes a `DateTime` and skips the freed check; the public `DateTime` overload
            // delegates here after making that check.
            String METHOD_NAME = "CreateInstantPeriodImpl";
            if (logger.IsDebugEnabled) {
                // The date is turned into text only inside the debug guard, so the formatting cost
                // is paid only when debug logging is on.
                String datetime =
                    Pelvitia.XML.XBRL.XWand.Util.Utils.formatToDateTime(date, true);
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                    "date = " + datetime);
            }
            DRADATIXInstantPeriod instantPeriod = new
                DRADATIXInstantPeriodImpl(instance, date);

            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    instantPeriod);
            return instantPeriod;
        }
		/// <inheritdoc/>
		public DRADATIXInstantPeriod CreateInstantPeriod(DateTime date)
		{
            String METHOD_NAME = "CreateInstantPeriod";
            if (logger.IsDebugEnabled) {
                String datetime = Pelvitia.XML.XBRL.XWand.Util.Utils.
                    formatToDateTime(date, true);
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                    "date = " + datetime);
            }
            throwIllegalStateIfFreed(METHOD_NAME);

            // Only the freed check separates this public method from its private twin.
            DRADATIXInstantPeriod instantPeriod = CreateInstantPeriodImpl(date);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    instantPeriod);
            return instantPeriod;
        }

		/// <inheritdoc/>
		public DRADATIXDurationPeriod CreateDurationPeriod(string startDatetime,
			string endDatetime)
		{
            // Both strings go to the constructor unparsed. This method does not compare or
            // validate them.
            String METHOD_NAME = "CreateDurationPeriod";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "startDatetime = " + startDatetime,
                    "endDatetime = " + endDatetime);
            throwIllegalStateIfFreed(METHOD_NAME);

            DRADATIXDurationPeriod durationPeriod = new
                DRADATIXDurationPeriodImpl(instance, startDatetime, endDatetime);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    durationPeriod);
            return durationPeriod;
		}

		/// <summary>
		/// Create the DRADATIXDurationPeriod implementation.
		/// </summary>
		private DRADATIXDurationPeriod CreateDurationPeriodImpl(DateTime startDate,
			DateTime endDate)
		{
            // The private `DateTime` twin of the duration factory; it formats both dates for the
            // log only when debug logging is on.
            String METHOD_NAME = "CreateDurationPeriodImpl";
            if (logger.IsDebugEnabled) {
                String startDateTime =
                    Pelvitia.XML.XBRL.XWand.Util.Utils.formatToDateTime(startDate, true);
                String endDateTime =
                    Pelvitia.XML.XBRL.XWand.Util.Utils.formatToDateTime(endDate, true);
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                    "startDate = " + startDateTime,
                    "endDate = " + endDateTime);
            }
            // Wraps the two dates in a new duration period bound to this document's instance.
            DRADATIXDurationPeriod durationPeriod = new
                DRADATIXDurationPeriodImpl(instance, startDate, endDate);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    durationPeriod);
            return durationPeriod;
		}

		/// <inheritdoc/>
		public DRADATIXDurationPeriod CreateDurationPeriod(DateTime startDate,
			DateTime endDate)
		{
            String METHOD_NAME = "CreateDurationPeriod";
            if (logger.IsDebugEnabled) {
                String startDateTime =
                    Pelvitia.XML.XBRL.XWand.Util.Utils.formatToDateTime(startDate, true);
                String endDateTime =
                    Pelvitia.XML.XBRL.XWand.Util.Utils.formatToDateTime(endDate, true);
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME, "startDate = " + startDateTime,
                    "endDate = " + endDateTime);
            }
            // Start and end are passed through unchecked here. Any ordering rule between them is
            // left to DRADATIXDurationPeriodImpl.
            throwIllegalStateIfFreed(METHOD_NAME);

            // Only the freed check separates this public method from its private twin.
            DRADATIXDurationPeriod durationPeriod =
                CreateDurationPeriodImpl(startDate, endDate);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    durationPeriod);
            return durationPeriod;
		}
		
		/// <summary>
		/// Creates a DRADATIXForeverPeriod.
		/// </summary>
		private DRADATIXForeverPeriod CreateForeverPeriodImpl()
		{
            // A forever period needs only the owning instance, so this method takes no arguments.
            String METHOD_NAME = "CreateForeverPeriodImpl";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME);
            
            DRADATIXForeverPeriod foreverPeriod = new
                DRADATIXForeverPeriodImpl(instance);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    foreverPeriod);
            return foreverPeriod;
		}
		
		/// <inheritdoc/>
		public DRADATIXForeverPeriod CreateForeverPeriod()
		{
            String METHOD_NAME = "CreateForeverPeriod";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME,
                    METHOD_NAME);
            throwIllegalStateIfFreed(METHOD_NAME);
            
            // Only the freed check separates this public method from its private twin.
            DRADATIXForeverPeriod foreverPeriod = CreateForeverPeriodImpl();
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    foreverPeriod);
            return foreverPeriod;
		}


		// For local calls that require the XWand Instance object
		public Pelvitia.XML.XBRL.XWand.Instance.Instance GetInstance()
		{
            // Unlike the other public members in this part, this method skips the freed check and
            // returns the `instance` field as it is.
            String METHOD_NAME = "GetInstance";
            if (logger.IsDebugEnabled)
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            
            if (logger.IsDebugEnabled)
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                    instance);
            return instance;
		}

        /// <summary>
        /// Parse uniqueID string separated by
        /// UNIQUEID_SEPARATOR_CHAR.
        /// </summary>
        /// <param name="str">uniqueID string</param>
        /// <returns>parsing result string array</returns>
        private static string[] getUniqueIDElements(string str)
        {
            // The string "/" on its own yields an empty array. Any other string yields at least
            // one element, because the final segment is always added. A null `str` throws
            // `NullReferenceException` at the `Equals` call.
            string[] elements;
            IList<string> list = new List<string>();
            if (str.Equals("/")) {
                elements = new string[0];
            } else {
                // The builder collects the current element. `outside` is false between '{' and
                // '}', and a separator inside braces is kept as text rather than used as a split
                // point. Writing S for the separator, "aS{bSc}Sd" gives "a", "{bSc}" and "d".
                StringBuilder sb = new StringBuilder(str.Length);
                bool outside = true;
                int i = 0;
                // `i` advances inside the loop body, one character per pass.
                for (; i < str.Length; ) {
                    char c = str.ToCharArray()[i++];
                    // Brace state does not count nesting, because the first '}' sets `outside`
                    // back to true. "{x{y}Sz}" therefore splits after "{x{y}" into "{x{y}" and
                    // "z}".
                    if (outside
                        && c == UNIQUEID_SEPARATOR_CHAR) {
                        // A leading, trailing or doubled separator produces empty elements. For
                        // example, "SaS" gives "", "a" and "".
                        list.Add(sb.ToString());
                        // Clearing the length reuses the same builder for the next element instead
                        // of allocating a new one.
                        sb.Length = 0;
                    } else {
                        sb.Append(c);
                        // The braces themselves are appended before the state changes, so they
                        // stay part of the element text.
                        if (c == '{')
                            outside = false;
                        else if (c == '}')
                            outside = true;
                    }
                }
                // Adds the last segment even when it is empty. An empty input string skips the
                // loop and so yields an array holding one empty string.
                list.Add(sb.ToString());
                // Copies the list into an array sized exactly to the element count.
                elements = new string[list.Count];
                list.CopyTo(elements, 0);
            }
            return elements;
        }
	}
}
