/*
 * Keeps LRRAttribute objects in an ArrayList in insertion order and offers indexed access, a count
 * and a membership test.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
    public class LRRAttributeListImpl : LRRAttributeList
    {

        private ArrayList data = new ArrayList();


        public LRRAttributeListImpl()
        {
        }

        /// <summary>
        /// Linear scan in which two attributes count as equal when NamespaceURI, Use and NCName all
        /// match. add does no such check, so duplicates can be stored. A null argument throws once
        /// the list holds at least one entry.
        /// </summary>
        public virtual bool contains(LRRAttribute attribute)
        {
            for (int i = 0; i < data.Count; i++)
            {
                LRRAttribute tmp = (LRRAttribute)data[i];
                if (tmp.NamespaceURI.Equals(attribute.NamespaceURI) && tmp.Use == attribute.Use && tmp.NCName.Equals(attribute.NCName))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual LRRAttribute get(int index)
        {
            return (LRRAttribute)data[index];
        }

        public virtual int size()
        {
            return data.Count;
        }

        public virtual void add(LRRAttribute attribute)
        {
            data.Add(attribute);
        }
    }
}
