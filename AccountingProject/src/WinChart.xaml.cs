/*
 * Builds a chart window that runs SQL against the Firebird connection, turns the result rows into
 * label and amount records, and binds them to one of several chart series. Callers set the public
 * flags, chartName and dateGroupField first, then call InitChart, which shows the matching
 * selectors, stores the query and title, and calls runChart. runChart either hands the named
 * balance-trend charts to runChartAssetLiabilitiesTrend, which takes dates from SQL and balances
 * from GLedger, or runs SQLquery through replaceQuery and loadChartData. Both paths refill the
 * shared CatValues and CatValues3 collections, and setChartByChartType binds CatValues to the
 * series picked in the chart-type combo box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Controls.DataVisualization.Charting;
using FirebirdSql.Data.FirebirdClient;
using System.Collections.Generic;
using System.Windows.Documents;
using AccountingProject;

namespace AccountingProject
{
    public partial class WinChart : Window
    {
        /// <summary>
        /// Rows with one label and one amount. setChartByChartType binds them to the selected
        /// series, and each run clears and refills them.
        /// </summary>
        private ObservableCollection<Generic> CatValues = new ObservableCollection<Generic>();
        /// <summary>
        /// Rows with two amounts, bound to both column series at once for paired charts such as the
        /// asset/liability trend or use3cols queries.
        /// </summary>
        private ObservableCollection<Generic3> CatValues3 = new ObservableCollection<Generic3>();

        public WinChart()
        {
            InitializeComponent();
            // An empty dateGroupField keeps the group-by selector hidden and leaves #DATEGROUP#
            // untouched unless a caller sets a column name before InitChart.
            dateGroupField = "";
                dateRangeReport.dateRange = "This Year";
        }

               
        /// <summary>
        /// When true, the query's third column is read as a second amount and rows go to CatValues3
        /// instead of CatValues.
        /// </summary>
        public bool use3cols { get; set; }
        public bool allowSwitch { get; set; }

        public bool useDateRange { get; set; }
        public bool useAccountSelector { get; set; }

        public string SQLquery { get; set; }

        /// <summary>
        /// Date column name placed inside the #DATEGROUP# expression; a non-empty value also shows
        /// the group-by selector.
        /// </summary>
        public string dateGroupField { get; set; }
        
        public string chartTitle { get; set; }
        public string chartName { get; set; }

        /// <summary>
        /// Reads the flags and chartName to decide which controls appear, so they must be set
        /// before this call; it then stores the query and title and draws the chart once.
        /// </summary>
        public void InitChart(string query, string title)
        {
           

            if (dateGroupField.Length > 0)
            {
                comboBoxGroupBy.Visibility = System.Windows.Visibility.Visible;
                labelSelectAccount.Visibility = System.Windows.Visibility.Visible;
            }

            if (useDateRange)
            {
                dateRangeReport.Visibility = System.Windows.Visibility.Visible;
            }
            

            // Series 1 keeps its legend entry only for three-column charts, while series 2 through
            // 5 always lose theirs.
            if (!use3cols)                
            {
                chart1.Series[1].LegendItems.Clear();
            }
                
                
            chart1.Series[2].LegendItems.Clear();
            chart1.Series[3].LegendItems.Clear();
            chart1.Series[4].LegendItems.Clear();
            chart1.Series[5].LegendItems.Clear();

            if (useAccountSelector)
            {
                comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
                comboBoxAccount.SelectedIndex = 0;
                comboBoxAccount.Visibility = System.Windows.Visibility.Visible;
                labelSelectAccountName.Visibility = System.Windows.Visibility.Visible;
            }

            // accountTrend reuses the account combo box but fills it from getAccountDetails,
            // replacing the cheque-account list if useAccountSelector is also set.
            if (chartName == "accountTrend")
            {
                comboBoxAccount.ItemsSource = globalvars.getAccountDetails();
                comboBoxAccount.SelectedIndex = 0;
                comboBoxAccount.Visibility = System.Windows.Visibility.Visible;
                labelSelectAccountName.Visibility = System.Windows.Visibility.Visible;
            }
                

            if (allowSwitch)
            {
                comboBoxChart.Visibility = System.Windows.Visibility.Visible;
                labelSelectChart.Visibility = System.Windows.Visibility.Visible;
            }

            this.SQLquery = query;
            this.chartTitle = title;

            runChart();
        }

        /// <summary>
        /// The query only yields the grouped dates in the range, and its summed column is never
        /// read; each amount comes from a GLedger balance lookup for that date. With isAsset and
        /// isLiability both true, each row pairs the two header balances. Otherwise the first true
        /// flag, checked in the order asset, liability, bank, picks the single series.
        /// </summary>
        void runChartAssetLiabilitiesTrend(bool isAsset, bool isLiability, bool isBankTrend)
        {
            string sql = "select #DATEGROUP#, sum(0) from as_ledger l, as_accounts a "
                    + "  where (ac_group='ASSET' or ac_group='LIABILITY') and a.ac_id=l.ac_id "
                    + "and tx_date>='#STARTDT#' and tx_date<'#ENDDT#'  "
                    + " group by 1 ";

            // Fills #DATEGROUP# and the date bounds. This only happens when dateGroupField is set
            // and useDateRange is on; otherwise the placeholders stay literal.
            sql = replaceQuery(sql);

            FbCommand cmd = new FbCommand(sql, globalvars.connection);
            FbDataReader reader = cmd.ExecuteReader();

            int assetAccount = 0;
            int liabilityAccount = 0;
            int bankAccount = 0;

            if (isAsset)
            {
                // Ids are looked up once before the loop so every date reuses them. A flag left
                // false keeps its id at 0, and that id is then not read.
                assetAccount = globalvars.convertAccountToId("Assets");
            }
            if (isLiability)
            {
                liabilityAccount = globalvars.convertAccountToId("Liabilities");
            }

            if (isBankTrend)
            {
                // The bank account is taken from the combo box text, so BankAccountTrend relies on
                // the account selector being filled.
                bankAccount = globalvars.convertAccountToId(comboBoxAccount.Text);
            }

            CatValues.Clear();
            CatValues3.Clear();

            while (reader.Read())
            {
                // Each grouped date is the date passed to the balance lookup. With Month grouping,
                // for example, every row is the first day of a month.
                DateTime endingDate = Convert.ToDateTime(reader[0]);
                if (isAsset && isLiability)
                {

                    CatValues3.Add(new Generic3(Convert.ToDateTime(reader[0]).ToShortDateString(),
                        GLedger.getHeaderAccountBalanceAtDate(assetAccount,endingDate),
                       GLedger.getHeaderAccountBalanceAtDate(liabilityAccount, endingDate)));

                   
                }
                else if (isAsset)
                {
                    CatValues.Add(new Generic(Convert.ToDateTime(reader[0]).ToShortDateString(),
                        GLedger.getHeaderAccountBalanceAtDate(assetAccount, endingDate)));
                }
                else if (isLiability)
                {
                    CatValues.Add(new Generic(Convert.ToDateTime(reader[0]).ToShortDateString(),
                        GLedger.getHeaderAccountBalanceAtDate(liabilityAccount, endingDate)));
                }
                else if (isBankTrend)
                {
                    CatValues.Add(new Generic(Convert.ToDateTime(reader[0]).ToShortDateString(),
                        GLedger.getAccountBalanceAtDate(bankAccount, endingDate)));
                }
            }

            // The paired case binds both column series to the same CatValues3. The single-series
            // cases go through setChartByChartType so the chosen chart type applies.
            if (isAsset && isLiability)
            {
                SeriesColumn1.Title = "Assets Over Time";
                SeriesColumn2.Title = "Liabilities Over Time";
                SeriesColumn2.ItemsSource = CatValues3;
                SeriesColumn1.ItemsSource = CatValues3;

            }
            else if (isAsset)
            {
                SeriesColumn1.Title = "Assets Over Time";
                // The cast expects comboBoxChart to hold a selected ComboBoxItem. An exception
                // here reaches runChart's catch.
                string type = (string)((ComboBoxItem)comboBoxChart.SelectedItem).Content;
                setChartByChartType(type);

            }
            else if (isLiability)
            {
                SeriesColumn1.Title = "Liabilities Over Time";
                string type = (string)((ComboBoxItem)comboBoxChart.SelectedItem).Content;
                setChartByChartType(type);

            }
            else if (isBankTrend)
            {
                SeriesColumn1.Title = "Bank Account Balance";
                string type = (string)((ComboBoxItem)comboBoxChart.SelectedItem).Content;
                setChartByChartType(type);
            }


            AxisCategory1.Title = "Date";
        }

        /// <summary>
        /// Unbinds the pie and second column series first so data from the previous chart does not
        /// stay visible. Named trend charts return early. Other charts take their titles from the
        /// result's column names: column 0 names the category axis, column 1 the first series and,
        /// with use3cols, column 2 the second.
        /// </summary>
        private void runChart()
        {
            try
            {
                chart1.Title = chartTitle;

                this.SeriesPie1.ItemsSource = null;
                this.SeriesColumn2.ItemsSource = null;

                this.AxisValues1.Title = "Amount";

                if (chartName == "AssetTrend")
                {
                    runChartAssetLiabilitiesTrend(true, false,false);
                    return;
                }

                else if (chartName == "LiabilityTrend")
                {
                    runChartAssetLiabilitiesTrend(false, true,false);
                    return;
                }

                else if (chartName == "AssetLiabilityTrend")
                {
                    runChartAssetLiabilitiesTrend(true, true,false);
                    return;
                }

                else if (chartName == "BankAccountTrend")
                {
                    runChartAssetLiabilitiesTrend(false, false, true);
                    return;
                }


                List<string> columns = loadChartData(this.SQLquery);
               
                // After a database error loadChartData returns an empty list, so this indexing
                // throws and the outer catch reports it.
                SeriesColumn1.Title = columns[1];
                AxisCategory1.Title = columns[0];

                if (use3cols)
                {
                    this.SeriesColumn1.ItemsSource = CatValues3;
                    this.SeriesColumn2.ItemsSource = CatValues3;
                    this.SeriesColumn2.Title = columns[2];
                }
                else
                {
                    string type = (string)((ComboBoxItem)comboBoxChart.SelectedItem).Content;
                    setChartByChartType(type);
                }
                
            }
            catch (Exception e)
            {
                Message.Show("Error in running chart query", e.Message);
            }
        }

        /// <summary>
        /// Replaces placeholders in a fixed order: #STARTDT# and #ENDDT# together, only when both
        /// occur, then #DATEGROUP# from the group-by choice, then #ACCOUNT# for accountTrend. A
        /// group-by text other than Day, Month or Year leaves #DATEGROUP# in place.
        /// </summary>
        private string replaceQuery(string query)
        {
            if (useDateRange && query.Contains("#STARTDT#") && query.Contains("#ENDDT#"))
            {
                query = query.Replace("#STARTDT#", this.dateRangeReport.dateFromStr);
                query = query.Replace("#ENDDT#", this.dateRangeReport.dateToStr);
            }

            if (dateGroupField.Length > 0 && query.Contains("#DATEGROUP#"))
            {
                if (comboBoxGroupBy.Text == "Day")
                {
                    // Joins day, month and year with dots and casts the result to a date, so every
                    // row from the same calendar day gets the same group value.
                    query = query.Replace("#DATEGROUP#", "cast( EXTRACT(DAY from " + dateGroupField + " )||'.'||EXTRACT(MONTH from " + 
                        dateGroupField + " )||'.'||EXTRACT(YEAR from " + dateGroupField + " ) as date)");
                }

                else if (comboBoxGroupBy.Text == "Month")
                {
                    // Fixes the day at 1, so every row in a month maps to that month's first day.
                    query = query.Replace("#DATEGROUP#", "cast( '1.'||EXTRACT(MONTH from " +
                        dateGroupField + " )||'.'||EXTRACT(YEAR from " + dateGroupField + " ) as date)");
                }

                else if (comboBoxGroupBy.Text == "Year")
                {
                    // Fixes day and month at 1, so every row maps to the first day of its year.
                    query = query.Replace("#DATEGROUP#", "cast( '1.1.'||EXTRACT(YEAR from " + dateGroupField + " ) as date)");
                }


            }

            //Hack - hard coded only
          
            if (chartName == "accountTrend")
            {
                // Single quotes in the account name are doubled so it fits inside a quoted SQL
                // literal; a null Text becomes an empty string.
                query = query.Replace("#ACCOUNT#", (comboBoxAccount.Text ?? "").Replace("'", "''"));
            }

            return query;
        }

        /// <summary>
        /// Runs the filled query and turns each row into a label plus amounts rounded to two
        /// decimals. It returns the result's column names for use as titles. Only FbException is
        /// caught here, and it yields an empty list; other exceptions pass up to runChart.
        /// </summary>
        private List<string> loadChartData(string query)
        {
            try
            {
                query = replaceQuery(query);

                FbCommand cmd = new FbCommand(query, globalvars.connection);
                FbDataReader reader = cmd.ExecuteReader();

                CatValues.Clear();
                CatValues3.Clear();
               
                while (reader.Read())
                {
                    string label;

                    // DateTime labels use the short date format; any other value type uses its
                    // string form.
                    if (reader[0].GetType() == typeof(DateTime))
                    {
                        label = Convert.ToDateTime(reader[0]).ToShortDateString();
                    }
                    else
                    {
                        label = reader[0].ToString();
                    }


                    if (use3cols)
                    {
                        decimal val1 = 0;
                        decimal val2 = 0;
                        
                        // A NULL amount becomes 0. Math.Round uses banker's rounding by default,
                        // so 12.345 becomes 12.34.
                        if (reader[1].GetType() != typeof(DBNull))
                           { val1 = Math.Round(Convert.ToDecimal(reader[1]), 2); };
                        if (reader[2].GetType() != typeof(DBNull))
                        {  val2 = Math.Round(Convert.ToDecimal(reader[2]), 2);}


                        CatValues3.Add(new Generic3(label, val1, val2)); 

                    }
                    else
                    {
                        CatValues.Add(new Generic(label, Math.Round(Convert.ToDecimal(reader[1]), 2)));
                    }

                }
                
                // Column names come from the result metadata, so they are available even when the
                // query returned no rows.
                List<string> temp = new List<string>();

                temp.Add(reader.GetName(0));
                temp.Add(reader.GetName(1));

                if (use3cols)
                {
                    temp.Add(reader.GetName(2));
                }
                    
               return temp;   
                    
            }
            catch (FbException e)
            {
                Message.Show("Error while loadingc chart data:", e.Message);
                return new List<string>();
            }
        }


        private void buttonRun_Click(object sender, RoutedEventArgs e)
        {
            runChart();
        }

        private void comboBoxChart_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With no single-value rows there is nothing to rebind. This covers a switch
                // before any run and the paired charts, which fill only CatValues3.
                if (CatValues.Count == 0)
                {
                    return;
                }

                string type = (string)((ComboBoxItem)comboBoxChart.SelectedItem).Content;

                setChartByChartType(type);
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting support at support@ledgerapp.example", ex.Message);
            }
        }

        /// <summary>
        /// Unbinds every series, then binds CatValues to the series whose name matches; an
        /// unrecognised name leaves all series empty. An empty CatValues gets one "empty" row with
        /// 0 so the chart still has a point to draw.
        /// </summary>
        private void setChartByChartType(string s)
        {
            

            if (CatValues.Count == 0)
            {
                this.CatValues.Add(new Generic("empty", 0));
            }

            this.SeriesLine1.ItemsSource = null;
            this.SeriesArea1.ItemsSource = null;
            this.SeriesColumn1.ItemsSource = null;
            this.SeriesColumn2.ItemsSource = null;
            this.SeriesPie1.ItemsSource = null;
            this.SeriesBubble1.ItemsSource = null;

            if (s == "Bar")
            {
                this.SeriesColumn1.ItemsSource = CatValues;
            }
            else if (s == "Pie")
            {
                this.SeriesPie1.ItemsSource = CatValues;
            }
            else if (s == "Area")
            {
                this.SeriesArea1.ItemsSource = CatValues;
            }
            else if (s == "Bubble")
            {
                this.SeriesBubble1.ItemsSource = CatValues;
            }
            else if (s == "Line")
            {
                this.SeriesLine1.ItemsSource = CatValues;
            }
        }

        private void buttonPrintChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintDialog dialog = new PrintDialog();

                // ShowDialog returns a nullable bool; cancelling or closing the dialog gives
                // false, and nothing prints.
                if ((bool)dialog.ShowDialog().GetValueOrDefault())
                {
                    this.chart1.InvalidateVisual();
                    dialog.PrintVisual(this.chart1, "Chart Printing");
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while printing chart", ex.Message);
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
           

            // The chart's height follows the window: it is the window's actual height minus 188.
            // The height is only set when the window is taller than that, so it never goes
            // negative.
            if(this.ActualHeight > (188))
                this.chart1.Height = this.ActualHeight - (188);

         

        }


    }
}
