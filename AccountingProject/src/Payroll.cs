/*
 * Computes and stores payroll for employees. It reads saved pay slips from a Firebird database,
 * works out leave taken and work done per cycle from the application's in-memory lists, accrues
 * leave, and counts business days net of weekends and public holidays. It also creates a new pay
 * cycle with one slip per matching employee and totals the selected cycle in the main window. Data
 * flows AddPayCycle → getLeaveForCycle → base pay → getHoursAccrued → getLeaveBalances → database
 * and grids → updatePayCycleTotals. getLeaveBalances reloads earlier slips through
 * loadPaySlipsForEmployee, which calls getLeaveForCycle and getHoursAccrued again for each one.
 * All methods share globalvars, the App lists, Main.Default.HoursInWeek and the MainWindow grids.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Static helpers with no fields of their own; every piece of state they read or change lives
    /// in globalvars, the App instance, Main.Default, DbAccess or the MainWindow data grids.
    /// </summary>
    public static class Payroll
    {
        /// <summary>
        /// Rebuilds every stored slip for one card whose cycle ended on or before startDate's date.
        /// startDate acts as an upper bound, not a start. Only the money columns come from the
        /// database; line items and accrued leave are recomputed from current data for each row.
        /// </summary>
        public static List<PaySlip> loadPaySlipsForEmployee(int empId, DateTime startDate)
        {
            // With no connection the result is null rather than an empty list; a database error
            // below also yields null.
            if (globalvars.connection == null)
                return null;
            List<PaySlip> slips = new List<PaySlip>();
            try {
                // Select Cycle ID, CARD ID and other information from the DB where employee card ID matches
                string cmd = "SELECT CA_NAME,PS_CYCLEID, PS_CARDID, PS_GROSS, PS_PAYG, PS_SUPER, PS_ADDITION, PS_DEDUCTION, PS_NET,PS_BASE,PS_POSTADDITION,PS_POSTDEDUCTION ,PC_ID, PC_TYPE, PC_FROMDATE, PC_TODATE, PC_PAYDATE FROM AS_PAYSLIPS S, AS_PAYCYCLES C,AS_CARDS A where PS_CYCLEID=PC_ID and CA_ID=PS_CARDID and PC_TODATE<=@toDate and CA_ID=@cardId";
                FbCommand comm = new FbCommand(cmd, globalvars.connection);
                // Date drops the time of day, so the PC_TODATE comparison is made against midnight
                // of that day.
                comm.Parameters.AddWithValue("@toDate", startDate.Date);
                comm.Parameters.AddWithValue("@cardId", empId);
                FbDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    // assemble pay cycle
                    PayCycle cyc = new PayCycle();
                    cyc.cycleId = Convert.ToInt32(reader["PC_ID"]);
                    cyc.fromDate = Convert.ToDateTime(reader["PC_FROMDATE"]);
                    
                    cyc.toDate = Convert.ToDateTime(reader["PC_TODATE"]);
                    // PC_PAYDATE and PC_TYPE may be NULL and are then left at the PayCycle
                    // defaults; getHoursAccrued only gives hours to Weekly, Fortnightly and
                    // Monthly cycle types.
                    if (reader["PC_PAYDATE"].GetType() != typeof(DBNull))
                        cyc.payDate = Convert.ToDateTime(reader["PC_PAYDATE"]);
                    if (reader["PC_TYPE"].GetType() != typeof(DBNull))
                        cyc.type = (CycleType)Convert.ToInt32(reader["PC_TYPE"]);

                    // assemble pay slip
                    PaySlip slip = new PaySlip();
                    slip.cycleId = Convert.ToInt32(reader["PS_CYCLEID"]);
                    slip.cardName = reader["CA_NAME"].ToString();
                    slip.cardId = Convert.ToInt32(reader["PS_CARDID"]);
                    slip.Base = Convert.ToDecimal(reader["PS_BASE"]);
                    slip.Super = Convert.ToDecimal(reader["PS_SUPER"]);
                    slip.BeforeAddition = Convert.ToDecimal(reader["PS_ADDITION"]);
                    slip.BeforeDeduction = Convert.ToDecimal(reader["PS_DEDUCTION"]);
                    slip.Gross = Convert.ToDecimal(reader["PS_GROSS"]);
                    slip.Tax = Convert.ToDecimal(reader["PS_PAYG"]);
                    slip.AfterAddition = Convert.ToDecimal(reader["PS_POSTADDITION"]);
                    slip.AfterDeduction = Convert.ToDecimal(reader["PS_POSTDEDUCTION"]);
                    slip.NetPay = Convert.ToDecimal(reader["PS_NET"]);

                    // Line items must be filled before getHoursAccrued, because for non-salaried
                    // employees accrual is scaled by the hours summed from slip.LineItems.
                    slip.LineItems = getLeaveForCycle(slip.cardId, cyc.fromDate, cyc.toDate);
                    slip.LeaveAccrued = getHoursAccrued(slip.cardId, slip, cyc);

                    slips.Add(slip);
                }
                return slips;
            } catch (FbException ex) {
                // Shows the error, then returns null to the caller instead of the slips gathered
                // so far.
                Message.Show("Error while loading pay slips per employee\n", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Clips each of this employee's leave records to the cycle, counts business days in the
        /// overlap and converts them to hours at HoursInWeek/5 per day, summed per leave type. For
        /// non-salaried employees it adds one work line per weekly task first, then a leave line
        /// for each type. Example: a record from Monday 3rd to Friday 14th against a cycle from
        /// Monday 10th to Sunday 16th takes the StartDate &lt; cycStart branch, giving
        /// BusinessDaysInRange(10th, 14th) = 5 days; with HoursInWeek 40 that is 40 hours.
        /// </summary>
        public static List<PaySlipLineItem> getLeaveForCycle(int empId, DateTime cycStart, DateTime cycEnd)
        {
            Dictionary<string, decimal> leaveTotals = new Dictionary<string, decimal>();
            foreach (LeaveRecord rec in (Application.Current as App).LeaveRecordList)
            {

                // Leave records name the employee by card code, so it is converted to an id before
                // comparing with empId.
                if (globalvars.convertCardToId(rec.Employee) != empId)
                    continue;
                
                decimal amount = 0;                

                // Records wholly outside the cycle contribute nothing; each later branch keeps the
                // later start and the earlier end of the record and the cycle.
                if (rec.EndDate < cycStart || rec.StartDate > cycEnd)
                    amount = 0;

                else if (rec.StartDate < cycStart) {
                    if (rec.EndDate < cycEnd)
                        amount = BusinessDaysInRange(cycStart, rec.EndDate);
                    else if (rec.EndDate >= cycEnd)
                        amount = BusinessDaysInRange(cycStart, cycEnd);
                }
                else if (rec.EndDate < cycEnd) {
                    amount = BusinessDaysInRange(rec.StartDate, rec.EndDate);
                }
                else if (rec.EndDate >= cycEnd) {
                    amount = BusinessDaysInRange(rec.StartDate, cycEnd);
                }

                //multiplies by (HoursInWeek/5) to better convert weekly hours to daily hours
                if (amount != 0)
                {
                    // The first record of a leave type creates its dictionary entry, and later
                    // records of that type add to it.
                    if (!leaveTotals.ContainsKey(rec.Leave_Type))
                        leaveTotals[rec.Leave_Type] = 0;
                    leaveTotals[rec.Leave_Type] += amount * ((Main.Default.HoursInWeek / 5));
                }
            }

            // Switch empId to Code, and get matching employee
            List<PaySlipLineItem> items = new List<PaySlipLineItem>();
            Employee emp = globalvars.getEmployeebyId(empId);
            string card = globalvars.convertIdToCard(empId);

            // The task lines are built only when isSalaried is 0; the leave lines below are built
            // for every employee.
            if (emp.isSalaried == 0) // Don't need to log work for salaried employees
            {
                List<WeeklyTask> tasks = globalvars.loadWeeklyTasksByRange(card, cycStart, cycEnd);
                for (int i = 0; i < tasks.Count; i++)
                {
                    // A task whose item code is not in globalvars.items raises an info message and
                    // is left off the slip, so its hours count neither toward pay nor toward
                    // accrual.
                    if (!globalvars.items.ContainsKey(tasks[i].item))
                    {
                        Message.ShowInfo("Cannot locate service: " + tasks[i].item + " on item list");
                        continue;
                    }
                    ItemClass itemCls = globalvars.items[tasks[i].item];

                    PaySlipLineItem item = new PaySlipLineItem();
                    item.hours = tasks[i].hoursTotal;
                    // Work is priced at the item's buyprice, and total is hours times that rate.
                    item.rate = itemCls.buyprice;
                    item.total = item.hours * item.rate;
                    item.note = tasks[i].item;
                    items.Add(item);
                }
            }
            // The note holds the leave type name, which getLeaveBalances matches against
            // LeaveType.Name to subtract leave taken.
            foreach (string key in leaveTotals.Keys)
            {
                PaySlipLineItem item = new PaySlipLineItem();
                item.hours = leaveTotals[key];
                item.note = key;
                // Salaried employees keep the item's default rate, so their leave lines record
                // hours with a total derived from that default.
                if (emp.isSalaried == 0)
                    item.rate = emp.textLeaveRate;
                item.total = item.rate * item.hours;

                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Balance per leave type shown on pay slips is the sum of accrued hours minus leave hours
        /// over all stored slips whose cycle ended on or before balanceDate. Example: two slips
        /// accruing 3.00 hours each, with 4.00 hours taken, give 3.00 + 3.00 − 4.00 = 2.00.
        /// </summary>
        public static List<PaySlipLineItem> getLeaveBalances(int empId, DateTime balanceDate)
        {
            List<PaySlipLineItem> balances = new List<PaySlipLineItem>();
            List<PaySlip> paySlips = loadPaySlipsForEmployee(empId, balanceDate); 


            // One balance line is produced for each LeaveType with ShowPaySlip set, even when its
            // total is zero.
            foreach (LeaveType type in (Application.Current as App).LeaveTypesList)
            {
                // Each type has a flag for whether we should include it on the PaySLip
                if (!type.ShowPaySlip)
                    continue;

                // temp growing sums
                decimal qty = 0;
                foreach (PaySlip slip in paySlips)
                {
                    // Combine The LineItems and Accrued for deductions and additions
                    foreach (PaySlipLineItem item in slip.LeaveAccrued)
                    {
                        if (item.note == type.Name)
                            qty += item.hours;
                    }
                    foreach (PaySlipLineItem item in slip.LineItems)
                    {
                        if (item.note == type.Name)
                            qty -= item.hours;
                    }
                }
                PaySlipLineItem temp = new PaySlipLineItem();
                temp.note = type.Name;
                // Rounded to two decimal places after summing, so per-slip rounding from
                // getHoursAccrued is already included.
                temp.hours = Math.Round(qty, 2);
                balances.Add(temp);
            }
            return balances;
        }

        /// <summary>
        /// Returns one accrual line per leave type with a non-zero HoursEntitled. The yearly
        /// entitlement is split across the cycles in a year. For non-salaried employees it is also
        /// scaled by the share of the cycle's expected hours that appear on the slip.
        /// </summary>
        public static List<PaySlipLineItem> getHoursAccrued(int empId, PaySlip slip, PayCycle cyc)
        {
            List<PaySlipLineItem> items = new List<PaySlipLineItem>();            
            Employee emp = globalvars.getEmployeebyId(empId);
            
            // If this is a contractor, don't calculate
            if (emp.cbEmployment == 3)
                return items;

            // Calculate Hours based on the Employments
            if (emp.isSalaried == 1)
            {
                foreach (LeaveType type in (App.Current as App).LeaveTypesList)
                {
                    if (type.HoursEntitled == 0)
                        continue;
                    PaySlipLineItem entitled = new PaySlipLineItem();
                    entitled.note = type.Name;
                    // Entitlement is divided by cycles per year. Example: HoursEntitled 156 on a
                    // fortnightly cycle gives 156 / 26 = 6.00 hours. Any other cycle type leaves
                    // hours at the item's default.
                    switch (cyc.type)
                    {
                        case CycleType.Fortnightly:
                            entitled.hours = type.HoursEntitled / 26;
                            break;
                        case CycleType.Weekly:
                            entitled.hours = type.HoursEntitled / 52;
                            break;
                        case CycleType.Monthly:
                            entitled.hours = type.HoursEntitled / 12;
                            break;
                    }
                    entitled.hours = Math.Round(entitled.hours, 2);
                    items.Add(entitled);
                }
            }
            else
            {
                // Use this cycle's Base, and base the accrued leave on the work done in weekly hours
                // Fetch the total amount of time spent working in the cycle
                decimal targetHoursForCycle = BusinessDaysInRange(cyc.fromDate, cyc.toDate) * (Main.Default.HoursInWeek / 5);
                foreach (LeaveType type in (App.Current as App).LeaveTypesList)
                {
                    // Skip if the employee isn't entitiled to any hours
                    if (type.HoursEntitled == 0)
                        continue;
                    // Count hours worked
                    decimal hoursWorked = 0;
                    // Every line item counts as hours worked, including leave lines added by
                    // getLeaveForCycle, so paid leave also earns accrual.
                    foreach (PaySlipLineItem item in slip.LineItems)
                    {
                        hoursWorked += item.hours;
                    }

                    // Calculate hours accrued
                    PaySlipLineItem entitled = new PaySlipLineItem();
                    entitled.note = type.Name;
                    switch (cyc.type)
                    {
                        case CycleType.Fortnightly:
                            // Example: 40 of 80 target hours on a fortnightly cycle with
                            // HoursEntitled 156 gives (40 / 80) × (156 / 26) = 0.5 × 6 = 3.00
                            // hours.
                            entitled.hours = (hoursWorked / targetHoursForCycle) * (type.HoursEntitled / 26);
                            break;
                        case CycleType.Weekly:
                            entitled.hours = (hoursWorked / targetHoursForCycle) * (type.HoursEntitled / 52);
                            break;
                        case CycleType.Monthly:
                            entitled.hours = (hoursWorked / targetHoursForCycle) * (type.HoursEntitled / 12);
                            break;
                    }
                    entitled.hours = Math.Round(entitled.hours, 2);
                    items.Add(entitled);
                }
            }
            return items;
        }

        /// <summary>
        /// Counts Monday-to-Friday days from firstDay to lastDay inclusive, ignoring times of day.
        /// It takes two days off for each full week and handles the leftover partial week by
        /// weekday position. It then removes weekday public holidays that apply to the company's
        /// state.
        /// </summary>
        public static int BusinessDaysInRange(DateTime firstDay, DateTime lastDay)
        {
            //negative day count for negative day range
            firstDay = firstDay.Date;
            // Times are stripped before comparing, so two moments on the same day count as a
            // one-day range.
            lastDay = lastDay.Date;
            if (firstDay > lastDay)
                return -1;

            TimeSpan span = lastDay - firstDay;
            // The +1 makes both ends inclusive: Monday to Monday is one day, not zero.
            int businessDays = span.Days + 1;
            int fullWeekCount = businessDays / 7;

            // Only a leftover partial week needs weekend checks; a whole number of weeks always
            // holds exactly two weekend days per week.
            if (businessDays > fullWeekCount * 7)
            {
                // Monday = 1 ... Sunday = 7
                int firstDayOfWeek = firstDay.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)firstDay.DayOfWeek;
                int lastDayOfWeek = lastDay.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)lastDay.DayOfWeek;

                // Wrapping past the week end keeps last after first. Example: Friday (5) to Monday
                // (1) is 4 days; last becomes 8, which is at least 7, so both weekend days go,
                // leaving 2.
                if (lastDayOfWeek < firstDayOfWeek)
                    lastDayOfWeek += 7;

                // A partial run starting Monday to Saturday loses two days if it reaches Sunday
                // and one if it ends on Saturday. Example: Thursday (4) to Saturday (6) is 3 days
                // minus 1 = 2.
                if (firstDayOfWeek <= 6)
                {
                    if (lastDayOfWeek >= 7)
                        businessDays -= 2;
                    else if (lastDayOfWeek >= 6)
                        businessDays -= 1;
                }
                else if (firstDayOfWeek <= 7 && lastDayOfWeek >= 7)
                    businessDays -= 1;
            }

            // Two weekend days per full week. Example: Wednesday to the next Tuesday is 7 days,
            // one full week, 7 − 2 = 5.
            businessDays -= fullWeekCount + fullWeekCount;

            foreach (PublicHoliday day in (Application.Current as App).PublicHolidaysList)
            {
                DateTime holiday = day.day;
                // The range check is inclusive at both ends and uses the holiday's full DateTime
                // against midnight-truncated bounds.
                if (firstDay <= holiday && holiday <= lastDay)
                {
                    // A holiday counts when it is marked "All", when it matches the company's
                    // state, or when it is an "All Except" entry naming a different state. Each
                    // matching entry in range that falls on a weekday removes one day.
                    if (holiday.DayOfWeek == DayOfWeek.Saturday || holiday.DayOfWeek == DayOfWeek.Sunday)
                        continue;
                    if (day.state == "All" || day.state == globalvars.mycompany.companyState || (day.state.Contains("All Except") && day.state != "All Except " + globalvars.mycompany.companyState))
                        businessDays -= 1;
                }
            }
            return businessDays;
        }

        /// <summary>
        /// Builds a cycle of the given type from fromDate and creates a slip for every employee
        /// card whose pay frequency matches. Each slip is shown in the payslip grid and saved. The
        /// cycle itself is saved, added and selected, and its totals are refreshed last.
        /// </summary>
        public static void AddPayCycle(CycleType type, DateTime fromDate)
        {
            decimal hoursInWeek = Main.Default.HoursInWeek;
            PayCycle cycle = new PayCycle();
            cycle.type = type;
            cycle.fromDate = fromDate;
            cycle.cycleId = globalvars.getCycleId();
            // End dates are inclusive: 7 days for weekly, 14 for fortnightly, and the day before
            // the same date next month for monthly. Examples: 15 January gives 14 February, and 1
            // March gives 31 March.
            switch(type)
            {
                case CycleType.Weekly:
                    cycle.toDate = cycle.fromDate.AddDays(6);
                    break;
                case CycleType.Fortnightly:
                    cycle.toDate = cycle.fromDate.AddDays(13);
                    break;
                case CycleType.Monthly:
                    cycle.toDate = cycle.fromDate.AddMonths(1).AddDays(-1);
                    break;
            }

            BindingList<Cards> empList = DbAccess.LoadAllCards(CardType.Employee);
            int paySlipCount = 0;
            foreach (Cards card in empList)
            {
                Employee emp = globalvars.getEmployeebyId(card.id);

                // If the employee's pay frequency doesn't match the cycle, than skip this employee and don't calculate a pay slip
                if (emp.cbPayFrequency != (int)cycle.type)
                    continue;
                
                // Calculate payslip
                PaySlip paySlip = new PaySlip();
                paySlip.cardId = card.id;
                paySlip.cycleId = cycle.cycleId;
                // Line items must exist before base and accrual are worked out, since hourly base
                // and hourly accrual both sum them.
                paySlip.LineItems = getLeaveForCycle(paySlip.cardId, cycle.fromDate, cycle.toDate);

                if (emp.isSalaried == 1)
                {
                    // Base is Weekly
                    if (type == CycleType.Weekly)
                    {
                        // wage type 1 is divided down as a yearly figure, while 2 is used as a
                        // weekly figure, 3 is multiplied by 5 days and 4 by HoursInWeek. Any other
                        // value leaves Base unchanged.
                        if(emp.cbWageType == 2)
                            paySlip.Base = emp.textWagesFigure;
                        else if (emp.cbWageType == 3)
                            paySlip.Base = emp.textWagesFigure * 5;
                        else if (emp.cbWageType == 4)
                            paySlip.Base = emp.textWagesFigure * hoursInWeek;
                        else if (emp.cbWageType == 1)
                            paySlip.Base = emp.textWagesFigure / 52;

                    }
                    // Base is Monthly
                    else if (type == CycleType.Monthly)
                    {
                        // Monthly uses 4.33 weeks per month. Example: a weekly figure of 1000 on
                        // wage type 2 gives 4330.
                        if (emp.cbWageType == 2)
                            paySlip.Base = emp.textWagesFigure * 4.33M;
                        else if (emp.cbWageType == 3)
                            paySlip.Base = emp.textWagesFigure * 4.33M * 5M;
                        else if (emp.cbWageType == 4)
                            paySlip.Base = emp.textWagesFigure * 4.33M * hoursInWeek;
                        else if (emp.cbWageType == 1)
                            paySlip.Base = emp.textWagesFigure / 12;
                    }
                    // Base is Fortnightly
                    else if (type == CycleType.Fortnightly)
                    {
                        // Example: wage type 1 with 52000 gives (52000 / 52) × 2 = 2000 per
                        // fortnight.
                        if (emp.cbWageType == 2)
                            paySlip.Base = emp.textWagesFigure * 2M;
                        else if (emp.cbWageType == 3)
                            paySlip.Base = emp.textWagesFigure * 10M;
                        else if (emp.cbWageType == 4)
                            paySlip.Base = emp.textWagesFigure * hoursInWeek * 2M;
                        else if (emp.cbWageType == 1)
                            paySlip.Base = (emp.textWagesFigure / 52) * 2;
                    }
                }
                else
                {
                    // Base is just the LineItems, once they are already combined for Fortnightly, Monthly and weekly
                    foreach (PaySlipLineItem item in paySlip.LineItems)
                    {
                        // Hourly base is the sum of task and leave line totals for the cycle.
                        paySlip.Base += item.total;
                    }
                }

                // Get Leave Accrued
                paySlip.LeaveAccrued = getHoursAccrued(paySlip.cardId, paySlip, cycle);

                // Get Leave Balance
                paySlip.LeaveBalances = getLeaveBalances(paySlip.cardId, cycle.fromDate);

                // Round In Case it has too many decimals
                paySlip.Base = Math.Round(paySlip.Base, 2);
                // Update the paySlip with stuff like Super, PAYG 
                paySlip.updateSlipByBase(paySlip.Base, emp.textSuperRate, cycle.type, (ScaleType)emp.cbTaxScale, false, Convert.ToBoolean(emp.isHELP), Convert.ToBoolean(emp.isSFSS));

                (((MainWindow)Application.Current.MainWindow).dataGridPayslips).Items.Add(paySlip);

                // The slip is saved before the cycle record itself; the counter below decides
                // whether a cycle with no slips is kept.
                DbAccess.CreatePaySlip(paySlip);
                paySlipCount++;
            }
            // The prompt appears only when no slips were made, so answering No returns before
            // anything for this cycle is saved or shown.
            if (paySlipCount == 0)
            {
                string message = "There are no employees with the requested pay frequency (" + cycle.type + "), create pay cycle anyway?";
                string caption = "Pay Cycle";
                if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            // Adding the cycle to the grid and selecting the last row makes it the SelectedItem
            // that updatePayCycleTotals reads.
            DbAccess.CreatePayCycle(cycle);
            (((MainWindow)Application.Current.MainWindow).datagridPaycycles).Items.Add(cycle);
            ((MainWindow)Application.Current.MainWindow).datagridPaycycles.SelectedIndex = ((MainWindow)Application.Current.MainWindow).datagridPaycycles.Items.Count - 1;

            updatePayCycleTotals();
        }

        /// <summary>
        /// Zeroes the selected cycle's totals and re-sums them from every row currently in the
        /// payslip grid, whichever cycle those slips belong to. It then writes the cycle back into
        /// its own grid row. With nothing selected it does nothing.
        /// </summary>
        public static void updatePayCycleTotals()
        {
            if (((MainWindow)Application.Current.MainWindow).datagridPaycycles.SelectedItem == null)
                return;
            PayCycle cycle = (PayCycle)((MainWindow)Application.Current.MainWindow).datagridPaycycles.SelectedItem;
            cycle.totalPaid = 0;
            cycle.totalPayg = 0;
            cycle.totalPostAddition = 0;
            cycle.totalPostDeduction = 0;
            cycle.totalPreAddition = 0;
            cycle.totalPreDeduction = 0;
            cycle.totalSuper = 0;
            for (int i = 0; i < ((MainWindow)Application.Current.MainWindow).dataGridPayslips.Items.Count; i++)
            {
                PaySlip paySlip = (PaySlip)((MainWindow)Application.Current.MainWindow).dataGridPayslips.Items[i];
                cycle.totalPaid += paySlip.NetPay;
                cycle.totalPayg += paySlip.Tax;
                cycle.totalSuper += paySlip.Super;
                cycle.totalPostAddition += paySlip.AfterAddition;
                cycle.totalPostDeduction += paySlip.AfterDeduction;
                cycle.totalPreAddition += paySlip.BeforeAddition;
                cycle.totalPreDeduction += paySlip.BeforeDeduction;
                
            }
            ((MainWindow)Application.Current.MainWindow).datagridPaycycles.Items[((MainWindow)Application.Current.MainWindow).datagridPaycycles.SelectedIndex] = cycle;
        }

        // Checks if there is a new pay cycle that needs to be generated
        public static void autogeneratePaycycle()
        {
            // Any exception, whether from the database or from AddPayCycle, is shown as a message
            // and stops the remaining frequencies.
            try
            {
                DateTime getlatestpaycycle = DbAccess.GetLatestPayCycle();
                // New cycles are created only when the date from GetLatestPayCycle is earlier than
                // today; one cycle is then made for each distinct pay frequency.
                if (getlatestpaycycle < DateTime.Today)
                {
                    List<int> freqlist = DbAccess.GetDistinctPayFrequencies();
                    foreach (int freqint in freqlist)
                    {
                        CycleType cycletype = (CycleType)freqint;
                        switch (cycletype)
                        {
                            case CycleType.Weekly:
                                // DayOfWeek puts Sunday at 0, so Sunday becomes 6 days back.
                                // Example: Wednesday (3) gives 2, stepping back to Monday, and
                                // Sunday steps back 6 to the previous Monday.
                                int day = ((int)DateTime.Today.DayOfWeek) - 1;
                                if (day == -1)
                                    day = 6;
                                DateTime nextweek = DateTime.Today.AddDays(-day);
                                AddPayCycle(CycleType.Weekly, nextweek);
                                Message.ShowInfo("Weekly Pay Cycle created from: " + nextweek.ToShortDateString());
                                break;
                            case CycleType.Monthly:
                                // Steps back to the 1st of the current month. Example: the 17th
                                // goes back 16 days.
                                DateTime nextmonth = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
                                AddPayCycle(CycleType.Monthly, nextmonth);
                                Message.ShowInfo("Monthly Pay Cycle created from: " + nextmonth.ToShortDateString());
                                break;
                            case CycleType.Fortnightly:
                                // Fortnightly cycles also start on the Monday of the current week,
                                // the same way as weekly ones.
                                int day2 = ((int)DateTime.Today.DayOfWeek) - 1;
                                if (day2 == -1)
                                    day2 = 6;
                                DateTime nextweek2 = DateTime.Today.AddDays(-day2);
                                AddPayCycle(CycleType.Fortnightly, nextweek2);
                                Message.ShowInfo("Fortnightly Pay Cycle created from: " + nextweek2.ToShortDateString());
                                break;
                            case CycleType.None:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while checking paycycles\n", ex.Message);
            }
        }
    };
}
