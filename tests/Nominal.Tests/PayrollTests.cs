using System;
using AccountingProject;
using Xunit;

namespace Nominal.Tests
{
    public class PayrollTests
    {
        [Fact]
        public void ForeignResidentTopRateIn2014To2015()
        {
            // 2014-15 scale 3 at 3461 a week and above: 0.47 x - 415.3846, so 4000.99 gives 1465.
            Assert.Equal(1465m, new TaxCalculator(new DateTime(2014, 7, 1)).calculateWeeklyWitholding(ScaleType.Foriegn, 4000m, false, false));
        }

        [Fact]
        public void HalfMedicareShadeInIn2011To2012()
        {
            // 2011-12 scale 6 from 705 to 713 a week: 0.378 x - 187.9593, so 705.99 gives 79.
            Assert.Equal(79m, new TaxCalculator(new DateTime(2011, 7, 1)).calculateWeeklyWitholding(ScaleType.HalfMedicare, 705m, false, false));
        }
    }
}
