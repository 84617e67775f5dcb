/*
 * Four states; None is 0 and so the default of an unset value.
 */
using System;

namespace AccountingProject
{
	public enum MartialType
	{
		None,
		Married,
		Single,
		Divorced
	}
}
