/*
 * Declares the five conversions that every convertible expression supports, each giving a view of
 * the same expression as a string, boolean, variant, item-sequence or number expression.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	public abstract class ConvertibleExpr
	{
		public abstract ConvertibleStringExpr makeStringExpr();
		public abstract ConvertibleBooleanExpr makeBooleanExpr();
		public abstract ConvertibleVariantExpr makeVariantExpr();
		public abstract ConvertibleItemIteratorExpr makeItemIteratorExpr();
		public abstract NumberExpr makeNumberExpr();
	}
}
