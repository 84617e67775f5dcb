using System;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using log4net;
using Period = Pelvitia.XML.XBRL.XWand.Instance.Period;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl
{

	/// <summary>
	/// An DRADATIXPeriod implementation of interface type Duration
	/// </summary>
	internal class DRADATIXDurationPeriodImpl : DRADATIXPeriodImpl, DRADATIXDurationPeriod
	{
		/// <summary>
		/// Class name for class internal logging<br/>
		/// e.g. ValvoVel.Dradatix.Xbrl.Metadata.Impl.DRADATIXDurationPeriodImpl
		/// </summary>
		private static readonly string CLASS_NAME = typeof(DRADATIXDurationPeriodImpl).ToString();

		/// <summary>
		/// log4net Logging class<br/>
		/// e.g. DRADATIXDurationPeriodImpl
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXDurationPeriodImpl));

		/// <summary>
		/// The wrapped duration
		/// </summary>
		private Duration duration;

		/// <summary>
		/// Constructor for the DRADATIXDurationPeriodImpl class 
		/// </summary>
		/// <param name="duration">the duration to wrap</param>
		internal DRADATIXDurationPeriodImpl(Duration duration)
		{
			// Each logged method keeps its own name constant so entry, exit and error messages can
			// be matched in the trace.
			const string METHOD_NAME = "DRADATIXDurationPeriodImpl";
			if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "duration = " + duration);

			// No null check is made here, so a null duration is stored and only fails later when a
			// getter or ToString reads it.
			this.duration = duration;

			if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		/// <summary>
		/// Constructor for the DRADATIXDurationPeriodImpl class 
		/// </summary>
		/// <param name="instance">the instance</param>
		/// <param name="startDatetime">the start datetime, in format dateTime</param>
		/// <param name="endDatetime">the end datetime, in format dateTime</param>
		internal DRADATIXDurationPeriodImpl(Instance instance, string startDatetime, string endDatetime)
		{
			const string METHOD_NAME = "DRADATIXDurationPeriodImpl";
			if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "instance = " + instance, "startDatetime = " + startDatetime, "endDatetime = " + endDatetime);

			// Both strings are checked before the library call so a missing bound is reported by
			// argument name rather than as a parse failure.
			if (null == startDatetime) ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "startDatetime", null);
			if (null == endDatetime) ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "endDatetime", null);

			// create the instance period object
			try
			{
				// If instance is null this line throws a NullReferenceException, which the catch
				// below does not handle.
				duration = instance.createDuration(startDatetime, endDatetime);
			}
			catch (XBRLDataException xdex)
			{
				// The library's data error is rethrown with both input strings attached, so the
				// caller sees which pair was rejected.
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_INVALID_DURATION_PERIOD", new Object[] { startDatetime, endDatetime }, xdex);
			}

			if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		/// <summary>
		/// Constructor for the DRADATIXDurationPeriodImpl class 
		/// </summary>
		/// <param name="instance">the instance</param>
		/// <param name="startDate">the start date</param>
		/// <param name="endDate">the end date</param>
		public DRADATIXDurationPeriodImpl(Instance instance, DateTime startDate, DateTime endDate)
		{
			const string METHOD_NAME = "DRADATIXDurationPeriodImpl";
			if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "instance = " + instance, "startDate = " + startDate.ToString(), "endDate = " + endDate.ToString());

			// The empty duration is created first and its bounds are set afterwards, so the start
			// is always assigned before the end.
			duration = instance.createDuration();

			// create the instance start period object
			duration.StartDateAsDateObject =  startDate ;

			// create the instance end period object
			try
			{
				// Only setting the end date is guarded, which lets the library reject an end that
				// does not fit the start already set.
				duration.EndDateAsDateObject = endDate;
			}
			catch (XBRLDataException xdex)
			{
				// The message carries both dates, because the start is part of why the end was
				// rejected.
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_INVALID_DURATION_PERIOD_END_DATE_OBJECT", new Object[] { startDate.ToString(), endDate.ToString() }, xdex);
			}

			if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		#region DRADATIXDurationPeriod

		/// <summary>
		/// Gets the duration start date
		/// </summary>
		public string DurationStart
		{
			get
			{
				const string METHOD_NAME = "DurationStart(get)";
				if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				// This returns the library's string form, which may differ from the text passed to
				// the string constructor.
				string durationStart = duration.StartDate;
				if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, durationStart);
				return durationStart;
			}
		}

		/// <summary>
		/// Gets the duration start date as a date object
		/// </summary>
		public DateTime DurationStartAsDateObject
		{
			get
			{
				const string METHOD_NAME = "DurationStartAsDateObject(get)";
				if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				DateTime durationStartAsDateObject = duration.StartDateAsDateObject;
				if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, durationStartAsDateObject.ToString());
				return durationStartAsDateObject;
			}
		}

		/// <summary>
		/// Gets the duration end date
		/// </summary>
		public string DurationEnd
		{
			get
			{
				const string METHOD_NAME = "DurationEnd(get)";
				if (true == logger.IsDebugEnabled)  ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				string durationEnd = duration.EndDate;
				if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, durationEnd);
				return durationEnd;
			}
		}

		/// <summary>
		/// Gets the duration end date as a date object
		/// </summary>
		public DateTime DurationEndAsDateObject
		{
			get
			{
				const string METHOD_NAME = "DurationEndAsDateObject(get)";
				if (true == logger.IsDebugEnabled)  ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				DateTime durationEndAsDateObject = duration.EndDateAsDateObject;
				if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, durationEndAsDateObject.ToString());
				return durationEndAsDateObject;
			}
		}

		#endregion

		#region Common Methods

		/// <summary>
		/// Gets the DRADATIX period type
		/// </summary>
		public DRADATIXPeriod_PeriodType PeriodType
		{
			get
			{
				const string METHOD_NAME = "PeriodType(get)";
				if (true == logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
				// This is fixed for this class; callers can switch on it without type checks.
				DRADATIXPeriod_PeriodType periodType = DRADATIXPeriod_PeriodType.DURATION;
				if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, periodType);
				return periodType;
			}
		}

		/// <summary>
		/// Gets the Period object from the DRADATIXPeriod object
		/// </summary>
		/// <returns>Period object</returns>
		public override Period GetPeriod()
		{
			const string METHOD_NAME = "GetPeriod";
			if (true == logger.IsDebugEnabled)  ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
			if (true == logger.IsDebugEnabled)  ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, duration);
			// This returns the wrapped library object itself, so changes made through it show up
			// in this period.
			return duration;
		}

		public override string ToString()
		{
			const string METHOD_NAME = "ToString";
			if (true == logger.IsDebugEnabled)  ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
			// Example output: "[StartDate=2008-07-01, EndDate=2009-06-30]" when those are the
			// stored strings.
			String toStringValue = String.Format("[StartDate={0}, EndDate={1}]", duration.StartDate, duration.EndDate);
			if (true == logger.IsDebugEnabled) ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, toStringValue);
			return toStringValue;
		}
		#endregion
	}
}
