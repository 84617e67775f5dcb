/*
 * Plain record holding a holiday's name, state and date.
 */
using System;
using System.Xml.Serialization;


namespace AccountingProject
{
   public class PublicHoliday
   {
      public string name { get; set; }
      public string state { get; set; }
      public DateTime day { get; set; }
   }
}
