/*
 * Keeps an ordered list of annotations, created on first use by the getter, an insert or a remove.
 * Adding appends at the end, and inserting places an annotation just before a reference one. An
 * annotation already held is moved rather than duplicated, so each appears once.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
    using System;
    using Pelvitia.XML.XBRL.XWand.Common;

    [Serializable]
    public class AnnotationHolderImpl : AnnotationHolder
    {
        private AnnotationListImpl m_annotationList;

        public virtual AnnotationList Annotations
        {
            get
            {
                if (m_annotationList != null)
                {
                    return m_annotationList;
                }

                // The lock with a second null check makes concurrent first reads share one list
                // instance.
                lock (this)
                {
                    if (m_annotationList == null)
                    {
                        m_annotationList = new AnnotationListImpl();
                    }
                    return m_annotationList;
                }
            }
        }

        public virtual void addAnnotation(Annotation annotation)
        {
            insertAnnotation(annotation, null);
        }

        public virtual void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
        {
            if (annotation == null)
            {
                throw new System.NullReferenceException();
            }

            if (m_annotationList == null)
            {
                m_annotationList = new AnnotationListImpl();
            }

            // The reference must already be held; a null reference means append at the end.
            if (ref_Renamed != null)
            {
                if (!m_annotationList.contains(ref_Renamed))
                {
                    throw new XBRLDataException(4099, null, null);
                }
            }

            // Removing before the index lookup keeps the reference's index current: with [A,B,C],
            // moving C before A removes C to give [A,B], finds A at 0 and yields [C,A,B].
            if (m_annotationList.contains(annotation))
            {
                if (annotation == ref_Renamed)
                {
                    return;
                }
                m_annotationList.remove(annotation);
            }
            int index = (ref_Renamed == null) ? m_annotationList.size() : m_annotationList.indexOf(ref_Renamed);
            m_annotationList.add(index, annotation);
        }

        public virtual bool removeAnnotation(Annotation annotation)
        {
            // Unlike insertion, a null annotation is not an error here and just yields false.
            if (annotation == null)
            {
                return false;
            }
            if (m_annotationList == null)
            {
                m_annotationList = new AnnotationListImpl();
            }
            return m_annotationList.remove(annotation);
        }
    }
}
