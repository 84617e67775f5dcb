/*
 * Holds plain data classes for messages, timestamps and statement contexts, and the code behind a
 * window for editing one employee. The window's Employee lives in the ObjectDataProvider resource
 * "EmployeeKey", so bound controls and the code read and write the same instance through
 * employeeDetails. The constructor fills the pickers and starts a blank Employee. LoadEmployee
 * then swaps in a stored record and turns its manager id into a picker index. On save,
 * validateEmployee runs first, the index is turned back into a manager id, and the record is
 * replaced inside a transaction, while the salary checkbox handlers switch which pay fields can be
 * edited.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Carries one message as four strings, with no behaviour attached.
    /// </summary>
    public class basMessage
    {
        public string          Error {get;set;}
        public string          Severity {get;set;}
        public string          Description {get;set;}
        public string          Details {get;set;}
    }

    public class basTimestamp
    {
        public string          Source {get;set;}
        public System.DateTime Timestamp {get;set;}
    }
  
    /// <summary>
    /// Flat data holder for one statement's context: a period from startDate to endDate plus
    /// identifying and status fields, all of them strings apart from the two dates.
    /// </summary>
    public class basStmtContext
    {
        public string          contextId {get;set;}
        public string          abn {get;set;}
        public string          explicitMemeber {get;set;}
        public System.DateTime startDate {get;set;}
        public System.DateTime endDate {get;set;}
        public string          GovernmentGeneratedIdentifier {get;set;}
        public string          ReportName {get;set;}
        public string          TypeVariationCode {get;set;}
        public string          PaymentRecordDueDate {get;set;}
        public string          StatementRevisionIndicator {get;set;}
        public string          StatementPeriodSequenceNumber {get;set;}
        public string          ProcessStatusCode {get;set;}
        public string          LodgmentDueDate {get;set;}
    }

    public class basListResponse
    {
        /// <summary>
        /// Created empty at construction, so callers can add statements without a null check; it is
        /// a public field, not a property.
        /// </summary>
        public System.Collections.Generic.List< basStmtContext> statements = new System.Collections.Generic.List< basStmtContext>();
        public string          orgBranch {get;set;}
        public string          orgCode {get;set;}
        public string          orgName {get;set;}
        public string          orgTFN {get;set;}
    }

    public partial class WinEmployee : Window
    {
        public WinEmployee()
        {
            this.InitializeComponent();
            // The list positions are the stored values, which payroll reads as these enums.
            this.cbMartial.ItemsSource = Enum.GetNames(typeof(MartialType));
            this.cbGender.ItemsSource = Enum.GetNames(typeof(GenderType));
            this.cbEmployment.ItemsSource = Enum.GetNames(typeof(EmploymentType));
            this.cbPayFrequency.ItemsSource = Enum.GetNames(typeof(CycleType));
            this.cbWageType.ItemsSource = Enum.GetNames(typeof(WageType));
            this.cbTaxScale.ItemsSource = Enum.GetNames(typeof(ScaleType));
            
            // Starts from a blank Employee so the bound controls have an instance before
            // LoadEmployee, if called, replaces it.
            this.employeeDetails = new Employee();
            // The maps are loaded once per window, before the manager picker is filled from
            // getCards.
            globalvars.loadCardsMap();
            globalvars.loadAccountsMap();
            this.cbManager.ItemsSource = globalvars.getCards();
        }

        public void LoadEmployee(int cardId)
        {
            // Replacing the bound instance makes the controls bound through EmployeeKey show the
            // stored record.
            this.employeeDetails = globalvars.getEmployeebyId(cardId);

            // A value of -1 means no manager. Otherwise the stored manager id is swapped for that
            // card's position in cbManager, because validation and save read cbManager as an
            // index. A card missing from the list makes IndexOf return -1, which then reads as no
            // manager.
            if (this.employeeDetails.cbManager != -1)
            {
                var managerCard = globalvars.convertIdToCard(this.employeeDetails.cbManager);
                this.employeeDetails.cbManager = this.cbManager.Items.IndexOf(managerCard);
            }

            // A wage figure of zero marks a timesheet employee. IsSalary_Unchecked writes zero for
            // that mode, so the choice survives a save and a reload. The handler ignores its
            // arguments, so null is passed for both.
            if (this.employeeDetails.textWagesFigure == 0)
            {
                this.employeeDetails.isSalaried = 0;
                this.IsSalary_Unchecked(null, null);
                this.IsTimesheet.IsChecked = true;
          
            }
            else
            {
                this.employeeDetails.isSalaried = 1;
                this.IsSalary.IsChecked = true;
                this.IsTimesheet.IsChecked = false;
            
            }

            
        }

        // Return Resource of type Employee representing the employee details.
        // Used to implement two way data binding between XAML elements and C# resource.
        public Employee employeeDetails
        {
            get
            {
                // Looked up on every access, so the getter and setter act on whatever
                // ObjectInstance holds at that moment. The getter returns null if that instance is
                // not an Employee.
                var objDataProvider = this.FindResource("EmployeeKey") as System.Windows.Data.ObjectDataProvider;
                return objDataProvider.ObjectInstance as Employee;
            }
            set
            {
                var objDataProvider = this.FindResource("EmployeeKey") as System.Windows.Data.ObjectDataProvider;
                objDataProvider.ObjectInstance = value;
            }
        }

        // Validation of employee input fields.
        bool validateEmployee()
        {
                        // Checks run in order and stop at the first failure, which shows a popup
                        // tied to the offending control and returns false. The method returns true
                        // only when every check passes.
                        int managerId = -1;

            if (this.employeeDetails.cbManager != -1)
            {
                // The value is an index into cbManager items, set by LoadEmployee or by the
                // picker. The card string is resolved back to an id so it can be compared with the
                // employee's own id.
                string managerCard = (string) this.cbManager.Items[this.employeeDetails.cbManager];
                managerId = globalvars.convertCardToId(managerCard);
                
                if (managerId == this.employeeDetails.textEmpId)
                {
                    Message.Popup("Can't select Employee as his own manager, please change manager selection", this.cbManager);
                    return false;
                }
                
            }


            // Date order is checked only when both dates are set. Equal dates pass, since only a
            // hire date strictly before the date of birth is rejected, and the same holds for the
            // leaving date below.
            if (this.dateDOB.SelectedDate != null && this.dateHire.SelectedDate != null)
            {
                if (this.dateDOB.SelectedDate > this.dateHire.SelectedDate)
                {
                    Message.Popup("Employee hire date cannot be before date of birth", dateHire);
                    return false;
                }
            }

                if (this.dateDOB.SelectedDate != null && this.dateLeaving.SelectedDate != null)
                {
                    if (this.dateDOB.SelectedDate > this.dateLeaving.SelectedDate)
                    {
                        Message.Popup("Employee leaving date cannot be before date of birth", dateLeaving);
                        return false;
                    }
                }

                // Text limits are 128 characters for most fields, 5 for super rate, 12 for TFN and
                // 16 for wages figure. Text of exactly the limit passes.
                if (this.textAcBSB.Text.Length > 128)
                {
                    Message.Popup("Data too long in field account BSB", textAcBSB);
                    return false;
                }

                if (this.textAcName.Text.Length > 128)
                {
                    Message.Popup("Data too long in field account name", textAcName);
                    return false;
                }

                if (this.textAcNumber.Text.Length > 128)
                {
                    Message.Popup("Data too long in field account number", textAcNumber);
                    return false;
                }

                if (this.textBank.Text.Length > 128)
                {
                    Message.Popup("Data too long in field Bank", textBank);
                    return false;
                }

                if (this.textDepartment.Text.Length > 128)
                {
                    Message.Popup("Data too long in field department", textDepartment);
                    return false;
                }

                decimal outDecimals = 0;

                // The parsed value is not kept; the range check below reads the bound
                // textLeaveRate instead. Text such as "-2" parses here and is then rejected by
                // that check.
                if (! decimal.TryParse(this.textLeaveRate.Text, out outDecimals))
                {
             
                        Message.Popup("Leave rate must be a positive decimal value", textLeaveRate);
                        return false;
                }

                // Accepts values from 0 up to int.MaxValue, both ends included.
                if (this.employeeDetails.textLeaveRate > int.MaxValue || this.employeeDetails.textLeaveRate < 0)
                {
                    Message.Popup("Leave rate value is invalid", textLeaveRate);
                    return false;
                }

                if (this.textSuperMember.Text.Length > 128)
                {
                    Message.Popup("Data too long in field Super member", textSuperMember);
                    return false;
                }

                if (this.textSuperName.Text.Length > 128)
                {
                    Message.Popup("Data too long in field super name", textSuperName);
                    return false;
                }

                if (this.textSuperRate.Text.Length > 5)
                {
                    Message.Popup("Data too long in field super rate", textSuperRate);
                    return false;
                }

                if (this.textTFN.Text.Length > 12)
                {
                    Message.Popup("Data too long in field TFN", textTFN);
                    return false;
                }

                if (this.textTitle.Text.Length > 128)
                {
                    Message.Popup("Data too long in field Title", textTitle);
                    return false;
                }

                if (this.textWagesFigure.Text.Length > 16)
                {
                    Message.Popup("Data too long in field wages figure", textWagesFigure);
                    return false;
                }


            return true;
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stays -1 when no manager is selected, and that is the value CreateEmployee
                // receives in that case.
                int managerId = -1;

                // Validation runs before the index lookup below, so the manager index used there
                // has already passed the self-manager check.
                if (!this.validateEmployee())
                    return;

                if (this.employeeDetails.cbManager != -1)
                {
                    string managerCard = (string)this.cbManager.Items[this.employeeDetails.cbManager];
                    managerId = globalvars.convertCardToId(managerCard);
                }

                // The record is saved by deleting then recreating under the same id, in one
                // transaction, so a failure in CreateEmployee rolls the delete back; the error is
                // shown and the window stays open.
                DbAccess.BeginTransaction();
                DbAccess.DeleteEmployee(this.employeeDetails.textEmpId);
                if (!DbAccess.CreateEmployee(managerId, this.employeeDetails))
                {
                    DbAccess.RollbackTransaction();
                    return;
                }
                DbAccess.EndTransaction();

                // Reached only after the transaction ends. Any exception from the steps above is
                // shown instead, and the window stays open.
                Close();
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving employee record", ex.Message);
            }
        }

        /// <summary>
        /// Salaried mode enables the wage type and wage figure and disables the leave rate field.
        /// </summary>
        private void IsSalary_Checked(object sender, RoutedEventArgs e)
        {
            this.employeeDetails.isSalaried = 1;
            this.label11.IsEnabled = true;
            this.label12.IsEnabled = true;
            this.cbWageType.IsEnabled = true;
            this.textWagesFigure.IsEnabled = true;
            this.textLeaveRate.IsEnabled = false;
            this.label18.IsEnabled = false;
        }

        private void IsSalary_Unchecked(object sender, RoutedEventArgs e)
        {
            this.employeeDetails.isSalaried = 0;
            this.label11.IsEnabled = false;
            this.label12.IsEnabled = false;
            this.cbWageType.IsEnabled = false;
            this.textWagesFigure.IsEnabled = false;
            this.textLeaveRate.IsEnabled = true;
            this.label18.IsEnabled = true;
            // Zero is written to both the model and the text box. LoadEmployee treats a zero
            // figure as timesheet mode on the next load.
            this.employeeDetails.textWagesFigure = 0;
            this.textWagesFigure.Text = "0";
        }
    }
}
