/*
 * Gives each location kind a neutral base to override. The type field starts at 0, the point,
 * range, name and relative accessors return null, StringValue returns an empty string, and the two
 * set-valued properties return a fresh empty LocationSetImpl. PointImpl and RangeImpl set type in
 * their constructors and override the members that apply to them.
 */
namespace Pelvitia.XML.XPointer.Location.Helper
{
using System;
using Range = Pelvitia.XML.XPointer.Location.Range;

public class AbstractLocation : Location
{
   protected internal const String STR_EMPTY = "";
   /// <summary>
   /// Subclasses store their location-type constant here. LocationSetImpl reads it through
   /// LocationType to choose casts and comparisons, so a subclass that leaves it at 0 falls into
   /// the node branches there.
   /// </summary>
   protected internal short type;
   
   public AbstractLocation()
   {
	   InitBlock();
   }
   private void  InitBlock()
   {
	   type = 0;
   }
   
   public virtual short LocationType
   {
	   get
	   {
		   return type;
	   }
	   
   }
   public virtual Point StartingPoint
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Point EndingPoint
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Range CoverRange
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Range InsideRange
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual String BaseURI
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual String StringValue
   {
	   get
	   {
		   return STR_EMPTY;
	   }
	   
   }
   public virtual String NamespaceURI
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual String LocalPart
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual String QName
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Location RootLocation
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Location ParentLocation
   {
	   get
	   {
		   return null;
	   }
	   
   }
   /// <summary>
   /// A new empty set is built on every call, so adding to one result never changes another.
   /// </summary>
   public virtual LocationSet AttributeLocations
   {
	   get
	   {
		   return new LocationSetImpl();
	   }
	   
   }
   public virtual LocationSet ChildLocations
   {
	   get
	   {
		   return new LocationSetImpl();
	   }
	   
   }
   public virtual Location PreviousSiblingLocation
   {
	   get
	   {
		   return null;
	   }
	   
   }
   public virtual Location NextSiblingLocation
   {
	   get
	   {
		   return null;
	   }
	   
   }
}
}
