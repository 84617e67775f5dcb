/*
 * A WPF dialog edits the layout settings of one report and manages a Windows Task Scheduler task
 * that runs that report without the user. The public rep object is read into the controls when the
 * window loads, so anything it should show must be placed in it before then. Saving validates the
 * header image size, writes every control back into rep and closes with a true dialog result.
 * Scheduling builds a once-off, daily or weekly trigger and registers a task that restarts this
 * executable with the report key, email and database name as quoted arguments. The repKey given to
 * the constructor is the task name shared by the load-time lookup, registration and deletion.
 */
using System;
using System.Windows;
using Xceed.Wpf.DataGrid;
using System.Windows.Media;
using FirebirdSql.Data.FirebirdClient;
using System.Windows.Controls;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

namespace AccountingProject
{
    /// <summary>
    /// Parameters in report header/footer that may be customisable and can be enetered by the user
    /// </summary>
    
    public partial class WinRepSettings : System.Windows.Window
    {
        /// <summary>
        /// Name of the scheduled task, used by the load-time lookup, registration and deletion, and
        /// passed as the first argument of the task's command line.
        /// </summary>
        string repKey;

        /// <summary>
        /// Builds the XAML controls only. The public constructor chains here so the controls exist
        /// before it sets their values.
        /// </summary>
        protected WinRepSettings()
        {
            InitializeComponent();
        }

        public WinRepSettings(Window parent, string reportKey) : this()
        {
            Owner = parent;                                         // This parent window is important so that close events can be passed to this window

            // Window_Loaded later replaces this Tag with rep.headerImage. Save reads the Tag as
            // the image path.
            buttonLoadHeader.Tag = "";
            repKey = reportKey;

            // The size combo boxes offer preset values, but Save parses their Text, so a typed
            // value is also accepted if it converts to an integer.
            textBoxFooterSize.ItemsSource = globalvars.fontSizes;      // Load font size values into combo boxes
            textBoxTitleSize.ItemsSource = globalvars.fontSizes;
            textBoxHeaderSize.ItemsSource = globalvars.fontSizes;
        }

 
        /// <summary>
        /// Read in Window_Loaded and filled in Save. The caller can read it after a true dialog
        /// result.
        /// </summary>
        public ReportSettings rep = new ReportSettings();           // Initialise object to store parameters as the definitions may have changed just before launching the window

        /// <summary>
        /// The path goes into the Tag only after IsValidImage passes. A cancelled dialog keeps the
        /// previous Tag. An exception clears it to null, so a later Save stores a null headerImage.
        /// </summary>
        private void LoadImageClick(object sender, RoutedEventArgs e)     // load an image for inclusion on report header
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                if (ofd.ShowDialog() == true)
                {
                    if (!CommonFunctions.IsValidImage(ofd.FileName))        // check that the selected file is a valid image format
                    {
                        Message.Popup("Invalid image selected", buttonLoadHeader);
                        return;
                    }
                   
                    buttonLoadHeader.Tag = ofd.FileName;                    // Set image file to the button Tag for easy future reference
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to load image file, image not set", ex.Message);
                buttonLoadHeader.Tag = null;
            }
        }

