/*
 * Represents a unit with a single measure, backed by a Multiply unit object from the XBRL instance
 * library. One constructor wraps an existing Multiply that must hold exactly one measure. The
 * other two create a new Multiply with the given id in an instance, add the measure, register the
 * unit with the instance and then have the base class set the measure's namespace prefix. Failures
 * are reported through ResourceHandler.ThrowError with DRADATIXException codes, and the getters
 * only log and return stored fields.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using log4net;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl {
	class DRADATIXSimpleUnitImpl : DRADATIXUnitImpl, DRADATIXSimpleUnit {
		private static readonly string CLASS_NAME = typeof(DRADATIXSimpleUnitImpl).ToString();
		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXSimpleUnitImpl));

		private DRADATIXMeasureImpl measure;

		private Multiply unit;

		internal DRADATIXSimpleUnitImpl(Multiply unit)
			: base(unit == null ? "" : unit.Id) {
			string METHOD_NAME = "DRADATIXSimpleUnitImpl";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, new object[]{"unit = " + unit});

			if (unit == null) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_ILLEGAL_ARGUMENT, new object[]{METHOD_NAME, "unit", null});
			}

			// Exactly one measure is accepted: a Multiply with zero or two measures is rejected
			// with ERROR_ILLEGAL_ARGUMENT, since this type keeps a single DRADATIXMeasureImpl.
			if (unit.Measures.size() != 1) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_ILLEGAL_ARGUMENT, new object[]{METHOD_NAME, "unit", unit});
			}

			this.unit = unit;

			Measure measure = this.unit.Measures.get(0);
			this.measure = new DRADATIXMeasureImpl(measure);

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		internal DRADATIXSimpleUnitImpl(Instance instance, string id, DRADATIXUnit_StandardMeasure standardMeasure)
			: base(id) {
			string METHOD_NAME = "DRADATIXSimpleUnitImpl";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, new object[]{"instance = " + instance, "id = " + id, "standardMeasure = " + standardMeasure});

			// The measure is resolved from the standard measure's namespace URI and local name
			// before the unit exists, because it is added to the unit right after creation.
			this.measure = new DRADATIXMeasureImpl(instance, DRADATIXUnit_StandardMeasure_Util.GetNamespaceURI(standardMeasure), DRADATIXUnit_StandardMeasure_Util.GetLocalName(standardMeasure));

			try {
				this.unit = instance.createMultiply(id);
			} catch (XBRLDataException exception) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_INVALID_UNIT_ID, new object[]{id}, exception);
			}

			// Here measure is the field set above, as this constructor has no parameter of that
			// name.
			this.unit.addMeasure(measure.GetMeasure());

			try {
				// A failure here is reported as the id clashing with a unit already in the
				// instance; the Multiply created above is then not added.
				instance.addUnit(this.unit);
			} catch (XBRLDataException exception) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_UNIT_ID_ALREADY_IN_USE, new object[]{id}, exception);
			}
			
			// Runs after the unit is added and sets the iso4217 or xbrli prefix when the measure
			// lies in one of those namespaces.
			registerMeasureNamespacePrefix(instance, measure);

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		/// <summary>
		/// Same steps as the standard-measure constructor, but for a caller-supplied measure. The
		/// measure must be an DRADATIXMeasureImpl, or the cast throws InvalidCastException.
		/// </summary>
		public DRADATIXSimpleUnitImpl(Instance instance, string id, DRADATIXMeasure measure)
			: base(id) {
			string METHOD_NAME = "DRADATIXSimpleUnitImpl";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, new object[]{"instance = " + instance, "id = " + id, "measure = " + measure});

			this.measure = (DRADATIXMeasureImpl)measure;

			try {
				this.unit = instance.createMultiply(id);
			} catch (XBRLDataException exception) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_INVALID_UNIT_ID, new object[]{id}, exception);
			}

			this.unit.addMeasure(this.measure.GetMeasure());

			try {
				instance.addUnit(this.unit);
			} catch (XBRLDataException exception) {
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
					DRADATIXException.ERROR_UNIT_ID_ALREADY_IN_USE, new object[]{id}, exception);
			}
			
			// Receives the parameter, which is the same object as the field after the cast.
			registerMeasureNamespacePrefix(instance, measure);

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		public DRADATIXMeasure Measure {
			get {
				string METHOD_NAME = "Measure(get)";
				if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);

				if (logger.IsDebugEnabled)
					ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, measure);
				return measure;
			}
		}

		public override DRADATIXUnit_Type Type {
			get {
				string METHOD_NAME = "Type(get)";
				if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);

				if (logger.IsDebugEnabled)
					ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, DRADATIXUnit_Type.SIMPLE);
				return DRADATIXUnit_Type.SIMPLE;
			}
		}

		public override Unit GetUnit() {
			string METHOD_NAME = "GetUnit";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, unit);
			return unit;
		}

		public override string ToString() {
			string METHOD_NAME = "ToString";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);

			// Example: for id U1 the text is [Id=U1, Type=..., Measure=...], filled with the
			// SIMPLE type's text and the measure's own ToString; the id is read from the wrapped
			// unit, not from the base field.
			string result = string.Format("[Id={0}, Type={1}, Measure={2}]", unit.Id, DRADATIXUnit_Type.SIMPLE.ToString(), measure);

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, result);
			return result;
		}
	}
}
