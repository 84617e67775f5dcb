/*
 * Common state for arcs declared under one XLink declaration: arc role, title, use and priority,
 * with the arc type left to subclasses. Use is limited to the three keys of the static useSet
 * table, and assigning null stores optional.
 */
using System;
using System.Collections;

using com.pelvitia.xml.xbrl.datamodel.common;

namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	[Serializable]
	public abstract class XBRLArcImpl : XBRLArc
	{
		private static Hashtable useSet;

		static XBRLArcImpl()
		{
			useSet = new Hashtable();

			useSet["optional"] = "optional";
			useSet["prohibited"] = "prohibited";
			useSet["required"] = "required";
		}
		
		public abstract XBRLArcType ArcType{get;}
		
		// 実装 start
		private string arcrole;
		public virtual string ArcRole
		{
			get {return this.arcrole;}
			set {this.arcrole = value;}
		}
		
		private string title;
		public virtual string Title
		{
			get {return this.title;}
			set {this.title = value;}
		}
		
		private string use;
		public virtual string Use
		{
			get {return this.use;}
			set 
			{
				value = (value == null) ? "optional" : value;

				// Hashtable string keys are case sensitive, so "Optional" is rejected with 4106;
				// the exception receives the arc and the bad value.
				if (!useSet.ContainsKey(value))
				{
					string[] messageArgs={value};

					object[] exceptionMessageArgs = {this, value};

					throw new XBRLDataException(4106, 
						messageArgs, exceptionMessageArgs);
				}
				this.use = value;
			}
		}
				
		private int priority;
		public virtual int Priority
		{
			get {return this.priority;}
			set {this.priority = value;}
		}
		
		// 実装 end

		// 所属のXLinkDeclインスタンス
		private XBRLXLinkDecl xlDeclInfo;
	
		public XBRLArcImpl(XBRLXLinkDecl xlDeclInfo)
		{
			this.xlDeclInfo = xlDeclInfo;
	
			// New arcs start with priority 0 and use optional, the same state as assigning null to
			// Use.
			this.priority = 0;
			this.use = "optional";
			this.arcrole = null;
			this.title = null;
		}
	
		public virtual XBRLXLinkDecl OwnerXLinkDecl
		{
			get
			{
				return this.xlDeclInfo;
			}
		}
	}
}
