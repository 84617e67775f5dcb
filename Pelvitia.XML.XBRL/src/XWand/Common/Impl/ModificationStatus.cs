/*
 * Contract for reading and setting a modified flag, either plainly or together with a SetSupport
 * argument.
 */
using Pelvitia.XML.XBRL.Support;
namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
	public interface ModificationStatus {
		bool isModified();
		bool isModified(SetSupport procSet);
		void setModified(bool modified);
		void setModified(bool modified,SetSupport procSet);
	}
}
