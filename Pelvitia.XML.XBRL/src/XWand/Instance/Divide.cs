/*
 * COM-visible Unit variant whose measures are split into numerator and denominator lists. Each
 * list has its own add, insert and remove members. UnitType, Id, OwnerInstance and s_equals are
 * redeclared from Unit with new.
 */
using System;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.Support;
namespace Pelvitia.XML.XBRL.XWand.Instance {
	//============================================
	//Divide
	[Guid("5154EA78-5C5D-"+"4f95-B735-"+"076D56256023")]
	public interface Divide : Unit {
		
		new UnitType UnitType{get;}

		new string Id{get; set;}

		new Instance OwnerInstance{get;}

		#region IsEqual オペレータ
		/// <summary>
		/// The parameter type is Unit, so the comparison accepts any unit kind, not only another
		/// Divide.
		/// </summary>
		new bool s_equals(Unit unit);
		#endregion
		
		#region メンバ
		MeasureList NumeratorMeasures{get;}
		MeasureList DenominatorMeasures{get;}
		void addNumeratorMeasure(Measure measure);
		/// <summary>
		/// ref_Renamed is an existing numerator measure used as the insertion point.
		/// </summary>
		void insertNumeratorMeasure(Measure measure, Measure ref_Renamed);
		bool removeNumeratorMeasure(Measure measure);
		void addDenominatorMeasure(Measure measure);
		/// <summary>
		/// ref_Renamed is an existing denominator measure used as the insertion point.
		/// </summary>
		void insertDenominatorMeasure(Measure measure, Measure ref_Renamed);
		bool removeDenominatorMeasure(Measure measure);
		#endregion
	}
}
