/*
 * Holds one link: an arc, an optional counter arc, its source and destination locators, and the
 * link data that built it. The constructor accepts the parts only when all of them belong to the
 * arc's XLink declaration and a counter arc, when given, has the arc's type. There are no setters,
 * so the values stay fixed after construction.
 */
using System;
using com.pelvitia.xml.xbrl.datamodel.common;


namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	[Serializable]
	public sealed class LinkInformationImpl : LinkInformation
	{
		private XBRLArc arcInfo;
		private XBRLArc cArcInfo;
		private XBRLLocator srcLocInfo;
		private XBRLLocator destLocInfo;
		
		private LinkData linkData;
				
		public XBRLArc Arc
		{
			get {return this.arcInfo;}
		}
		
		public XBRLArc CounterArc
		{
			get {return this.cArcInfo;}
		}

		public XBRLLocator SrcLocator
		{
			get {return this.srcLocInfo;}
		}
		
		public XBRLLocator DestLocator
		{
			get {return this.destLocInfo;}
		}

		public LinkData OwnerLinkData
		{
			get{return this.linkData;}			
		}

		/// <summary>
		/// コンストラクターです。指定されたパラメータを設定します。
		/// </summary>
		/// <param name="arcInfo">XBRLArcオブジェクト</param> 
		/// <param name="cArcInfo">カウンタアーク用XBRLArcオブジェクト</param> 
		/// <param name="srcLocInfo">始点XBRLLocatorオブジェクト</param> 
		/// <param name="destLocInfo">終点XBRLLocatorオブジェクト</param> 
		/// <param name="linkData">LinkDataオブジェクト</param>
		public LinkInformationImpl(
			XBRLArc arcInfo, 
			XBRLArc cArcInfo,
			XBRLLocator srcLocInfo,
			XBRLLocator destLocInfo,
			LinkData linkData)
		{
			//各アークが同じXLinkDecl配下のアークであるかどうかのチェックを行う
			//同じXLinkDeclの配下でない場合はデータ不良エラー
			//カウンタアークは指定されていない場合があるので、注意すること
			XBRLXLinkDecl xlDecl = arcInfo.OwnerXLinkDecl;
			// Because && binds tighter than ||, a null counter arc skips only its own test, and
			// both locators are always compared with the arc's declaration.
			if (cArcInfo != null && cArcInfo.OwnerXLinkDecl != xlDecl
				|| (srcLocInfo.OwnerXLinkDecl != xlDecl)
				|| (destLocInfo.OwnerXLinkDecl != xlDecl))
			{
				throw new XBRLDataException(12290, null, null);
			}

			//カウンタアークを指定した場合は、指定されたアークと同じアークタイプかどうかの
			//チェックを行う。違う場合はデータ不良エラー
			XBRLArcType arcType = arcInfo.ArcType;
			// Types are compared only after the declaration check passes, so a counter arc from
			// another declaration is reported as 12290, not 12292.
			if (cArcInfo != null && cArcInfo.ArcType != arcType)
			{
				throw new XBRLDataException(12292, null, null);
			}

			//本クラスはimmutableなので、チェックOKになったらメンバー変数に代入
			this.arcInfo = arcInfo;
			this.cArcInfo = cArcInfo;
			this.srcLocInfo = srcLocInfo;
			this.destLocInfo = destLocInfo;
			this.linkData = linkData;
		}
	}
}
