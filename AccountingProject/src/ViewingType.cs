/*
 * Internal viewing modes; view aliases preview at 0, the others run 1 to 4.
 */
namespace AccountingProject
{
	internal enum ViewingType
	{
		preview,
		edit,
		email,
		googleDocs,
		print,
		view = preview
	}
}
