using System.Collections;
using System.Runtime.Serialization;
#if COMPACT_DOTNET
using Pelvitia.XML.XBRL.Support;
#endif
namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
	/// <summary>
	/// A default <c>XBRLDocumentList</c> implementation
	/// </summary>
    [System.Serializable]
    public sealed class XBRLDocumentListImpl:XBRLDocumentList, ISerializable{
		private const int DEFAULT_INITIAL_CAPACITY = 10;
		
		private ArrayList list;
		private int m_cap;
		[System.NonSerialized]
		private Pelvitia.XML.XBRL.Support.SetSupport m_liSet;
		
		/// <summary>
		/// A constructor
		/// </summary>
		public XBRLDocumentListImpl() : this(DEFAULT_INITIAL_CAPACITY){}
		
		/// <summary>
		/// A constructor
		/// </summary>
		/// <param name="cap">a size to retain</param>
		public XBRLDocumentListImpl(int cap){
			m_cap = cap;
		}
		
		/// <summary>
		/// Returns a <c>XBRLDocument</c> object in this list
		/// </summary>
		/// <param name="index">index in this list</param>
		/// <returns>a <c>XBRLDocument</c> object at <c>index</c></returns>
		public XBRLDocument get(int index){
			if(list == null){
				throw new System.ArgumentOutOfRangeException();
			}
			return (XBRLDocument)list[index];
		}
		
		/// <summary>
		/// Returns a size of this object
		/// </summary>
		/// <returns>a size</returns>
        public int size()
        {
			if(list == null){
				return 0;
			}
			return list.Count;
		}
		
		/// <summary>
		/// Check whether this object contains the specified <c>XBRLDocument</c>
		/// </summary>
		/// <param name="ld">a <c>XBRLDocument</c> object</param>
		/// <returns>the result</returns>
		public bool contains(XBRLDocument ld){
			initLiSetIfNeeded();
			if(m_liSet == null){
				return false;
			}
			return m_liSet.Contains(ld);
		}
		
		/// <summary>
		/// Check whether this object contains a document having the specified systemId
		/// </summary>
		/// <param name="systemId">a systemId</param>
		/// <returns>the result</returns>
		public bool contains(string systemId){
			if(list == null){
				return false;
			}
			for(int i = 0, n = list.Count; i < n; i++){
				XBRLDocument ld = this.get(i);
				string url = ld.SystemId;
				if(Pelvitia.XML.XBRL.XWand.Util.Utils.isSameURI(url, systemId)){
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Appends the specified <c>XBRLDocument</c> to this list.
		/// </summary>
		/// <param name="ld">a document</param>
		/// <returns>the result</returns>
		public bool add(XBRLDocument ld){
			initLiSetIfNeeded();
			if(list == null){
				list = new ArrayList(m_cap);
				m_liSet = new Pelvitia.XML.XBRL.Support.HashSetSupport(m_cap);
			}
			bool r = list.Add(ld) >= 0;
			m_liSet.Add(ld);
			return r;
		}
		
		/// <summary>
		/// Inserts the specified element at the specified position in this list.
		/// </summary>
		/// <param name="index">index</param>
		/// <param name="ld">a document</param>
		public void add(int index, XBRLDocument ld){
			initLiSetIfNeeded();
			if(list == null){
				list = new ArrayList(m_cap);
				m_liSet = new Pelvitia.XML.XBRL.Support.HashSetSupport(m_cap);
			}
			list.Insert(index, ld);
			m_liSet.Add(ld);
		}
		
		/// <summary>
		/// Appends all of the elements of this list
		/// </summary>
		/// <param name="list">documents</param>
		public void addAll(XBRLDocumentList list){
			for(int i = 0, n = list.size(); i < n; i++){
				XBRLDocument ld = list.get(i);
				add(ld);
			}
		}
		
		/// <summary>
		/// Removes the first occurrence of the specified element from this list
		/// </summary>
		/// <param name="ld">a document</param>
		/// <returns>the result</returns>
		public bool remove(XBRLDocument ld){
			initLiSetIfNeeded();
			if(list == null){
				return false;
			}
			bool r = Pelvitia.XML.XBRL.Support.CollectionsManager.Remove(list, ld);
			if(r && !list.Contains(ld)){
				m_liSet.Remove(ld);
			}
			return r;
		}
		
		/// <summary>
		/// Returns the index in this list of the first occurrence of the specified element, or -1 if this list does not contain this element.
		/// </summary>
		/// <param name="ld">a document</param>
		/// <returns>an index or -1</returns>
		public int indexOf(XBRLDocument ld){
			if(list == null){
				return -1;
			}
			return list.IndexOf(ld);
		}
		
		/// <summary>
		/// Removes all of the elements from this list
		/// </summary>
		public void clear(){
			initLiSetIfNeeded();
			if(list == null){
				return;
			}
			list.Clear();
			m_liSet.Clear();
		}
		
		/// <summary>
		/// Returns the string representation of this object
		/// </summary>
		/// <returns>the representation</returns>
		public override string ToString(){
			if(list == null){
				return base.ToString();
			}
			return list.ToString();
		}
		
		private void initLiSetIfNeeded(){
			if(m_liSet == null && list != null){
				m_liSet = new Pelvitia.XML.XBRL.Support.HashSetSupport(list.Count);
				for(int i = 0, n = list.Count; i < n; i++){
					m_liSet.Add(list[i]);
				}
			}
		}
		
		public void GetObjectData(SerializationInfo stream, StreamingContext context){
			Pelvitia.XML.XBRL.Support.Support.DefaultWriteObject(stream, context, this);
		}
	
		private XBRLDocumentListImpl(SerializationInfo stream, StreamingContext context){
			Pelvitia.XML.XBRL.Support.Support.DefaultReadObject(stream, context, this);
		}
    } // XBRLDocumentListImpl
} // Pelvitia.XML.XBRL.XWand.Common.Impl
