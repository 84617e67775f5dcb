/*
 * Internal period values numbered 0 to 4, with total declared after the other four.
 */
namespace AccountingProject
{
	internal enum periodType
	{
		to30,
		to60,
		to90,
		more90,
		total
	}
}
