/*
 * Location test that matches only locations whose qualified name contains a colon and whose
 * namespace URI equals the stored one. Unprefixed names compare against null and never match.
 */
using System;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class LTestNamespacePrefix : AbstractLocationTest
	{
		//Attributes
		//##########
		private short principalNodeType;
		private string namespaceURI;
		internal override short LocationTestKind
		{
			get{return LocationTest.LTEST_KIND_NSPREFIX;}
		}
		//Constructors
		//############
		public LTestNamespacePrefix(short principalNodeType, String namespaceURI)
		{
			this.principalNodeType=principalNodeType;
			this.namespaceURI=namespaceURI;
		}

		//Methods
		//#######
		public override bool equals(Location.Location testLocation)
		{
			String qName=testLocation.QName;
			String testNamespaceURI=(null!=qName && qName.IndexOf(':')>=0)?testLocation.NamespaceURI:null;
			return namespaceURI.Equals(testNamespaceURI);
		}
	}
}
