/*
 * Holds two arc role URIs, element to label and label to element, read through properties of an
 * instance whose constructor does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
	/// <summary>
	/// CLabelArc_Fields 
	/// </summary>
	[Guid("E60B4560-3D93-39F0-9ED3-3FD0A57EB913")]
	public sealed class CLabelArc_Fields
	{
		public CLabelArc_Fields(){}
		public String ARC_ROLE_ELEMENT_LABEL 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/element-label";
			}
		}
		public String ARC_ROLE_LABEL_ELEMENT 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/label-element";
			}
		}

	}
}
