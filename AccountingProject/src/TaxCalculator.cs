/*
 * Computes rounded withholding amounts from a weekly earnings figure, using piecewise-linear
 * tables chosen once, when the object is built. The constructor matches a date to one 1 July–30
 * June range and runs that range's loaders, which append Threshold entries to the scale lists. The
 * fortnightly, monthly and quarterly methods each turn their amount into a whole weekly figure
 * plus 0.99, call calculateWeeklyWitholding, and scale the weekly result back up.
 * calculateWeeklyWitholding picks a list from the ScaleType and the HELP and SFSS flags.
 * calculateWeeklyByScale then finds the matching entry and returns a×weekly−b rounded. The lists
 * are written only during construction and are only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AccountingProject
{
    /// <summary>
    /// Each instance holds the tables of one date range only, and nothing reloads or switches them
    /// later, so a different range needs a new instance.
    /// </summary>
    class TaxCalculator
    {
        //threshold list
        List<Threshold> scale1 = new List<Threshold>();
        /// <summary>
        /// Base lists, used when HELP and SFSS are both false. scale4 is never searched:
        /// calculateWeeklyWitholding reads it only at index 0 and 1, so it must hold at least two
        /// entries before a NoTFN or NoTFNNoneResident lookup. Any other list left empty by the
        /// chosen loader makes calculateWeeklyByScale return 0.
        /// </summary>
        List<Threshold> scale2 = new List<Threshold>();
        List<Threshold> scale3 = new List<Threshold>();
        List<Threshold> scale4 = new List<Threshold>();
        List<Threshold> scale5 = new List<Threshold>();
        List<Threshold> scale6 = new List<Threshold>();
        /// <summary>
        /// Only the 2010–11 and 2011–12 base loaders add entries to scale7.
        /// </summary>
        List<Threshold> scale7 = new List<Threshold>();

        /// <summary>
        /// Lists chosen when HELP is true and SFSS is false. Only loadScalesHELP20102011 fills
        /// them, so for any other date range they stay empty and lookups through them return 0.
        /// There is no scale4 counterpart.
        /// </summary>
        List<Threshold> scale1H = new List<Threshold>();
        List<Threshold> scale2H = new List<Threshold>();
        List<Threshold> scale3H = new List<Threshold>();
        List<Threshold> scale5H = new List<Threshold>();
        List<Threshold> scale6H = new List<Threshold>();
        List<Threshold> scale7H = new List<Threshold>();

        /// <summary>
        /// Lists chosen when SFSS is true and HELP is false. Only loadScalesSFSS20102011 fills
        /// them; for other ranges they stay empty and lookups return 0.
        /// </summary>
        List<Threshold> scale1S = new List<Threshold>();
        List<Threshold> scale2S = new List<Threshold>();
        List<Threshold> scale3S = new List<Threshold>();
        List<Threshold> scale5S = new List<Threshold>();
        List<Threshold> scale6S = new List<Threshold>();
        List<Threshold> scale7S = new List<Threshold>();

        /// <summary>
        /// Lists chosen when HELP and SFSS are both true. Only loadScalesSFSSHELP20102011 fills
        /// them, so outside 2010–11 the combined case returns 0 as well.
        /// </summary>
        List<Threshold> scale1SH = new List<Threshold>();
        List<Threshold> scale2SH = new List<Threshold>();
        List<Threshold> scale3SH = new List<Threshold>();
        List<Threshold> scale5SH = new List<Threshold>();
        List<Threshold> scale6SH = new List<Threshold>();
        List<Threshold> scale7SH = new List<Threshold>();
 
        

         /// <summary>
         /// Picks the loaders from the date. The ranges do not overlap, so at most one branch runs
         /// and each list is filled once. The loaders only append, so a second run would add
         /// duplicate entries after the first set. A date outside every range runs no loader and
         /// leaves every list empty.
         /// </summary>
         public TaxCalculator(DateTime check)
        {
            if (check >= new DateTime(2010, 7, 1) && check <= new DateTime(2011, 6, 30))
            {
                // The 2010–11 range is the only one that fills the H, S and SH lists. These four
                // calls touch disjoint sets of lists, so their order does not matter.
                loadScales20102011();
                loadScalesHELP20102011();
                loadScalesSFSS20102011();
                loadScalesSFSSHELP20102011();
            }
            else if (check >= new DateTime(2011, 7, 1) && check <= new DateTime(2012, 6, 30))
            {
                // Fills scale1 to scale7, including both scale4 entries, but none of the
                // flag-specific lists.
                loadScales20112012();
            }
            else if (check >= new DateTime(2012, 7, 1) && check <= new DateTime(2013, 6, 30))
            {
                // Fills scale1 to scale6 only. The flag-specific lists stay empty, so any call
                // with HELP or SFSS set returns 0 for this range.
                loadScales20122013();
            }
            else if (check >= new DateTime(2013, 7, 1) && check <= new DateTime(2014, 6, 30))
            {
                // Same lists as the 2012–13 range, filled by a method that adds identical entries.
                loadScales20132014();
            }
            else if (check >= new DateTime(2014, 7, 1) && check <= new DateTime(2015, 6, 30))
            {
                // Fills scale1 to scale6 only, with the flag-specific lists left empty as in the
                // other later ranges.
                loadScales20142015();
            } 
        }

        /// <summary>
        /// Fills scale1H, scale2H, scale3H, scale5H, scale6H and scale7H. Within each list the
        /// entries are added in ascending order of their first number, which is the order
        /// calculateWeeklyByScale walks them. Each list ends with two entries that share that
        /// number, and the lookup handles the last entry on its own before it scans the rest.
        /// </summary>
        private void loadScalesHELP20102011()
        {
            //scale 1 HELP
            scale1H.Add(new Threshold(259, 0.1650, 0.1650));
            // The low entries here repeat entries of the matching base, S and SH lists, because
            // each list is searched on its own. An edit to a shared entry has to be copied into
            // every list that holds it.
            scale1H.Add(new Threshold(394, 0.2204, 14.3827));
            scale1H.Add(new Threshold(546, 0.3350, 59.5615));
            scale1H.Add(new Threshold(644, 0.3750, 59.5615));
            scale1H.Add(new Threshold(743, 0.3800, 59.5615));
            scale1H.Add(new Threshold(798, 0.3850, 59.5615));
            scale1H.Add(new Threshold(882, 0.3900, 59.5615));
            scale1H.Add(new Threshold(980, 0.3950, 59.5615));
            scale1H.Add(new Threshold(982, 0.3750, 39.9462));
            scale1H.Add(new Threshold(1050, 0.3800, 39.9462));
            scale1H.Add(new Threshold(1187, 0.3850, 39.9462));
            scale1H.Add(new Threshold(1221, 0.3900, 39.9462));
            scale1H.Add(new Threshold(1286, 0.4600, 125.4269));
            scale1H.Add(new Threshold(3144, 0.4650, 125.4269));
            scale1H.Add(new Threshold(3144, 0.5450, 376.9654));

            // scale 2 HELP
            scale2H.Add(new Threshold(205, 0.0000, 0.0000));
            // As in scale1H, the order of these lines is the search order; inserting an entry out
            // of ascending order would make the first-match scan stop at the wrong entry.
            scale2H.Add(new Threshold(352, 0.1513, 31.1538));
            scale2H.Add(new Threshold(414, 0.2522, 66.7077));
            scale2H.Add(new Threshold(571, 0.1664, 31.1548));
            scale2H.Add(new Threshold(705, 0.1866, 42.6933));
            scale2H.Add(new Threshold(863, 0.3350, 147.3625));
            scale2H.Add(new Threshold(962, 0.3750, 147.3625));
            scale2H.Add(new Threshold(1060, 0.3800, 147.3625));
            scale2H.Add(new Threshold(1116, 0.3850, 147.3625));
            scale2H.Add(new Threshold(1199, 0.3900, 147.3625));
            scale2H.Add(new Threshold(1291, 0.3950, 147.3625));
            scale2H.Add(new Threshold(1299, 0.3750, 121.5240));
            scale2H.Add(new Threshold(1367, 0.3800, 121.5240));
            scale2H.Add(new Threshold(1505, 0.3850, 121.5240));
            scale2H.Add(new Threshold(1532, 0.3900, 121.5240));
            scale2H.Add(new Threshold(1604, 0.4600, 228.7856));
            scale2H.Add(new Threshold(3455, 0.4650, 228.7856));
            scale2H.Add(new Threshold(3455, 0.5450, 505.2163));

            // scale 3 HELP
            scale3H.Add(new Threshold(711, 0.2900, 0.2900));
            // scale3H is the list chosen for ScaleType.Foriegn when only HELP is set.
            scale3H.Add(new Threshold(863, 0.3000, 7.1154));
            scale3H.Add(new Threshold(962, 0.3400, 7.1154));
            scale3H.Add(new Threshold(1060, 0.3450, 7.1154));
            scale3H.Add(new Threshold(1116, 0.3500, 7.1154));
            scale3H.Add(new Threshold(1199, 0.3550, 7.1154));
            scale3H.Add(new Threshold(1299, 0.3600, 7.1154));
            scale3H.Add(new Threshold(1367, 0.3650, 7.1154));
            scale3H.Add(new Threshold(1505, 0.3700, 7.1154));
            scale3H.Add(new Threshold(1538, 0.3750, 7.1154));
            scale3H.Add(new Threshold(1604, 0.4450, 114.8077));
            scale3H.Add(new Threshold(3461, 0.4500, 114.8077));
            scale3H.Add(new Threshold(3461, 0.5300, 391.7308));

            // scale 5 HELP
            scale5H.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.FullMedicare when only HELP is set.
            scale5H.Add(new Threshold(571, 0.1513, 31.1538));
            scale5H.Add(new Threshold(705, 0.1715, 42.6923));
            scale5H.Add(new Threshold(863, 0.3200, 147.4538));
            scale5H.Add(new Threshold(962, 0.3600, 147.4538));
            scale5H.Add(new Threshold(1060, 0.3650, 147.4538));
            scale5H.Add(new Threshold(1116, 0.3700, 147.4538));
            scale5H.Add(new Threshold(1199, 0.3750, 147.4538));
            scale5H.Add(new Threshold(1291, 0.3800, 147.4538));
            scale5H.Add(new Threshold(1299, 0.3600, 121.6154));
            scale5H.Add(new Threshold(1367, 0.3650, 121.6154));
            scale5H.Add(new Threshold(1505, 0.3700, 121.6154));
            scale5H.Add(new Threshold(1532, 0.3750, 121.6154));
            scale5H.Add(new Threshold(1604, 0.4450, 228.8769));
            scale5H.Add(new Threshold(3455, 0.4500, 228.8769));
            scale5H.Add(new Threshold(3455, 0.5300, 505.3077));

            // scale 6 HELP
            scale6H.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.HalfMedicare when only HELP is set.
            scale6H.Add(new Threshold(571, 0.1513, 31.1538));
            scale6H.Add(new Threshold(594, 0.1715, 42.6923));
            scale6H.Add(new Threshold(699, 0.2219, 72.6885));
            scale6H.Add(new Threshold(705, 0.1790, 42.6925));
            scale6H.Add(new Threshold(863, 0.3275, 147.4078));
            scale6H.Add(new Threshold(962, 0.3675, 147.4078));
            scale6H.Add(new Threshold(1060, 0.3725, 147.4078));
            scale6H.Add(new Threshold(1116, 0.3775, 147.4078));
            scale6H.Add(new Threshold(1199, 0.3825, 147.4078));
            scale6H.Add(new Threshold(1291, 0.3875, 147.4078));
            scale6H.Add(new Threshold(1299, 0.3675, 121.5694));
            scale6H.Add(new Threshold(1367, 0.3725, 121.5694));
            scale6H.Add(new Threshold(1505, 0.3775, 121.5694));
            scale6H.Add(new Threshold(1532, 0.3825, 121.5694));
            scale6H.Add(new Threshold(1604, 0.4525, 228.8309));
            scale6H.Add(new Threshold(3455, 0.4575, 228.8309));
            scale6H.Add(new Threshold(3455, 0.5375, 505.2617));

            // scale 7 Special HELP
            scale7H.Add(new Threshold(207, 0.0000, 0.0000));
            // No ScaleType case in calculateWeeklyWitholding picks scale7H.
            scale7H.Add(new Threshold(355, 0.1500, 31.1538));
            scale7H.Add(new Threshold(418, 0.2500, 66.7077));
            scale7H.Add(new Threshold(576, 0.1650, 31.1548));
            scale7H.Add(new Threshold(711, 0.1850, 42.6933));
            scale7H.Add(new Threshold(863, 0.3350, 149.4240));
            scale7H.Add(new Threshold(962, 0.3750, 149.4240));
            scale7H.Add(new Threshold(1060, 0.3800, 149.4240));
            scale7H.Add(new Threshold(1116, 0.3850, 149.4240));
            scale7H.Add(new Threshold(1199, 0.3900, 149.4240));
            scale7H.Add(new Threshold(1298, 0.3950, 149.4240));
            scale7H.Add(new Threshold(1299, 0.3750, 123.4625));
            scale7H.Add(new Threshold(1367, 0.3800, 123.4625));
            scale7H.Add(new Threshold(1505, 0.3850, 123.4625));
            scale7H.Add(new Threshold(1538, 0.3900, 123.4625));
            scale7H.Add(new Threshold(1604, 0.4600, 231.1548));
            scale7H.Add(new Threshold(3461, 0.4650, 231.1548));
            scale7H.Add(new Threshold(3461, 0.5450, 508.0779));
        }

        /// <summary>
        /// Same layout as the HELP loader but with fewer entries in the middle ranges. These lists
        /// are read only when SFSS is true and HELP is false, and no scale4S list exists.
        /// </summary>
        private void loadScalesSFSS20102011()
        {
            //scale 1 SFSS
            scale1S.Add(new Threshold(259, 0.1650, 0.1650));
            // Each list keeps ascending order and ends with two entries sharing their first
            // number, like the other loaders.
            scale1S.Add(new Threshold(394, 0.2204, 14.3827));
            scale1S.Add(new Threshold(546, 0.3350, 59.5615));
            scale1S.Add(new Threshold(743, 0.3550, 59.5615));
            scale1S.Add(new Threshold(980, 0.3650, 59.5615));
            scale1S.Add(new Threshold(1187, 0.3450, 39.9462));
            scale1S.Add(new Threshold(1221, 0.3550, 39.9462));
            scale1S.Add(new Threshold(3144, 0.4250, 125.4269));
            scale1S.Add(new Threshold(3144, 0.5050, 376.9654));

            // scale 2 SFSS
            scale2S.Add(new Threshold(205, 0.0000, 0.0000));
            // The first five entries match scale2H and scale2SH, so shared entries must be edited
            // in all three.
            scale2S.Add(new Threshold(352, 0.1513, 31.1538));
            scale2S.Add(new Threshold(414, 0.2522, 66.7077));
            scale2S.Add(new Threshold(571, 0.1664, 31.1548));
            scale2S.Add(new Threshold(705, 0.1866, 42.6933));
            scale2S.Add(new Threshold(863, 0.3350, 147.3625));
            scale2S.Add(new Threshold(1060, 0.3550, 147.3625));
            scale2S.Add(new Threshold(1291, 0.3650, 147.3625));
            scale2S.Add(new Threshold(1505, 0.3450, 121.5240));
            scale2S.Add(new Threshold(1532, 0.3550, 121.5240));
            scale2S.Add(new Threshold(3455, 0.4250, 228.7856));
            scale2S.Add(new Threshold(3455, 0.5050, 505.2163));

            // scale 3 SFSS
            scale3S.Add(new Threshold(711, 0.2900, 0.2900));
            // Chosen for ScaleType.Foriegn when only SFSS is set.
            scale3S.Add(new Threshold(863, 0.3000, 7.1154));
            scale3S.Add(new Threshold(1060, 0.3200, 7.1154));
            scale3S.Add(new Threshold(1505, 0.3300, 7.1154));
            scale3S.Add(new Threshold(1538, 0.3400, 7.1154));
            scale3S.Add(new Threshold(3461, 0.4100, 114.8077));
            scale3S.Add(new Threshold(3461, 0.4900, 391.7308));

            // scale 5 SFSS
            scale5S.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.FullMedicare when only SFSS is set.
            scale5S.Add(new Threshold(571, 0.1513, 31.1538));
            scale5S.Add(new Threshold(705, 0.1715, 42.6923));
            scale5S.Add(new Threshold(863, 0.3200, 147.4538));
            scale5S.Add(new Threshold(1060, 0.3400, 147.4538));
            scale5S.Add(new Threshold(1291, 0.3500, 147.4538));
            scale5S.Add(new Threshold(1505, 0.3300, 121.6154));
            scale5S.Add(new Threshold(1532, 0.3400, 121.6154));
            scale5S.Add(new Threshold(3455, 0.4100, 228.8769));
            scale5S.Add(new Threshold(3455, 0.4900, 505.3077));

            // scale 6 SFSS
            scale6S.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.HalfMedicare when only SFSS is set.
            scale6S.Add(new Threshold(571, 0.1513, 31.1538));
            scale6S.Add(new Threshold(594, 0.1715, 42.6923));
            scale6S.Add(new Threshold(699, 0.2219, 72.6885));
            scale6S.Add(new Threshold(705, 0.1790, 42.6925));
            scale6S.Add(new Threshold(863, 0.3275, 147.4078));
            scale6S.Add(new Threshold(1060, 0.3475, 147.4078));
            scale6S.Add(new Threshold(1291, 0.3575, 147.4078));
            scale6S.Add(new Threshold(1505, 0.3375, 121.5694));
            scale6S.Add(new Threshold(1532, 0.3475, 121.5694));
            scale6S.Add(new Threshold(3455, 0.4175, 228.8309));
            scale6S.Add(new Threshold(3455, 0.4975, 505.2617));

            // scale 7 Special SFSS
            scale7S.Add(new Threshold(207, 0.0000, 0.0000));
            scale7S.Add(new Threshold(355, 0.1500, 31.1538));
            scale7S.Add(new Threshold(418, 0.2500, 66.7077));
            scale7S.Add(new Threshold(576, 0.1650, 31.1548));
            scale7S.Add(new Threshold(711, 0.1850, 42.6933));
            scale7S.Add(new Threshold(863, 0.3350, 149.4240));
            scale7S.Add(new Threshold(1060, 0.3550, 149.4240));
            scale7S.Add(new Threshold(1298, 0.3650, 149.4240));
            scale7S.Add(new Threshold(1505, 0.3450, 123.4625));
            scale7S.Add(new Threshold(1538, 0.3550, 123.4625));
            scale7S.Add(new Threshold(3461, 0.4250, 231.1548));
            scale7S.Add(new Threshold(3461, 0.5050, 508.0779));
        }

        /// <summary>
        /// Fills the lists read when HELP and SFSS are both true. Each has the same first numbers
        /// as its H counterpart, so a new step added to one of the two usually means adding a step
        /// at the same place in the other.
        /// </summary>
        private void loadScalesSFSSHELP20102011()
        {
            //scale 1 SFSS HELP
            scale1SH.Add(new Threshold(259, 0.1650, 0.1650));
            // Ascending order within the list is again the lookup order.
            scale1SH.Add(new Threshold(394, 0.2204, 14.3827));
            scale1SH.Add(new Threshold(546, 0.3350, 59.5615));
            scale1SH.Add(new Threshold(644, 0.3950, 59.5615));
            scale1SH.Add(new Threshold(743, 0.4000, 59.5615));
            scale1SH.Add(new Threshold(798, 0.4150, 59.5615));
            scale1SH.Add(new Threshold(882, 0.4200, 59.5615));
            scale1SH.Add(new Threshold(980, 0.4250, 59.5615));
            scale1SH.Add(new Threshold(982, 0.4050, 39.9462));
            scale1SH.Add(new Threshold(1050, 0.4100, 39.9462));
            scale1SH.Add(new Threshold(1187, 0.4150, 39.9462));
            scale1SH.Add(new Threshold(1221, 0.4300, 39.9462));
            scale1SH.Add(new Threshold(1286, 0.5000, 125.4269));
            scale1SH.Add(new Threshold(3144, 0.5050, 125.4269));
            scale1SH.Add(new Threshold(3144, 0.5850, 376.9654));

            // scale 2 SFSS HELP
            scale2SH.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for both TFT scale types when both flags are set.
            scale2SH.Add(new Threshold(352, 0.1513, 31.1538));
            scale2SH.Add(new Threshold(414, 0.2522, 66.7077));
            scale2SH.Add(new Threshold(571, 0.1664, 31.1548));
            scale2SH.Add(new Threshold(705, 0.1866, 42.6933));
            scale2SH.Add(new Threshold(863, 0.3350, 147.3625));
            scale2SH.Add(new Threshold(962, 0.3950, 147.3625));
            scale2SH.Add(new Threshold(1060, 0.4000, 147.3625));
            scale2SH.Add(new Threshold(1116, 0.4150, 147.3625));
            scale2SH.Add(new Threshold(1199, 0.4200, 147.3625));
            scale2SH.Add(new Threshold(1291, 0.4250, 147.3625));
            scale2SH.Add(new Threshold(1299, 0.4050, 121.5240));
            scale2SH.Add(new Threshold(1367, 0.4100, 121.5240));
            scale2SH.Add(new Threshold(1505, 0.4150, 121.5240));
            scale2SH.Add(new Threshold(1532, 0.4300, 121.5240));
            scale2SH.Add(new Threshold(1604, 0.5000, 228.7856));
            scale2SH.Add(new Threshold(3455, 0.5050, 228.7856));
            scale2SH.Add(new Threshold(3455, 0.5850, 505.2163));

            // scale 3 SFSS HELP
            scale3SH.Add(new Threshold(711, 0.2900, 0.2900));
            // Chosen for ScaleType.Foriegn when both flags are set.
            scale3SH.Add(new Threshold(863, 0.3000, 7.1154));
            scale3SH.Add(new Threshold(962, 0.3600, 7.1154));
            scale3SH.Add(new Threshold(1060, 0.3650, 7.1154));
            scale3SH.Add(new Threshold(1116, 0.3800, 7.1154));
            scale3SH.Add(new Threshold(1199, 0.3850, 7.1154));
            scale3SH.Add(new Threshold(1299, 0.3900, 7.1154));
            scale3SH.Add(new Threshold(1367, 0.3950, 7.1154));
            scale3SH.Add(new Threshold(1505, 0.4000, 7.1154));
            scale3SH.Add(new Threshold(1538, 0.4150, 7.1154));
            scale3SH.Add(new Threshold(1604, 0.4850, 114.8077));
            scale3SH.Add(new Threshold(3461, 0.4900, 114.8077));
            scale3SH.Add(new Threshold(3461, 0.5700, 391.7308));

            // scale 5 SFSS HELP
            scale5SH.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.FullMedicare when both flags are set.
            scale5SH.Add(new Threshold(571, 0.1513, 31.1538));
            scale5SH.Add(new Threshold(705, 0.1715, 42.6923));
            scale5SH.Add(new Threshold(863, 0.3200, 147.4538));
            scale5SH.Add(new Threshold(962, 0.3800, 147.4538));
            scale5SH.Add(new Threshold(1060, 0.3850, 147.4538));
            scale5SH.Add(new Threshold(1116, 0.4000, 147.4538));
            scale5SH.Add(new Threshold(1199, 0.4050, 147.4538));
            scale5SH.Add(new Threshold(1291, 0.4100, 147.4538));
            scale5SH.Add(new Threshold(1299, 0.3900, 121.6154));
            scale5SH.Add(new Threshold(1367, 0.3950, 121.6154));
            scale5SH.Add(new Threshold(1505, 0.4000, 121.6154));
            scale5SH.Add(new Threshold(1532, 0.4150, 121.6154));
            scale5SH.Add(new Threshold(1604, 0.4850, 228.8769));
            scale5SH.Add(new Threshold(3455, 0.4900, 228.8769));
            scale5SH.Add(new Threshold(3455, 0.5700, 505.3077));

            // scale 6 SFSS HELP
            scale6SH.Add(new Threshold(205, 0.0000, 0.0000));
            // Chosen for ScaleType.HalfMedicare when both flags are set.
            scale6SH.Add(new Threshold(571, 0.1513, 31.1538));
            scale6SH.Add(new Threshold(594, 0.1715, 42.6923));
            scale6SH.Add(new Threshold(699, 0.2219, 72.6885));
            scale6SH.Add(new Threshold(705, 0.1790, 42.6925));
            scale6SH.Add(new Threshold(863, 0.3275, 147.4078));
            scale6SH.Add(new Threshold(962, 0.3875, 147.4078));
            scale6SH.Add(new Threshold(1060, 0.3925, 147.4078));
            scale6SH.Add(new Threshold(1116, 0.4075, 147.4078));
            scale6SH.Add(new Threshold(1199, 0.4125, 147.4078));
            scale6SH.Add(new Threshold(1291, 0.4175, 147.4078));
            scale6SH.Add(new Threshold(1299, 0.3975, 121.5694));
            scale6SH.Add(new Threshold(1367, 0.4025, 121.5694));
            scale6SH.Add(new Threshold(1505, 0.4075, 121.5694));
            scale6SH.Add(new Threshold(1532, 0.4225, 121.5694));
            scale6SH.Add(new Threshold(1604, 0.4925, 228.8309));
            scale6SH.Add(new Threshold(3455, 0.4975, 228.8309));
            scale6SH.Add(new Threshold(3455, 0.5775, 505.2617));

            // scale 7 SFSS HELP
            scale7SH.Add(new Threshold(207, 0.0000, 0.0000));
            scale7SH.Add(new Threshold(355, 0.1500, 31.1538));
            scale7SH.Add(new Threshold(418, 0.2500, 66.7077));
            scale7SH.Add(new Threshold(576, 0.1650, 31.1548));
            scale7SH.Add(new Threshold(711, 0.1850, 42.6933));
            scale7SH.Add(new Threshold(863, 0.3350, 149.4240));
            scale7SH.Add(new Threshold(962, 0.3950, 149.4240));
            scale7SH.Add(new Threshold(1060, 0.4000, 149.4240));
            scale7SH.Add(new Threshold(1116, 0.4150, 149.4240));
            scale7SH.Add(new Threshold(1199, 0.4200, 149.4240));
            scale7SH.Add(new Threshold(1298, 0.4250, 149.4240));
            scale7SH.Add(new Threshold(1299, 0.4050, 123.4625));
            scale7SH.Add(new Threshold(1367, 0.4100, 123.4625));
            scale7SH.Add(new Threshold(1505, 0.4150, 123.4625));
            scale7SH.Add(new Threshold(1538, 0.4300, 123.4625));
            scale7SH.Add(new Threshold(1604, 0.5000, 231.1548));
            scale7SH.Add(new Threshold(3461, 0.5050, 231.1548));
            scale7SH.Add(new Threshold(3461, 0.5850, 508.0779));
        }

        /// <summary>
        /// Fills the base lists for the 2011–12 range, including scale7 and the two scale4 entries.
        /// It adds nothing to the H, S or SH lists.
        /// </summary>
        private void loadScales20112012()
        {
            //scale 1
            scale1.Add(new Threshold(259, 0.1650, 0.1650));
            // Entries are appended in ascending order of their first number, and the list ends
            // with two entries sharing that number, as the lookup expects.
            scale1.Add(new Threshold(394, 0.2284, 16.4596));
            scale1.Add(new Threshold(644, 0.3430, 61.6385));
            scale1.Add(new Threshold(980, 0.3480, 64.8596));
            scale1.Add(new Threshold(1221, 0.3200, 37.3981));
            scale1.Add(new Threshold(1605, 0.3900, 122.8788));
            scale1.Add(new Threshold(3144, 0.3950, 130.9077));
            scale1.Add(new Threshold(3144, 0.4750, 382.4462));

            // scale 2
            scale2.Add(new Threshold(244, 0.0000, 0.0000));
            scale2.Add(new Threshold(359, 0.1513, 36.9231));
            scale2.Add(new Threshold(422, 0.2522, 73.1519));
            scale2.Add(new Threshold(571, 0.1664, 36.9239));
            scale2.Add(new Threshold(705, 0.1947, 53.0778));
            scale2.Add(new Threshold(955, 0.3430, 157.6978));
            scale2.Add(new Threshold(1291, 0.3480, 162.4747));
            scale2.Add(new Threshold(1532, 0.3200, 126.3009));
            scale2.Add(new Threshold(1916, 0.3900, 233.5624));
            scale2.Add(new Threshold(3455, 0.3950, 243.1470));
            scale2.Add(new Threshold(3455, 0.4750, 519.5778));

            // scale 3
            scale3.Add(new Threshold(711, 0.2900, 0.2900));
            scale3.Add(new Threshold(961, 0.3000, 7.1154));
            scale3.Add(new Threshold(1538, 0.3050, 11.9231));
            scale3.Add(new Threshold(1923, 0.3750, 119.6154));
            scale3.Add(new Threshold(3461, 0.3800, 129.2308));
            scale3.Add(new Threshold(3461, 0.4600, 406.1538));

            // scale 4
            scale4.Add(new Threshold(1, 0.4650, 0.0000));
            scale4.Add(new Threshold(1, 0.4500, 0.0000));

            // scale 5
            scale5.Add(new Threshold(244, 0.0000, 0.0000));
            scale5.Add(new Threshold(571, 0.1513, 36.9231));
            scale5.Add(new Threshold(705, 0.1796, 53.0769));
            scale5.Add(new Threshold(955, 0.3280, 157.7892));
            scale5.Add(new Threshold(1291, 0.3330, 162.5662));
            scale5.Add(new Threshold(1532, 0.3050, 126.3923));
            scale5.Add(new Threshold(1916, 0.3750, 233.6538));
            scale5.Add(new Threshold(3455, 0.3800, 243.2385));
            scale5.Add(new Threshold(3455, 0.4600, 519.6692));

            // scale 6
            scale6.Add(new Threshold(244, 0.0000, 0.0000));
            scale6.Add(new Threshold(571, 0.1513, 36.9231));
            scale6.Add(new Threshold(606, 0.1796, 53.0769));
            scale6.Add(new Threshold(705, 0.2300, 83.6193));
            scale6.Add(new Threshold(713, 0.3780, 187.9593));
            scale6.Add(new Threshold(955, 0.3355, 157.7892));
            scale6.Add(new Threshold(1291, 0.3405, 162.5662));
            scale6.Add(new Threshold(1532, 0.3125, 126.3923));
            scale6.Add(new Threshold(1916, 0.3825, 233.6538));
            scale6.Add(new Threshold(3455, 0.3875, 243.2385));
            scale6.Add(new Threshold(3455, 0.4675, 519.6692));

            // scale 7
            scale7.Add(new Threshold(246, 0.0000, 0.0000));
            scale7.Add(new Threshold(362, 0.1500, 36.9231));
            scale7.Add(new Threshold(426, 0.2500, 73.1519));
            scale7.Add(new Threshold(576, 0.1650, 36.9239));
            scale7.Add(new Threshold(711, 0.1930, 53.0778));
            scale7.Add(new Threshold(961, 0.3430, 159.8086));
            scale7.Add(new Threshold(1298, 0.3480, 164.6163));
            scale7.Add(new Threshold(1538, 0.3200, 128.2701));
            scale7.Add(new Threshold(1923, 0.3900, 235.9624));
            scale7.Add(new Threshold(3461, 0.3950, 245.5778));
            scale7.Add(new Threshold(3461, 0.4750, 522.5009));
        }

        /// <summary>
        /// Fills scale1 to scale6 for 2012–13, with fewer entries per list than the earlier ranges.
        /// scale7 stays empty for this range.
        /// </summary>
        private void loadScales20122013()
        {
            //scale 1
            scale1.Add(new Threshold(45, 0.1900, 0.1900));
            // Ascending order and a shared first number on the last two entries hold here too.
            scale1.Add(new Threshold(361, 0.2216, 1.4232));
            scale1.Add(new Threshold(932, 0.3427, 45.2055));
            scale1.Add(new Threshold(1188, 0.3400, 42.6890));
            scale1.Add(new Threshold(3111, 0.3850, 96.1698));
            scale1.Add(new Threshold(3111, 0.4650, 345.0928));

            // scale 2
            scale2.Add(new Threshold(355, 0.0000, 0.0000));
            scale2.Add(new Threshold(395, 0.1900, 67.4635));
            scale2.Add(new Threshold(464, 0.2900, 106.9673));
            scale2.Add(new Threshold(711, 0.2050, 67.4636));
            scale2.Add(new Threshold(1282, 0.3427, 165.4424));
            scale2.Add(new Threshold(1538, 0.3400, 161.9809));
            scale2.Add(new Threshold(3461, 0.3850, 231.2116));
            scale2.Add(new Threshold(3461, 0.4650, 508.1347));

            // scale 3 Withholding payment for working holiday makers
            scale3.Add(new Threshold(1538, 0.3250, 0.3250));
            scale3.Add(new Threshold(3461, 0.3700, 69.2308));
            scale3.Add(new Threshold(3461, 0.4500, 346.1538));

            // scale 5
            scale5.Add(new Threshold(355, 0.0000, 0.0000));
            scale5.Add(new Threshold(711, 0.1900, 67.4635));
            scale5.Add(new Threshold(1282, 0.3277, 165.4423));
            scale5.Add(new Threshold(1538, 0.3250, 161.9808));
            scale5.Add(new Threshold(3461, 0.3700, 231.2115));
            scale5.Add(new Threshold(3461, 0.4500, 508.1346));

            // scale 6
            scale6.Add(new Threshold(355, 0.0000, 0.0000));
            scale6.Add(new Threshold(629, 0.1900, 67.4635));
            scale6.Add(new Threshold(711, 0.2400, 98.9471));
            scale6.Add(new Threshold(740, 0.3777, 196.9260));
            scale6.Add(new Threshold(1282, 0.3352, 165.4425));
            scale6.Add(new Threshold(1538, 0.3325, 161.9809));
            scale6.Add(new Threshold(3461, 0.3775, 231.2117));
            scale6.Add(new Threshold(3461, 0.4575, 508.1348));

            // scale 4
            scale4.Add(new Threshold(1, 0.4650, 0.0000));
            scale4.Add(new Threshold(1, 0.4500, 0.0000));
            
        }

        /// <summary>
        /// Adds exactly the same entries as loadScales20122013. The two are separate methods, so an
        /// edit to one range does not reach the other.
        /// </summary>
        private void loadScales20132014()
        {
            //scale 1
            scale1.Add(new Threshold(45, 0.1900, 0.1900));
            // Matches the 2012–13 scale1 entry for entry.
            scale1.Add(new Threshold(361, 0.2216, 1.4232));
            scale1.Add(new Threshold(932, 0.3427, 45.2055));
            scale1.Add(new Threshold(1188, 0.3400, 42.6890));
            scale1.Add(new Threshold(3111, 0.3850, 96.1698));
            scale1.Add(new Threshold(3111, 0.4650, 345.0928));

            // scale 2
            scale2.Add(new Threshold(355, 0.0000, 0.0000));
            scale2.Add(new Threshold(395, 0.1900, 67.4635));
            scale2.Add(new Threshold(464, 0.2900, 106.9673));
            scale2.Add(new Threshold(711, 0.2050, 67.4636));
            scale2.Add(new Threshold(1282, 0.3427, 165.4424));
            scale2.Add(new Threshold(1538, 0.3400, 161.9809));
            scale2.Add(new Threshold(3461, 0.3850, 231.2116));
            scale2.Add(new Threshold(3461, 0.4650, 508.1347));

            // scale 3 Withholding payment for working holiday makers
            scale3.Add(new Threshold(1538, 0.3250, 0.3250));
            scale3.Add(new Threshold(3461, 0.3700, 69.2308));
            scale3.Add(new Threshold(3461, 0.4500, 346.1538));

            // scale 5
            scale5.Add(new Threshold(355, 0.0000, 0.0000));
            scale5.Add(new Threshold(711, 0.1900, 67.4635));
            scale5.Add(new Threshold(1282, 0.3277, 165.4423));
            scale5.Add(new Threshold(1538, 0.3250, 161.9808));
            scale5.Add(new Threshold(3461, 0.3700, 231.2115));
            scale5.Add(new Threshold(3461, 0.4500, 508.1346));

            // scale 6
            scale6.Add(new Threshold(355, 0.0000, 0.0000));
            scale6.Add(new Threshold(629, 0.1900, 67.4635));
            scale6.Add(new Threshold(711, 0.2400, 98.9471));
            scale6.Add(new Threshold(740, 0.3777, 196.9260));
            scale6.Add(new Threshold(1282, 0.3352, 165.4425));
            scale6.Add(new Threshold(1538, 0.3325, 161.9809));
            scale6.Add(new Threshold(3461, 0.3775, 231.2117));
            scale6.Add(new Threshold(3461, 0.4575, 508.1348));

            // scale 4
            scale4.Add(new Threshold(1, 0.4650, 0.0000));
            scale4.Add(new Threshold(1, 0.4500, 0.0000));

        }

        /// <summary>
        /// Fills scale1 to scale6 for 2014–15. The entry counts per list match the 2012–13 loader,
        /// but several values differ.
        /// </summary>
        private void loadScales20142015()
        {
            //scale 1
            scale1.Add(new Threshold(45, 0.1900, 0.1900));
            // Entries must stay in ascending order of their first number for the first-match scan.
            scale1.Add(new Threshold(361, 0.2321, 1.8961));
            scale1.Add(new Threshold(932, 0.3477, 43.6900));
            scale1.Add(new Threshold(1188, 0.3450, 41.1734));
            scale1.Add(new Threshold(3111, 0.3900, 94.6542));
            scale1.Add(new Threshold(3111, 0.4900, 405.8080));

            // scale 2
            scale2.Add(new Threshold(355, 0.0000, 0.0000));
            scale2.Add(new Threshold(395, 0.1900, 67.4635));
            scale2.Add(new Threshold(493, 0.2900, 106.9673));
            scale2.Add(new Threshold(711, 0.2100, 67.4642));
            scale2.Add(new Threshold(1282, 0.3477, 165.4431));
            scale2.Add(new Threshold(1538, 0.3450, 161.9815));
            scale2.Add(new Threshold(3461, 0.3900, 231.2123));
            scale2.Add(new Threshold(3461, 0.4900, 577.3662));

            // scale 3 Withholding payment for working holiday makers
            scale3.Add(new Threshold(1538, 0.3250, 0.3250));
            scale3.Add(new Threshold(3461, 0.3700, 69.2308));
            scale3.Add(new Threshold(3461, 0.4700, 415.3846));

            // scale 5
            scale5.Add(new Threshold(355, 0.0000, 0.0000));
            scale5.Add(new Threshold(711, 0.1900, 67.4635));
            scale5.Add(new Threshold(1282, 0.3277, 165.4423));
            scale5.Add(new Threshold(1538, 0.3250, 161.9808));
            scale5.Add(new Threshold(3461, 0.3700, 231.2115));
            scale5.Add(new Threshold(3461, 0.4700, 577.3654));

            // scale 6
            scale6.Add(new Threshold(355, 0.0000, 0.0000));
            scale6.Add(new Threshold(660, 0.1900, 67.4635));
            scale6.Add(new Threshold(711, 0.2400, 100.5087));
            scale6.Add(new Threshold(826, 0.3777, 198.4875));
            scale6.Add(new Threshold(1282, 0.3377, 165.4429));
            scale6.Add(new Threshold(1538, 0.3350, 161.9813));
            scale6.Add(new Threshold(3461, 0.3800, 231.2121));
            scale6.Add(new Threshold(3461, 0.4800, 577.3660));

            // scale 4
            scale4.Add(new Threshold(1, 0.4900, 0.0000));
            scale4.Add(new Threshold(1, 0.4700, 0.0000));

        }

        /// <summary>
        /// Base lists for 2010–11, including scale7 and scale4. The constructor also runs the three
        /// flag-specific loaders for this range.
        /// </summary>
        private void loadScales20102011()
        {
            //scale 1
            scale1.Add(new Threshold(259, 0.1650, 0.1650));
            // Fewer entries than scale1H, scale1S and scale1SH: the flag-specific lists split the
            // range between the shared low entries and the final pair into more steps.
            scale1.Add(new Threshold(394, 0.2204, 14.3827));
            scale1.Add(new Threshold(980, 0.3350, 59.5615));
            scale1.Add(new Threshold(1221, 0.3150, 39.9462));
            scale1.Add(new Threshold(3144, 0.3850, 125.4269));
            scale1.Add(new Threshold(3144, 0.4650, 376.9654));

            // scale 2
            scale2.Add(new Threshold(205, 0.0000, 0.0000));
            scale2.Add(new Threshold(352, 0.1513, 31.1538));
            scale2.Add(new Threshold(414, 0.2522, 66.7077));
            scale2.Add(new Threshold(571, 0.1664, 31.1548));
            scale2.Add(new Threshold(705, 0.1866, 42.6933));
            scale2.Add(new Threshold(1291, 0.3350, 147.3625));
            scale2.Add(new Threshold(1532, 0.3150, 121.5240));
            scale2.Add(new Threshold(3455, 0.3850, 228.7856));
            scale2.Add(new Threshold(3455, 0.4650, 505.2163));

            // scale 3 Withholding payment for working holiday makers
            scale3.Add(new Threshold(711, 0.2900, 0.2900));
            scale3.Add(new Threshold(1538, 0.3000, 7.1154));
            scale3.Add(new Threshold(3461, 0.3700, 114.8077));
            scale3.Add(new Threshold(3461, 0.4500, 391.7308));

            // scale 5
            scale5.Add(new Threshold(205, 0.0000, 0.0000));
            scale5.Add(new Threshold(571, 0.1513, 31.1538));
            scale5.Add(new Threshold(705, 0.1715, 42.6923));
            scale5.Add(new Threshold(1291, 0.3200, 147.4538));
            scale5.Add(new Threshold(1532, 0.3000, 121.6154));
            scale5.Add(new Threshold(3455, 0.3700, 228.8769));
            scale5.Add(new Threshold(3455, 0.4500, 505.3077));

            // scale 6
            scale6.Add(new Threshold(205, 0.0000, 0.0000));
            scale6.Add(new Threshold(571, 0.1513, 31.1538));
            scale6.Add(new Threshold(594, 0.1715, 42.6923));
            scale6.Add(new Threshold(699, 0.2219, 72.6885));
            scale6.Add(new Threshold(705, 0.1790, 42.6925));
            scale6.Add(new Threshold(1291, 0.3275, 147.4078));
            scale6.Add(new Threshold(1532, 0.3075, 121.5694));
            scale6.Add(new Threshold(3455, 0.3775, 228.8309));
            scale6.Add(new Threshold(3455, 0.4575, 505.2617));

            // scale 7
            scale7.Add(new Threshold(207, 0.0000, 0.0000));
            scale7.Add(new Threshold(355, 0.1500, 31.1538));
            scale7.Add(new Threshold(418, 0.2500, 66.7077));
            scale7.Add(new Threshold(576, 0.1650, 31.1548));
            scale7.Add(new Threshold(711, 0.1850, 42.6933));
            scale7.Add(new Threshold(1298, 0.3350, 149.4240));
            scale7.Add(new Threshold(1538, 0.3150, 123.4625));
            scale7.Add(new Threshold(3461, 0.3850, 231.1548));
            scale7.Add(new Threshold(3461, 0.4650, 508.0779));

            // scale 4
            scale4.Add(new Threshold(1, 0.465, 0));
            scale4.Add(new Threshold(1, 0.450, 0));
            
        }

        /// <summary>
        /// Halves the amount, rounds it to a whole number, adds 0.99, and doubles the weekly
        /// result. The weekly result is always a whole number, so the returned value is always
        /// even. Example: 1001.00 halves to 500.5, which rounds to 500 and becomes 500.99; 1003.00
        /// halves to 501.5, which rounds to 502 and becomes 502.99.
        /// </summary>
        public decimal calculateForthnightWitholding(ScaleType scale, decimal forthnight, bool HELP, bool SFSS)
        {
            //weedly earning
            decimal weekly = forthnight / 2;
            // Math.Round on a decimal rounds halves to the even neighbour, not up. The added 0.99
            // gives the same whole-plus-0.99 form that calculateWeeklyWitholding would produce
            // anyway, so that method leaves the value unchanged.
            weekly = Math.Round(weekly) + (decimal)0.99;

            //calculate tax
            decimal tax = calculateWeeklyWitholding(scale, weekly, HELP, SFSS);

            // Doubling after the weekly rounding needs no further rounding.
            return tax * 2;
        }

        /// <summary>
        /// Converts a monthly amount to a weekly one by multiplying by 3 and dividing by 13, looks
        /// up the weekly withholding, then converts back by multiplying by 13 and dividing by 3,
        /// with a final rounding. Example: 2000.00 gives 461.538…, which rounds to 462 and becomes
        /// 462.99. A weekly result of 50 then gives 216.666…, which returns as 217.
        /// </summary>
        public decimal calculateMonthlyWitholding(ScaleType scale, decimal monthly, bool HELP, bool SFSS)
        {
            // An amount whose cents are exactly .33 is raised by one cent first, so 1000.33
            // becomes 1000.34. Decimal equality ignores trailing zeros, so 1000.330 matches as
            // well. For a negative amount, % gives a negative remainder, so the branch never runs.
            if (monthly % 1 == (decimal)0.33)
            {
                monthly += (decimal)0.01;
            }

            //weedly earning
            decimal weekly = monthly * 3 / 13;
            // Rounds halves to even before adding 0.99, as the fortnightly method does.
            weekly = Math.Round(weekly) + (decimal)0.99;

            //calculate tax
            decimal tax = calculateWeeklyWitholding(scale, weekly, HELP, SFSS);

            // Unlike the fortnightly and quarterly paths, 13/3 of a whole number is usually not
            // whole, so this rounding keeps the result whole, again with halves going to even.
            return Math.Round(tax * 13 / 3);
        }

        /// <summary>
        /// Divides by 13 for a weekly figure, rounds, and multiplies the whole weekly result by 13,
        /// so the return value is always whole. Example: 6500.00 gives exactly 500 and becomes
        /// 500.99; 6506.50 gives 500.5, which rounds to the even 500.
        /// </summary>
        public decimal calculateQuarterlyWitholding(ScaleType scale, decimal quarter, bool HELP, bool SFSS)
        {
            //weedly earning
            decimal weekly = quarter / 13;
            weekly = Math.Round(weekly) + (decimal)0.99;

            //calculate tax
            decimal tax = calculateWeeklyWitholding(scale, weekly, HELP, SFSS);

            return tax * 13;
        }


        /// <summary>
        /// Brings any weekly amount to its whole part plus 0.99, then dispatches on the scale type.
        /// The table types choose one of four lists from the two flags; the two NoTFN types
        /// multiply by a single rate from scale4 and ignore the flags. Every path returns a whole
        /// number, and a ScaleType with no case here returns 0.
        /// </summary>
        public decimal calculateWeeklyWitholding(ScaleType scale, decimal weekly, bool HELP, bool SFSS)
        {
            // weekly % 1 has the sign of weekly, so subtracting it truncates toward zero. Both
            // 500.40 and 500.99 become 500.99, and values already prepared by the period methods
            // pass through unchanged. A negative value such as -3.50 becomes -2.01.
            weekly = weekly - (weekly % 1) + (decimal)0.99;
            // Both NoTFN cases assign one of these before returning it.
            decimal weekAmount;
            decimal weekAmount4;

            switch (scale)
            {
                case ScaleType.NoTFT:
                    // The four branches cover every combination of the two flags, so one of them
                    // always returns. Neither flag gives the base list, both give SH, SFSS alone
                    // gives S, and HELP alone gives H.
                    if (!HELP && !SFSS)
                    {
                        return calculateWeeklyByScale(scale1, weekly);
                    }
                    else if (HELP == true && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale1SH, weekly);
                    }
                    else if (HELP == false && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale1S, weekly);
                    }
                    else if (HELP == true && SFSS == false)
                    {
                        return calculateWeeklyByScale(scale1H, weekly);
                    }
                    break;


                // Both TFT types fall through to the same scale2 family, so they always give equal
                // results for equal inputs.
                case ScaleType.TFTWithLoading:
                case ScaleType.TFTNoLoading:
                    if (!HELP && !SFSS)
                    {
                        return calculateWeeklyByScale(scale2, weekly);
                    }
                    else if (HELP == true && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale2SH, weekly);
                    }
                    else if (HELP == false && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale2S, weekly);
                    }
                    else if (HELP == true && SFSS == false)
                    {
                        return calculateWeeklyByScale(scale2H, weekly);
                    }
                    break;

                // The scale3 family; the same four-way flag choice applies.
                case ScaleType.Foriegn:
                    if (!HELP && !SFSS)
                    {
                        return calculateWeeklyByScale(scale3, weekly);
                    }
                    else if (HELP == true && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale3SH, weekly);
                    }
                    else if (HELP == false && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale3S, weekly);
                    }
                    else if (HELP == true && SFSS == false)
                    {
                        return calculateWeeklyByScale(scale3H, weekly);
                    }
                    break;

                // The flags are ignored here. The result is weekly times the rate in scale4[0].a,
                // converted to decimal, then rounded with halves to even. Example: with a rate of
                // 0.5, 500.99 gives 250.495 and returns 250. scale4 must already hold entries, or
                // the index fails.
                case ScaleType.NoTFN:
                    weekAmount = weekly * (decimal)scale4[0].a;
                    return Math.Round(weekAmount);

                // Same as NoTFN but reads the second scale4 entry, so the order in which the
                // loaders add the two entries decides which rate each type gets.
                case ScaleType.NoTFNNoneResident:
                    weekAmount4 = weekly * (decimal)scale4[1].a;
                    return Math.Round(weekAmount4);

                // The scale5 family, chosen by the same flag combinations.
                case ScaleType.FullMedicare:
                    if (!HELP && !SFSS)
                    {
                        return calculateWeeklyByScale(scale5, weekly);
                    }
                    else if (HELP == true && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale5SH, weekly);
                    }
                    else if (HELP == false && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale5S, weekly);
                    }
                    else if (HELP == true && SFSS == false)
                    {
                        return calculateWeeklyByScale(scale5H, weekly);
                    }
                    break;

                // The scale6 family, chosen by the same flag combinations.
                case ScaleType.HalfMedicare:
                    if (!HELP && !SFSS)
                    {
                        return calculateWeeklyByScale(scale6, weekly);
                    }
                    else if (HELP == true && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale6SH, weekly);
                    }
                    else if (HELP == false && SFSS == true)
                    {
                        return calculateWeeklyByScale(scale6S, weekly);
                    }
                    else if (HELP == true && SFSS == false)
                    {
                        return calculateWeeklyByScale(scale6H, weekly);
                    }
                    break;
            }
            // Reached for ScaleType values with no case above. An empty table list also yields 0,
            // so 0 alone does not show which happened.
            return 0;
        }

        /// <summary>
        /// Piecewise-linear lookup. The last entry covers weekly values at or above its weekearn.
        /// Otherwise, the first earlier entry whose weekearn is greater than weekly supplies a and
        /// b. The result is a×weekly−b, rounded with halves to even. The list must be in ascending
        /// weekearn order for the first match to be the right band.
        /// </summary>
        private decimal calculateWeeklyByScale(List<Threshold> scale, decimal weekly)
        {
            // An empty list means the chosen range's loader did not fill it. Returning early
            // avoids the InvalidOperationException that Last() throws on an empty sequence.
            if (scale.Count == 0)
                return 0;

            decimal returnAmount = 0;
            Threshold thresholdlast = scale.Last();

            // Example list: (weekearn 100, a 0.2, b 5), (200, 0.3, 15), (200, 0.4, 35). A weekly
            // value of 250.99 is at or above 200, so the result is 0.4×250.99−35 = 65.396,
            // returned as 65.
            if (weekly >= (decimal)thresholdlast.weekearn)
            {
                // a and b are converted to decimal so the arithmetic stays in decimal. Math.Round
                // then rounds halves to even, so 12.5 would give 12.
                returnAmount = ((decimal)thresholdlast.a * weekly) - ((decimal)thresholdlast.b);
                return Math.Round(returnAmount);
            }
            else
            {
                // Stops before the last entry, which was handled above. With the example list,
                // 50.99 matches the first entry (0.2×50.99−5 = 5.198, returned as 5) and 150.99
                // matches the second (0.3×150.99−15 = 30.297, returned as 30). When the last two
                // entries share a weekearn, any weekly value below it matches at least the
                // second-to-last entry.
                for (int i = 0; i < scale.Count - 1; i++)
                {
                    Threshold scale1_threshold = scale[i];
                    if (weekly < (decimal)scale1_threshold.weekearn)
                    {
                        returnAmount = ((decimal)scale1_threshold.a * weekly) - ((decimal)scale1_threshold.b);
                        return Math.Round(returnAmount);
                    }
                }
            }

            // Reached only when no entry before the last has a weekearn greater than weekly, while
            // weekly is still below the last entry's weekearn. One case is a one-entry list with
            // weekly below that entry's weekearn. returnAmount is still 0 here.
            return returnAmount;
        }

        

       
    }
}
