/*
 * Presents an XWand Multiply unit as a DRADATIX multiply unit: a unit whose measures are kept as a
 * list of DRADATIXMeasure wrappers. The internal constructor that takes a Multiply wraps a unit
 * that already exists and needs it to carry more than one measure. The other two constructors
 * build a new Multiply in an instance, either from DRADATIX measures or from standard measures.
 * They fill the shared measures list, create the XWand unit under the given id, add each measure
 * to it, and only then add the unit to the instance. Callers read the measures through a read-only
 * view of the same list, and GetUnit hands back the underlying XWand object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Common;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;


namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{
    /// <summary> Implementation for DRADATIXMultiplyUnit. </summary>
    internal class DRADATIXMultiplyUnitImpl : DRADATIXUnitImpl, DRADATIXMultiplyUnit
    {
        /// <summary>
        /// Type.ToString gives the namespace-qualified type name, and every log call in this class
        /// passes it as the class name.
        /// </summary>
        private static readonly string CLASS_NAME = typeof(DRADATIXMultiplyUnitImpl).ToString();

        /// <summary> Log. </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXMultiplyUnitImpl));

        /// <summary> Measures. </summary>
        IList<DRADATIXMeasure> measures = new List<DRADATIXMeasure>();

        /// <summary> Unmodifiable measures. </summary>
        IList<DRADATIXMeasure> unmodifiableMeasures;

        /// <summary> Unit. </summary>
        Multiply unit;

        //--------------------
        // CONSTRUCTORS
        //--------------------

        internal DRADATIXMultiplyUnitImpl(Multiply unit) : 
            base(unit == null ? "" : unit.Id)
	    {
	        // The base constructor runs before this body, so the null guard in the base argument
	        // is what keeps unit.Id from being read on a null unit before the check below can
	        // report it.
	        String methodName = "DRADATIXMultiplyUnitImpl";
            bool debugEnabled = logger.IsDebugEnabled;

            // Reading IsDebugEnabled once keeps the entering and exiting logs consistent, and the
            // string concatenation for the argument is evaluated only when debug is on.
            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "unit = " + unit);

            // Check args
            if (unit == null)
            {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_ILLEGAL_ARGUMENT",
                                           methodName,
                                           "unit",
                                           null);
            }
            MeasureList unitMeasureList = unit.Measures;
            // A size of 0 or 1 is rejected: a unit with one measure is reported as an illegal
            // argument, and a unit with two measures passes.
            if (unitMeasureList.size() <= 1)
            {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_ILLEGAL_ARGUMENT",
                                           methodName,
                                           "unit",
                                           unit);
            }
            // The field is assigned only after both argument checks have run.
            this.unit = unit;

            // Convert from XWand representation to DRADATIX representation
            for (int index = 0; index < unitMeasureList.size(); index++)
            {
                Measure measure = unitMeasureList.get(index);
                // Each XWand measure is wrapped in list order, so index 0 of Measures matches
                // index 0 of the XWand measure list.
                measures.Add(new DRADATIXMeasureImpl(measure));

            }

            // ReadOnlyCollection wraps the list without copying it, so anything added to measures
            // later still shows through this view.
            unmodifiableMeasures = new ReadOnlyCollection<DRADATIXMeasure>(measures);

            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
	    }


        /// <summary> Constructor. </summary>
        /// <param name="instance"> Instance document.</param>
        /// <param name="id"> Unit ID.</param>
        /// <param name="measures"> Measures. </param>
        internal DRADATIXMultiplyUnitImpl(Instance instance, String id, IList<DRADATIXMeasure> measures) : base(id)
        {
            // The caller's measures are copied into this object's own list, so later changes to
            // the caller's list do not reach this unit. A null list makes the foreach throw a
            // NullReferenceException.
            String methodName = "DRADATIXMultiplyUnitImpl";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "instance = " + instance, "id = " + id, "measures = " + measures);

            // Copy measures
            foreach(DRADATIXMeasure measure in measures)
            {
                this.measures.Add(measure);
            }

            unmodifiableMeasures = new ReadOnlyCollection<DRADATIXMeasure>(this.measures);

            // Create XWand unit
            try
            {
                // A failure to create the XWand unit for this id is reported as
                // ERROR_INVALID_UNIT_ID, with the id as the message argument.
                unit = instance.createMultiply(id);
            }
            catch (XBRLDataException e)
            {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_INVALID_UNIT_ID",
                                           new object[] { id },
                                           e);
            }

            // Add measures to unit
            foreach (DRADATIXMeasure measure in this.measures)
            {
                // The cast assumes every measure is an DRADATIXMeasureImpl; any other DRADATIXMeasure
                // implementation throws InvalidCastException.
                unit.addMeasure(((DRADATIXMeasureImpl)measure).GetMeasure());

                // Called once for each measure, in list order, with the same instance, right after
                // that measure is added to the XWand unit.
                registerMeasureNamespacePrefix(instance, measure);
            }

            // Add unit to instance
            try
            {
                // The unit is added to the instance only after all of its measures are attached.
                // An XBRLDataException here is reported as ERROR_UNIT_ID_ALREADY_IN_USE.
                instance.addUnit(unit);
            }
            catch (XBRLDataException e)
            {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_UNIT_ID_ALREADY_IN_USE",
                                           new object[] { id },
                                           e);
            }

            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }


        /// <summary> Constructor. </summary>
        /// <param name="instance"> Instance document.</param>
	    /// <param name="standardMeasures"> Standard measures. </param>
        /// <param name="id"> Unit Id.</param>
	    public DRADATIXMultiplyUnitImpl(Instance instance, IList<DRADATIXUnit_StandardMeasure> standardMeasures, String id) : base(id)
        {
            // Standard measures are turned into DRADATIXMeasureImpl objects bound to the instance,
            // and these then go through the same create, attach and add steps as in the
            // constructor above. No minimum measure count is checked in this constructor.
            String methodName = "DRADATIXMultiplyUnitImpl";
            bool debugEnabled = logger.IsDebugEnabled;
    
	        if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "instance = " + instance, "standardMeasures = " + standardMeasures, "id = " + id); 
    
	        // Convert from standard measures to DRADATIX representation
	        foreach(DRADATIXUnit_StandardMeasure standardMeasure in standardMeasures)
	        {
		        // The utility methods split each standard measure into a namespace URI and a local
		        // name, and these two parts are used to build the measure.
		        measures.Add(new DRADATIXMeasureImpl(
			        instance, 
			        DRADATIXUnit_StandardMeasure_Util.GetNamespaceURI(standardMeasure), 
			        DRADATIXUnit_StandardMeasure_Util.GetLocalName(standardMeasure)));
	        }

            unmodifiableMeasures = new ReadOnlyCollection<DRADATIXMeasure>(measures);

	        // Create XWand unit
	        try 
	        {
		        unit = instance.createMultiply(id);
	        } 
	        catch (XBRLDataException e) 
	        {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_INVALID_UNIT_ID",
                                           new object[] { id },
                                           e);
	        }
    
	        // Add measures to unit
	        foreach(DRADATIXMeasure measure in measures)
	        {
		        // This cast always succeeds here, because every entry in measures was created as a
		        // DRADATIXMeasureImpl in the loop above.
		        unit.addMeasure(((DRADATIXMeasureImpl)measure).GetMeasure());
    
		        // As in the other constructor, the measure is handled after it is added to the
		        // XWand unit and before the unit is added to the instance.
		        registerMeasureNamespacePrefix(instance, measure);
	        }
    
	        // Add unit to instance
	        try
	        {
		        instance.addUnit(unit);
	        } 
	        catch (XBRLDataException e) 
	        {
                ResourceHandler.ThrowError(logger,
                                           CLASS_NAME,
                                           methodName,
                                           "ERROR_UNIT_ID_ALREADY_IN_USE",
                                           new object[] { id },
                                           e);
	        }
    
	        if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName); 
	    }

        /// <summary>
        /// Retrieve the list of measures for this unit.
        /// </summary>
        /// 
        /// <returns>
        /// Returns an IList of DRADATIXMeasures representing the measures for this unit.
        /// </returns>
        public IList<DRADATIXMeasure> Measures
        {
            // Every call returns the same read-only wrapper. Add, Remove and indexer writes on it
            // throw NotSupportedException.
            get
            {
                String methodName = "Measures(get)";
                bool debugEnabled = logger.IsDebugEnabled;

                if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

                // Return measures
                if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableMeasures);
                return unmodifiableMeasures;
            }
        }

        /// <summary>
        /// Retrieve the type of this unit.
        /// </summary>
        /// 
        /// <returns>
        /// Returns an DRADATIXUnit_Type value.
        /// </returns>
        public override DRADATIXUnit_Type Type
        {
            get
            {
                String methodName = "Type(get)";
                bool debugEnabled = logger.IsDebugEnabled;

                if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

                // Return value
                if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, DRADATIXUnit_Type.MULTIPLY);
                // The type is a constant and does not depend on how many measures the unit has.
                return DRADATIXUnit_Type.MULTIPLY;
            }
        }

        /// <summary>
        /// Retrieve the XWand unit corresponding to this unit.
        /// 
        /// <para>This is an internal SDK method.</para>
        /// </summary>
        /// 
        /// <returns>
        /// Returns a Unit.
        /// </returns>
        public override Unit GetUnit()
        {
            String methodName = "GetUnit";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

            // Return unit
            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unit);
            // Returns the stored reference: either the Multiply passed to the wrapping constructor
            // or the one created through createMultiply.
            return unit;
        }

        /// <summary>
        /// Retrieve the a string representation of this object.
        /// </summary>
        /// 
        /// <returns>
        /// Returns a string representation of this object.
        /// </returns>
        public override String ToString()
        {
            // The id in the output comes from the XWand unit, not from the id given to the base
            // constructor. For an id of u1 the result starts with "[Id=u1, Type=".
            String methodName = "ToString";
            bool debugEnabled = logger.IsDebugEnabled;

            if (debugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);

            // Return string representation
            String returnValue = String.Format("[Id={0}, Type={1}, Measures={2}]", 
                unit.Id, 
                DRADATIXUnit_Type.MULTIPLY.ToString(),
                Util.ListToString(measures));

            if (debugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, returnValue);
            return returnValue;
        }
    }
}
