/*
 * Shows a report with header rows and their detail lines in one grid. The button handler runs the
 * header query and then the detail query into one DataSet, after swapping date placeholders for
 * the chosen range. The two tables are then linked by the key columns named in masterKey and
 * slaveKey. Only the header table is bound, and the detail rows hang under each header through
 * that link.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;

namespace AccountingProject.Reports
{
    /// <summary>
    /// GUI for report showing header and detail lines
    /// </summary>
    public partial class WinMasterDetail : Window
    {
        private bool IsSceduled;
        /// <summary>
        /// Header sql query
        /// </summary>
        public string SQLquery;
        /// <summary>
        /// Details sql query
        /// </summary>
        public string SQLqueryDetail;
        /// <summary>
        /// Any report identifier
        /// </summary>
        public string repKey;
        /// <summary>
        /// Master key - header row
        /// </summary>
        public string masterKey;
        /// <summary>
        /// Slave key - detail   row
        /// </summary>
        public string slaveKey;

        /// <summary>
        /// InitializeComponent must run first, because Expand and the event hookup both use
        /// masterGrid, which it creates.
        /// </summary>
        public WinMasterDetail(bool scheduled=false)
        {
            IsSceduled = scheduled;
            InitializeComponent();
            Expand();
            this.masterGrid.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
        }

        //****************************************************************************************
        private void Expand()
        {
            // Loops over a copy of the child contexts, so collapsing and expanding details does
            // not change the list being walked.
            List<DataGridContext> childContexts = new List<DataGridContext>(masterGrid.GetChildContexts());
            foreach (DataGridContext ct in childContexts)
            {
                // Each detail is collapsed and then expanded again, so every detail ends up open.
                ct.ParentDataGridContext.CollapseDetails(ct.ParentItem);

                ct.ParentDataGridContext.ExpandDetails(ct.ParentItem);
            }
        }

        //****************************************************************************************

        private void MainWindow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If a Reset leaves no visible columns, the first column is shown again so the grid
            // never has no columns at all.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (this.masterGrid.VisibleColumns.Count == 0)
                    CommonFunctions.UnhideFirstColumnIfAllHidden(this.masterGrid);
            }
        }

        private void runReportSimple()
        {
            try
            {
                string queryString = SQLquery;
                // The dates are filled in only when both placeholders are present. A query with
                // only "#STARTDT#" runs with that text left unchanged.
                if (SQLquery.Contains("#STARTDT#") && SQLquery.Contains("#ENDDT#"))
                {
                    queryString = SQLquery.Replace("#STARTDT#", dateRangeReport.dateFromStr);
                    queryString = queryString.Replace("#ENDDT#", dateRangeReport.dateToStr);
                }
                FbCommand cmd = new FbCommand(queryString, globalvars.connection);
                FbDataAdapter invs = new FbDataAdapter(cmd);
                DataSet returndata = new DataSet();
                invs.Fill(returndata, "master");

                queryString = SQLqueryDetail;
                if (SQLqueryDetail.Contains("#STARTDT#") && SQLqueryDetail.Contains("#ENDDT#"))
                {
                    queryString = SQLqueryDetail.Replace("#STARTDT#", dateRangeReport.dateFromStr);
                    queryString = queryString.Replace("#ENDDT#", dateRangeReport.dateToStr);
                }
                // The same command object backs the adapter, so changing its text makes the second
                // Fill run the detail query.
                cmd.CommandText = queryString;
                invs.Fill(returndata, "details");
                // The relation links master.masterKey to details.slaveKey. The false argument
                // means no constraints are created, so detail rows with no matching header do not
                // throw.
                DataRelation relation = new DataRelation("SubEmployees",
                   returndata.Tables["master"].Columns[masterKey],
                   returndata.Tables["details"].Columns[slaveKey], false);
                returndata.Tables["master"].ChildRelations.Add(relation);
                DataGridCollectionViewSource dc = new DataGridCollectionViewSource();
                dc.AutoFilterMode = AutoFilterMode.And;
                dc.DistinctValuesConstraint = DistinctValuesConstraint.All; 
                dc.AutoCreateItemProperties = true;
                // Only the header table is bound. Detail rows are reached through the child
                // relation added above.
                dc.Source = returndata.Tables["master"];
                masterGrid.ItemsSource = dc.View;
            }
            catch (Exception ex)
            {
                // Any failure in either query or the binding is shown as a message with its type
                // and stack trace. In that case the grid keeps its previous source.
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace, ex.GetType().ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void buttonRun_Click(object sender, RoutedEventArgs e)
        {
            runReportSimple();
        }
    }
}
