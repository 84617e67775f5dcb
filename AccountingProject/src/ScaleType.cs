/*
 * Nine scale choices; None is 0, the rest run 1 to 8 in order.
 */
namespace AccountingProject
{
	public enum ScaleType
	{
		None,
		NoTFT,
		TFTWithLoading,
		Foriegn,
		NoTFN,
		FullMedicare,
		HalfMedicare,
		TFTNoLoading,
		NoTFNNoneResident
	}
}
