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
    }
}