        /// <summary>
        /// Checks only the header image height and width: each must parse as Int32 and not be
        /// negative, so zero passes. The first failing field gets the popup. Font sizes are not
        /// checked here; a bad one fails in Save's conversion block instead.
        /// </summary>
        private bool validateSettings()                     // Numeric validation
        {
            int value;
            if (!Int32.TryParse(textBoxHeaderHeight.Text, out value))
            {
                Message.Popup("Invalid image size value", textBoxHeaderHeight);
                return false;
            }
            if (!Int32.TryParse(textBoxHeaderWidth.Text, out value))
            {
                Message.Popup("Invalid image size value", textBoxHeaderWidth);
                return false;
            }

            // Both TryParse calls above succeeded, so these conversions cannot throw.
            if (Convert.ToInt32(textBoxHeaderHeight.Text) < 0)
            {
                Message.Popup("value must be positive", textBoxHeaderHeight);
                return false;
            }
            if (Convert.ToInt32(textBoxHeaderWidth.Text) < 0)
            {
                Message.Popup("value must be positive", textBoxHeaderWidth);
                return false;
            }
            return true;
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            if (!validateSettings())                                        // check for valid numbers
                return;

            // These text values are assigned before the conversion block. If a conversion fails,
            // rep already holds them while the window stays open without a dialog result.
            rep.footer = textBoxFooter.Text;
            rep.header = textBoxHeader.Text;
            rep.title = textBoxTitle.Text;
            rep.headerImage = (string)buttonLoadHeader.Tag;
            rep.font = comboBoxFont.Text;
            try
            {
                rep.headerImageH = Convert.ToInt32(textBoxHeaderHeight.Text);
                rep.headerImageW = Convert.ToInt32(textBoxHeaderWidth.Text);
                // The font size combo boxes are editable, so non-numeric text here throws and ends
                // up in the catch below.
                rep.footerSize = Convert.ToInt32(textBoxFooterSize.Text);
                rep.headerSize = Convert.ToInt32(textBoxHeaderSize.Text);
                rep.titleSize = Convert.ToInt32(textBoxTitleSize.Text);

                rep.theme = comboBox1.Text;

            }
            catch(Exception ex)
            {
                Message.Show("Error while converting image parameters\n"+ex.Message, "");
                return;
            }
            // The caller's ShowDialog returns true only on this path. Closing through buttonClose
            // leaves the dialog result unset.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Copies rep into the controls, then looks for an existing task named repKey to show
        /// whether the report is already scheduled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)            // Window initialisation, load preferences
        {
            
            textBoxFooter.Text = rep.footer;
            textBoxHeader.Text = rep.header;
            textBoxTitle.Text = rep.title;
            textBoxHeaderHeight.Text = rep.headerImageH.ToString();
            textBoxHeaderWidth.Text = rep.headerImageW.ToString();
            textBoxFooterSize.Text = rep.footerSize.ToString();
            textBoxHeaderSize.Text = rep.headerSize.ToString();
            textBoxTitleSize.Text = rep.titleSize.ToString();
            buttonLoadHeader.Tag = rep.headerImage;
            comboBoxFont.Text = rep.font;
            comboBox1.Text = rep.theme;
            // Only the date part of the picker is used when scheduling, so this presets today's
            // date. Close to midnight it presets tomorrow. For example, at 23:58 it becomes the
            // next day.
            datePicker1.SelectedDate = DateTime.Now.AddMinutes(5);
            try
            {
                // If a task with this name exists, the tooltip shows its next run time and the
                // button turns green. If the lookup or the read fails, the empty catch leaves the
                // button as it was.
                TaskService ts = new TaskService();
                buttonSchedule.ToolTip = ts.RootFolder.Tasks[repKey].NextRunTime.ToString();
                buttonSchedule.Background = new SolidColorBrush(System.Windows.Media.Colors.Green);
            }
            catch (Exception)
            {
            }
        }

        private void radioOnce_Checked(object sender, RoutedEventArgs e)
        {
            // Checked handlers can fire during InitializeComponent, before the group boxes are
            // assigned, so a null group means the window is still being built.
            if (groupDaily != null)                     // check for null as may be executed in initialisation
            {
                groupDaily.Visibility = System.Windows.Visibility.Collapsed;
                groupWeekly.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void radioDaily_Checked(object sender, RoutedEventArgs e)
        {
            if (groupWeekly != null)
            {
                groupWeekly.Visibility = System.Windows.Visibility.Collapsed;
                groupDaily.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void radioWeekly_Checked(object sender, RoutedEventArgs e)
        {
            if (groupDaily != null)
            {
                groupDaily.Visibility = System.Windows.Visibility.Collapsed;
                groupWeekly.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Validates the schedule inputs, builds a task definition with its triggers and action,
        /// and registers it under repKey. Any exception from the scheduler is shown in the outer
        /// catch.
        /// </summary>
        private void buttonSchedule_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                int intValue = 0;

                if (datePicker1.SelectedDate == null)
                {
                    Message.Popup("Please enter a date to start shedule", datePicker1);
                    return;
                }
                // The day and week counts only need to parse as Int32 here. They are later
                // converted with Convert.ToInt16, so values outside the Int16 range throw and
                // reach the outer catch.
                if (radioDaily.IsChecked == true)
                    if (!Int32.TryParse(textBoxDays.Text, out intValue))
                    {
                        Message.Popup("Enter a valid number of days", textBoxDays);
                        return;
                    }
                if (radioWeekly.IsChecked == true)
                {
                    if (!Int32.TryParse(textBoxWeeks.Text, out intValue))
                    {
                        Message.Popup("Enter a valid number of weeks", textBoxWeeks);
                        return;
                    }
                }

                // Hour must be 0–23 and minute 0–59. These bounds make the AddHours and AddMinutes
                // below stay within the chosen day.
                if (!Int32.TryParse(timeHour.Text, out intValue) || intValue > 23 || intValue < 0)
                {
                    Message.Popup("Enter a valid hour", timeHour);
                    return;
                }
                if (!Int32.TryParse(timeMins.Text, out intValue) || intValue > 59 || intValue < 0)
                {
                    Message.Popup("Enter a valid minute", timeMins);
                    return;
                }

                // Example: a picked day with hour 7 and minutes 30 gives that day at 07:30.
                DateTime startDateTime = datePicker1.SelectedDate.Value.Date;            // Create a DateTime parameters
                startDateTime = startDateTime.AddHours(Convert.ToInt32(timeHour.Text));
                startDateTime = startDateTime.AddMinutes(Convert.ToInt32(timeMins.Text));

                // The start is compared with the local clock, so a time earlier today is rejected.
                if (startDateTime < DateTime.Now)
                {
                    Message.Popup("Scheduled start cannot be in the past", datePicker1);
                    return;
                }

                TaskService ts = new TaskService();
                TaskDefinition td = ts.NewTask();                                   // Create new task and set values for Daily, Weekly or Once off
                td.RegistrationInfo.Description = "Schedule a Nominal Accounting Report: " + repKey;
                
                // Exactly one trigger type is chosen by the mode radio buttons. Once uses a single
                // time trigger at the start time.
                if (radioOnce.IsChecked == true)
                {
                    td.Triggers.Add(new TimeTrigger { StartBoundary = startDateTime });
                }
                else
                {
                    if (radioDaily.IsChecked == true)
                    {
                        td.Triggers.Add(new DailyTrigger {
                            DaysInterval = Convert.ToInt16(textBoxDays.Text),
                            StartBoundary = startDateTime
                        });
                    }
                    else
                    {
                        if (radioWeekly.IsChecked == true)
                        {
                            // Each checked weekday button adds its own weekly trigger with the
                            // same interval and start. If no weekday is checked, no trigger is
                            // added, which the count check below catches.
                            if (radioMon.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Monday
                                });
                            if (radioTue.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Tuesday
                                });
                            if (radioWed.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Wednesday
                                });
                            if (radioThu.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Thursday
                                });
                            if (radioFri.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Friday
                                });
                            if (radioSat.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Saturday
                                });
                            if (radioSun.IsChecked == true)
                                td.Triggers.Add(new WeeklyTrigger 
                                { 
                                    WeeksInterval = Convert.ToInt16(textBoxWeeks.Text), 
                                    StartBoundary = startDateTime,
                                    DaysOfWeek = DaysOfTheWeek.Sunday
                                });
                        }
                    }
                }
                // Zero triggers occurs in weekly mode with no weekday checked, or when no mode
                // button is checked. Nothing is registered in that case.
                if (td.Triggers.Count == 0)
                {
                    Message.Popup("Select at least one day of the week", radioMon);
                    return;
                }
                string arguments = "\"" + repKey +                                          // Set up parameters for sheduled execution
                        "\" \"" + textboxEmail.Text.Replace("\"", "").TrimEnd('\\') +
                        "\" \"" + globalvars.connection.Database +                
                        "\"";

                // The first command-line argument is the path of the running program, so the task
                // starts this same application with the report arguments.
                td.Actions.Add(new ExecAction(Environment.GetCommandLineArgs()[0], arguments, null));       // use this executable with calculated args
                ts.RootFolder.RegisterTaskDefinition(repKey, td);

                // Green marks a registered schedule, matching the colour Window_Loaded uses for an
                // existing task.
                buttonSchedule.Background = new SolidColorBrush(System.Windows.Media.Colors.Green);
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to schedule report\n" + ex.Message, "");
            }
        }

        /// <summary>
        /// Any failure of the delete is reported as a missing schedule, whatever its real cause.
        /// The button colour is not reset here.
        /// </summary>
        private void buttonUnSched_Click(object sender, RoutedEventArgs e)          // delete an existing scheduled event
        {
            try
            {
                TaskService ts = new TaskService();
                ts.RootFolder.DeleteTask(repKey);
            }
            catch (Exception)
            {
                Message.ShowInfo("Report schedule does not exist and cannot be deleted");
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting the dialog result, so the caller sees no true result and rep
            // keeps the values it had when the window loaded.
            Close();
        }
     }
}
