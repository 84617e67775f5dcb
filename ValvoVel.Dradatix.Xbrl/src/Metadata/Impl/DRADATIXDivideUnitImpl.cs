/*
 * Wraps an XWand Divide unit, which has separate numerator and denominator measure lists, behind
 * the DRADATIXDivideUnit interface. One constructor adopts an existing Divide and wraps each of
 * its measures in a DRADATIXMeasureImpl. The other two create a new Divide in a given Instance,
 * from either DRADATIXMeasure objects or standard-measure values, fill it with the measures and
 * add it to the instance. Every constructor fills the internal measure lists and the read-only
 * views that the getters hand out, and GetUnit exposes the underlying Divide.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{

    /// <summary> 
    /// Implementation of <see cref="DRADATIXDivideUnit" />.
    /// </summary>
    /// 
    /// <seealso cref="DRADATIXDivideUnit"/>

    class DRADATIXDivideUnitImpl : DRADATIXUnitImpl, DRADATIXDivideUnit
    {

        // logger
        private static readonly string CLASS_NAME = typeof(DRADATIXDivideUnitImpl).ToString();
        /// <summary>
        /// Each member logs entry and exit only when debug logging is on, so the argument strings
        /// passed to ResourceHandler are built only in that case.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXDivideUnitImpl));
   
        // private variables
        private IList<DRADATIXMeasure> numeratorMeasures = new List<DRADATIXMeasure>();
        private IList<DRADATIXMeasure> denominatorMeasures = new List<DRADATIXMeasure>();
        /// <summary>
        /// These are ReadOnlyCollection views handed to callers by the properties, so callers can
        /// read the measures but cannot add or remove any.
        /// </summary>
        private IList<DRADATIXMeasure> unmodifiableNumeratorMeasures;
        private IList<DRADATIXMeasure> unmodifiableDenominatorMeasures;
        /// <summary>
        /// The XWand Divide this object wraps: the one passed to the adopting constructor, or the
        /// one created in the instance by the building constructors.
        /// </summary>
        private Divide unit;        
        
        /// <param name="unit">The divide unit to copy the data from.</param>
        /// 
        /// <exception cref="IllegalArgumentException">
        ///                 If one or more of the input arguments are <code>null</code>.
        /// </exception>
        /// <exception cref="XBRLAPIException">
        ///                 If there was a problem with reading <code>unit</code>.
        /// </exception>
        internal DRADATIXDivideUnitImpl(Divide unit)  :base(unit == null ? "" : unit.Id)  
        {
        	// The base call maps a null unit to an empty id, so construction gets as far as the
        	// null check below instead of failing on unit.Id first.
        	string methodName = "DRADATIXDivideUnitImpl";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "unit = " + unit);
            }        	     	    	
            if (unit == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", methodName, "unit", null);                
            }
            // Unlike the other two constructors, this one neither creates a unit nor adds one to
            // an instance; it only reads the measures of the Divide it is given.
            this.unit = unit;               			       	        	
            MeasureList numeratorMeasures = this.unit.NumeratorMeasures;
            MeasureList denominatorMeasures = this.unit.DenominatorMeasures;
         	// Each XWand measure is wrapped in an DRADATIXMeasureImpl, keeping the order of the source
         	// unit.
         	for (int i = 0; i < numeratorMeasures.size(); i++)
         	{
         		Measure numeratorMeasure = numeratorMeasures.get(i);
                this.numeratorMeasures.Add(new DRADATIXMeasureImpl(numeratorMeasure));
        	}            

            // This view wraps this object's own numerator list, which was filled just above.
            this.unmodifiableNumeratorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(this.numeratorMeasures);
            for (int i = 0; i < denominatorMeasures.size(); i++)
            {
                Measure denominatorMeasure = denominatorMeasures.get(i);
                 this.denominatorMeasures.Add(new DRADATIXMeasureImpl(denominatorMeasure));                
        	}            
            this.unmodifiableDenominatorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(this.denominatorMeasures);

            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }        	
        }

        /// <summary>
        /// Builds a new Divide with the given id from existing measures, which must be
        /// DRADATIXMeasureImpl objects because their XWand Measure is taken out to fill the unit.
        /// The steps run in a fixed order: copy the measures, create the empty Divide, add the
        /// numerator measures and then the denominator measures, and finally add the finished unit
        /// to the instance.
        /// </summary>
        internal DRADATIXDivideUnitImpl(Instance instance, string id, IList<DRADATIXMeasure> numeratorMeasures, IList<DRADATIXMeasure> denominatorMeasures)        
        : base(id)
        {
			string methodName = "DRADATIXDivideUnitImpl";            
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "instance = " + instance, "id = " + id, "numeratorMeasures = " + numeratorMeasures, "denominatorMeasures = " + denominatorMeasures);
            }

            // The caller's measures are copied in order into this object's own lists, which the
            // loops further down read back.
            foreach(DRADATIXMeasure numeratorMeasure in numeratorMeasures)
            {
                this.numeratorMeasures.Add(numeratorMeasure);
            }
            this.unmodifiableNumeratorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(numeratorMeasures);
            foreach(DRADATIXMeasure denominatorMeasure in denominatorMeasures)
            {
                this.denominatorMeasures.Add(denominatorMeasure);
            }
            this.unmodifiableDenominatorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(denominatorMeasures);
			// If creating the unit raises an XBRLDataException, it is reported under
			// ERROR_INVALID_UNIT_ID with the id as the message argument and the XWand exception as
			// the cause.
			try
			{                                                
	        	this.unit = instance.createDivide(id);                        
			}
			catch (XBRLDataException e)
			{
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_UNIT_ID", new object[] { id }, e);                
            }                                                            	
            // The numerator measures go in first, in list order, followed by the denominator loop;
            // right after each measure is added to the unit, registerMeasureNamespacePrefix is
            // called for it with the same instance.
            foreach (DRADATIXMeasure numeratorMeasure in this.numeratorMeasures)
            {
				// The cast assumes every measure is an DRADATIXMeasureImpl; any other DRADATIXMeasure type
				// throws InvalidCastException.
				unit.addNumeratorMeasure(((DRADATIXMeasureImpl)numeratorMeasure).GetMeasure());
                registerMeasureNamespacePrefix(instance, numeratorMeasure);
            }
            foreach (DRADATIXMeasure denominatorMeasure in this.denominatorMeasures)
            {
				unit.addDenominatorMeasure(((DRADATIXMeasureImpl)denominatorMeasure).GetMeasure());
                registerMeasureNamespacePrefix(instance, denominatorMeasure);
            }
            // An XBRLDataException from adding the unit to the instance is reported under
            // ERROR_UNIT_ID_ALREADY_IN_USE with the id.
            try
            {
                instance.addUnit(unit);
            }
            catch (XBRLDataException e)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_UNIT_ID_ALREADY_IN_USE", new object[] { id }, e);
            }
    
            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }        	                        
        }
        
        /// <summary>
        /// Builds a new Divide from standard-measure values rather than measure objects; here the
        /// id comes last. Each value becomes a new DRADATIXMeasureImpl in this instance, made from
        /// the namespace URI and local name that DRADATIXUnit_StandardMeasure_Util gives for it.
        /// After that, the steps match the constructor above: create the Divide, add the numerator
        /// and then the denominator measures, and add the unit to the instance.
        /// </summary>
        public DRADATIXDivideUnitImpl(Instance instance, IList<DRADATIXUnit_StandardMeasure> numeratorMeasures, IList<DRADATIXUnit_StandardMeasure> denominatorMeasures, string id)       
        : base(id)
        {
			string methodName = "DRADATIXDivideUnitImpl";            
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "instance = " + instance, "numeratorMeasures = " + numeratorMeasures, "denominatorMeasures = " + denominatorMeasures, "id = " + id);
            }

            foreach(DRADATIXUnit_StandardMeasure numeratorMeasure in numeratorMeasures)
            {
                this.numeratorMeasures.Add(new DRADATIXMeasureImpl(instance, DRADATIXUnit_StandardMeasure_Util.GetNamespaceURI(numeratorMeasure), DRADATIXUnit_StandardMeasure_Util.GetLocalName(numeratorMeasure)));
            }
            this.unmodifiableNumeratorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(this.numeratorMeasures);
            foreach(DRADATIXUnit_StandardMeasure denominatorMeasure in denominatorMeasures)
            {
                this.denominatorMeasures.Add(new DRADATIXMeasureImpl(instance, DRADATIXUnit_StandardMeasure_Util.GetNamespaceURI(denominatorMeasure), DRADATIXUnit_StandardMeasure_Util.GetLocalName(denominatorMeasure)));
            }
            this.unmodifiableDenominatorMeasures = new ReadOnlyCollection<DRADATIXMeasure>(this.denominatorMeasures);
			try
			{                                                
	        	this.unit = instance.createDivide(id);                        
			}
			catch (XBRLDataException e)
			{
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_INVALID_UNIT_ID", new object[] { id }, e);                
            }                                                            	
            foreach (DRADATIXMeasure numeratorMeasure in this.numeratorMeasures)
            {
				// This cast always succeeds, because the lists were filled only with
				// DRADATIXMeasureImpl objects built in the loops above.
				unit.addNumeratorMeasure(((DRADATIXMeasureImpl)numeratorMeasure).GetMeasure());
                registerMeasureNamespacePrefix(instance, numeratorMeasure);
            }
            foreach (DRADATIXMeasure denominatorMeasure in this.denominatorMeasures)
            {
				unit.addDenominatorMeasure(((DRADATIXMeasureImpl)denominatorMeasure).GetMeasure());
                registerMeasureNamespacePrefix(instance, denominatorMeasure);
            }
            try
            {
                instance.addUnit(unit);
            }
            catch (XBRLDataException e)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_UNIT_ID_ALREADY_IN_USE", new object[] { id }, e);
            }
    
            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }        	                        
        }

        /// <summary>
        /// Returns the read-only view, so any attempt to add or remove a measure through it throws
        /// NotSupportedException.
        /// </summary>
        public IList<DRADATIXMeasure> DenominatorMeasures
        {
   			get
			{
            	string methodName = "DenominatorMeasures(get)";
            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            	}

            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableDenominatorMeasures);
           		} 
            	return unmodifiableDenominatorMeasures;
            }
        }

       /// <summary>
       /// Like DenominatorMeasures, this returns a read-only view; the numerator measures are in
       /// the order in which they were supplied or read.
       /// </summary>
       public IList<DRADATIXMeasure> NumeratorMeasures
       {
   			get
			{
            	string methodName = "NumeratorMeasures(get)";
            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            	}

            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unmodifiableNumeratorMeasures);
           		} 
            	return unmodifiableNumeratorMeasures;
            }
       }
       
    	/// <summary>
    	/// Always DIVIDE, whichever constructor built the object.
    	/// </summary>
    	public override DRADATIXUnit_Type Type        
    	{
   			get
			{
            	string methodName = "Type(get)";
            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            	}

            	if(logger.IsDebugEnabled)
            	{
                	ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, DRADATIXUnit_Type.DIVIDE.ToString());
           		} 
            	return DRADATIXUnit_Type.DIVIDE;            	
            	
            }
        }

        /// <summary>
        /// Returns the wrapped XWand Divide itself, typed as Unit, not a copy.
        /// </summary>
        public override Unit GetUnit()
        {
            string methodName = "GetUnit";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, unit);
           	}
            return unit;
        }
        
        public override string ToString()
        {
            string methodName = "ToString";
            if(logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }
            // The id is read from the XWand unit at call time, and both measure lists are
            // formatted by Util.ListToString; for example, a unit with id u1 gives text starting
            // with "[Id=u1, Type=".
            string str = string.Format("[Id={0}, Type={1}, NumeratorMeasures={2}, DenominatorMeasures={3}]", unit.Id, DRADATIXUnit_Type.DIVIDE.ToString(), Util.ListToString(numeratorMeasures), Util.ListToString(denominatorMeasures));
            if(logger.IsDebugEnabled)
            {
           		ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, str);        
            }            	      	
            return str;            
        }

    }
}
