/*
 * Builds an aging report of unpaid balances for either receivables (sales) or payables
 * (purchases). The constructor makes that choice once, copies one set of SQL fragments into the
 * shared Prefix, Calc, Suffix and Filter1 fields, and fills filtersSales with four day-range
 * conditions. On load, five grouped queries (four age buckets and an unfiltered total) are merged
 * per card id into summaryRecord rows, followed by a Total row. Selecting a summary cell lists
 * that card's documents for the clicked bucket. It also recomputes the slider's weighted-age score
 * for the same card and bucket. Every query is assembled from those shared fields, so the
 * constructor must have set them before any query runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

namespace AccountingProject
{
    /// <summary>
    /// One row of the summary grid: a card's outstanding balance split by days past due, plus its
    /// overall outstanding total. It is also used for the Total row, whose id stays 0.
    /// </summary>
    public class summaryRecord
    {
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// The bucket amounts follow filtersSales in order: under 30 days, 30–59, 60–89, and 90 or
        /// more days past the due date. A bucket with no positive sum for the card stays 0.
        /// </summary>
        public decimal to30 { get; set; }
        public decimal to60 { get; set; }
        public decimal to90 { get; set; }
        public decimal more90 { get; set; }
        /// <summary>
        /// Outstanding amount regardless of age. It is filled only for cards already found in at
        /// least one bucket.
        /// </summary>
        public decimal total { get; set; }
    }

    public partial class WinAnalyzePay : Window
    {
        /// <summary>
        /// Outstanding amount per card (total due minus paid), grouped by salesSuffix. An aging
        /// condition from filtersSales is placed between this and the suffix, which is why each
        /// condition starts with AND.
        /// </summary>
        private string salesPrefix = "SELECT CA_NAME,SA_CARDID,SUM(SA_TOTALDUE-SA_PAID) as Pay FROM AS_SALES S, AS_CARDS A WHERE CA_ID=SA_CARDID ";
        /// <summary>
        /// Gives each document's age in days since its due date (negative when not yet due) and its
        /// unpaid amount, for calculateAverage. It has no WHERE of its own; salesFilter1 supplies
        /// one.
        /// </summary>
        private string salesCalc = "SELECT date 'Now'-SA_DUEDATE as DAYS, SA_TOTALDUE-SA_PAID as AMOUNT FROM AS_SALES ";
        /// <summary>
        /// HAVING drops cards whose net outstanding sum in the queried range is zero or negative,
        /// so credits can keep a card out of a bucket.
        /// </summary>
        private string salesSuffix = " group by CA_NAME,SA_CARDID having SUM(SA_TOTALDUE-SA_PAID) >0";
        /// <summary>
        /// Completed with a card id in calculateAverage, e.g. where SA_CARDID=42.
        /// </summary>
        private string salesFilter1 = "where SA_CARDID=";

        /// <summary>
        /// Purchase counterparts of the sales fragments above, with the same shape but PO_ columns.
        /// </summary>
        private string purchPrefix = "SELECT CA_NAME,PO_CARDID,SUM(PO_TOTALDUE-PO_PAID) as Pay FROM AS_PURCHASES S, AS_CARDS A WHERE CA_ID=PO_CARDID ";
        private string purchCalc = "SELECT date 'Now'-PO_DUEDATE as DAYS, PO_TOTALDUE-PO_PAID as AMOUNT FROM AS_PURCHASES ";
        private string purchSuffix = " group by CA_NAME,PO_CARDID having SUM(PO_TOTALDUE-PO_PAID)>0";
        private string purchFilter1 = "where PO_CARDID=";

        /// <summary>
        /// Active fragments copied from the sales or purchase set by the constructor.
        /// </summary>
        private string Prefix = "";
        private string Calc = "";
        private string Suffix = "";
        private string Filter1 = "";
        /// <summary>
        /// Four aging conditions indexed 0–3 (under 30, 30–59, 60–89, 90+ days). In payables mode
        /// it holds the purchase conditions.
        /// </summary>
        private List<string> filtersSales = new List<string>();
        /// <summary>
        /// 1 selects receivables; any other value selects payables.
        /// </summary>
        private int recvORpay;

        public WinAnalyzePay(int _recvORpay)
        {            
            InitializeComponent();
            globalvars.setTheme(Main.Default.DataGridTheme, datagridSummary);
            globalvars.setTheme(Main.Default.DataGridTheme, datagridDetails);
            recvORpay = _recvORpay;

            if (recvORpay == 1) // accounts receivable
            {
                Title = "Accounts receivable";
                // setting aging filters... 
                filtersSales.Add(" AND date 'Now'-SA_DUEDATE<30 ");
                // Bounds are half-open, e.g. [30,60), so each document age falls in exactly one of
                // the four buckets.
                filtersSales.Add(" and date 'Now'-SA_DUEDATE<60 and date 'Now'-SA_DUEDATE>=30 ");
                filtersSales.Add(" AND date 'Now'-SA_DUEDATE<90 and date 'Now'-SA_DUEDATE>=60 ");
                filtersSales.Add(" And date 'Now'-SA_DUEDATE>=90 ");
                Prefix = salesPrefix;
                Calc = salesCalc;
                Suffix = salesSuffix;
                Filter1 = salesFilter1;
            }
            else // accounts payable
            {
                Title = "Accounts payable";
                // Only the payables branch relabels these headers; receivables keeps the labels'
                // existing content.
                label1.Content = "Summary Of Accounts Payable:";
                label2.Content = "Account Payable to Supplier:";
                // setting aging filters... 
                filtersSales.Add(" AND date 'Now'-PO_DUEDATE<30 ");
                filtersSales.Add(" and date 'Now'-PO_DUEDATE<60 and date 'Now'-PO_DUEDATE>=30 ");
                filtersSales.Add(" AND date 'Now'-PO_DUEDATE<90 and date 'Now'-PO_DUEDATE>=60 ");
                filtersSales.Add(" And date 'Now'-PO_DUEDATE>=90 ");
                Prefix = purchPrefix;
                Calc = purchCalc;
                Suffix = purchSuffix;
                Filter1 = purchFilter1;
            }
        }


        /// <summary>
        /// Sets slider1 to a 0–100 score: the sum of days×amount over all rows, divided by (largest
        /// amount × largest days among positive-amount rows), times 100. With id -1 every document
        /// is scanned; otherwise only the card's documents, narrowed further by filter. Example:
        /// rows (10 days, 100) and (40 days, 50) give 1000+2000=3000, divided by 100×40=4000, times
        /// 100, so the slider is 75.
        /// </summary>
        private void calculateAverage(string filter,int id)
        {
            FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand
                 ("", globalvars.connection);

            string filter1 = "";
            // A non-empty filter needs an id other than -1, because the filter starts with AND and
            // only filter1 provides the WHERE.
            if (id != -1)
                filter1 = Filter1 + id.ToString();
            
            cmd.CommandText = Calc + filter1 + filter;

            FirebirdSql.Data.FirebirdClient.FbDataReader rdr = cmd.ExecuteReader();


            decimal total = 0,amount=0,days=0;
            
            while (rdr.Read())
            {            
                // Days are converted to int, and rows that are not yet due contribute negative
                // products that lower the sum.
                total += ((decimal)(Convert.ToInt32(rdr[0])) * Convert.ToDecimal(rdr[1]));
                // Only rows with a positive amount can set the largest-days factor of the
                // denominator.
                if ( ((decimal)Convert.ToInt32(rdr[0]))  >days && Convert.ToDecimal(rdr[1]) > 0)
                    days = (decimal)Convert.ToInt32(rdr[0]);

                if (Convert.ToDecimal(rdr[1])>amount)
                    amount = Convert.ToDecimal(rdr[1]);               
            }

            // When no row is overdue, nothing is owed, or there are no rows at all, the slider
            // shows 0 instead of dividing by zero.
            if (amount==0 || days ==0)
            {
                slider1.Value = 0;
                return;
            }

            slider1.Value = (int)Math.Round(total / (amount * days) *100);            
        }


        /// <summary>
        /// Runs when the window loads. It first sets the overall score with no card or bucket
        /// filter, then fills the summary grid. The previous reader is closed before each new
        /// ExecuteReader on the same command.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // calculate our average
                calculateAverage("",-1);

                // now run the analysis
                // ######## datagridSummary
                Dictionary<int, summaryRecord> records = new Dictionary<int,summaryRecord>();

                // getting to 30...
                FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand
                     ("", globalvars.connection);

                // Under-30 bucket: each returned card starts a new record keyed by its id from
                // column 1.
                string sql =Prefix + filtersSales[0] + Suffix;
                cmd.CommandText = sql;
                FirebirdSql.Data.FirebirdClient.FbDataReader rdr = cmd.ExecuteReader();                
                while (rdr.Read())
                {
                    summaryRecord rec = new summaryRecord()
                    {
                        name = rdr[0].ToString(),
                        id = Convert.ToInt32(rdr[1]),
                        to30 = Convert.ToDecimal(rdr[2])
                    };
                    records[rec.id] = rec;
                }


                // getting to 60...
                rdr.Close();
                sql =Prefix + filtersSales[1] + Suffix;
                cmd.CommandText = sql;
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // A card first seen in a later bucket gets a new record with only that bucket
                    // set; its name comes from column 0 either way.
                    if (records.ContainsKey(Convert.ToInt32(rdr[1])))
                        records[Convert.ToInt32(rdr[1])].to60 = Convert.ToDecimal(rdr[2]);
                    else
                    {
                        summaryRecord rec = new summaryRecord()
                        {
                            name = rdr[0].ToString(),
                            id = Convert.ToInt32(rdr[1]),
                            to60 = Convert.ToDecimal(rdr[2])
                        };
                        records[rec.id] = rec;
                    }
                }

                // getting to 90...
                rdr.Close();
                sql = Prefix + filtersSales[2] + Suffix;
                cmd.CommandText = sql;
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    if (records.ContainsKey(Convert.ToInt32(rdr[1])))
                        records[Convert.ToInt32(rdr[1])].to90 = Convert.ToDecimal(rdr[2]);
                    else
                    {
                        summaryRecord rec = new summaryRecord()
                        {
                            name = rdr[0].ToString(),
                            id = Convert.ToInt32(rdr[1]),
                            to90 = Convert.ToDecimal(rdr[2])
                        };
                        records[rec.id] = rec;
                    }                    
                }

                // getting more than 90...
                rdr.Close();
                sql = Prefix + filtersSales[3] + Suffix;
                cmd.CommandText = sql;
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    if (records.ContainsKey(Convert.ToInt32(rdr[1])))
                        records[Convert.ToInt32(rdr[1])].more90 = Convert.ToDecimal(rdr[2]);
                    else
                    {
                        summaryRecord rec = new summaryRecord()
                        {
                            name = rdr[0].ToString(),
                            id = Convert.ToInt32(rdr[1]),
                            more90 = Convert.ToDecimal(rdr[2])
                        };
                        records[rec.id] = rec;
                    }
                }

                // getting total
                rdr.Close();
                // With no bucket condition, this returns each card's whole outstanding sum.
                sql = Prefix + Suffix;
                cmd.CommandText = sql;
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // Cards missing from the dictionary are ignored, so the total query never
                    // creates a row by itself.
                    if (records.ContainsKey(Convert.ToInt32(rdr[1])))
                        records[Convert.ToInt32(rdr[1])].total = Convert.ToDecimal(rdr[2]);
                }

                // Accumulates the column sums for the final row. Its name "Total" is what the
                // selection handler checks to skip it.
                summaryRecord totals = new summaryRecord();


                // show the info...
                datagridSummary.Items.Clear();
                totals.name = "Total";
                // Each card record is added to the grid while its amounts are added into totals;
                // the Total row is appended after all cards.
                for (int a = 0; a < records.Keys.Count; a++)
                {
                    totals.more90 += records.ElementAt(a).Value.more90;
                    totals.to30 += records.ElementAt(a).Value.to30;
                    totals.to60 += records.ElementAt(a).Value.to60;
                    totals.to90 += records.ElementAt(a).Value.to90;
                    totals.total += records.ElementAt(a).Value.total;
                    datagridSummary.Items.Add(records.ElementAt(a).Value);
                }
                datagridSummary.Items.Add(totals);
            }
            catch (Exception ex)
            {
                // Errors from any query or conversion are reported here and the window stays open.
                Message.Show("Error whie getting summary receivable\n",ex.Message);
            }
        }

        /// <summary>
        /// Drills into the clicked summary cell. The column's field name picks the aging condition,
        /// the row gives the card id, and the details grid is refilled with that card's documents
        /// in that bucket. calculateAverage then reruns for the same card and condition, so the
        /// slider reflects the selection.
        /// </summary>
        private void datagridSummary_SelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            try
            {
                // If no column is current this throws, and the outer handler reports it.
                string field = datagridSummary.CurrentColumn.FieldName;
                summaryRecord rec = (summaryRecord)datagridSummary.CurrentItem;
                if (rec == null) return;
                if (field == null) return;
                // The Total row has no card id, so selecting it changes nothing.
                if (rec.name == "Total") return;
                string filter = "";
                // Columns other than the four buckets, such as name or total, leave the filter
                // empty, so all of that card's documents are listed.
                switch (field)
                {
                    case "to30":
                        filter = filtersSales[0];
                        break;
                    case "to60":
                        filter = filtersSales[1];
                        break;
                    case "to90":
                        filter = filtersSales[2];
                        break;
                    case "more90":
                        filter = filtersSales[3];
                        break;
                }
                try
                {
                    if (recvORpay == 1)// accounts receivable
                    {
                        // Terms and payment method are inner-joined, so a document without a
                        // matching term or pay-method row is not listed.
                        string sql = "select SA_TYPE,SA_INVOICEID,CA_NAME,TE_DESC,SA_SHIPPING, " +
                            "SA_DATE,SA_DUEDATE,SA_SHIPDATE,SA_CUSTPO,SA_COMMENT, " +
                            "SA_FREIGHT,SA_GLMEMO,PA_DESC,SA_PAYDETAILS,SA_TOTALDUE,SA_PAID "+
                            " from AS_SALES S, AS_CARDS C, AS_TERMS T, AS_PAYMETHOD P where "+
                            "S.SA_CARDID=C.CA_ID and T.TE_ID=S.SA_TERMID and "+
                            "S.SA_PAYMETHOD=P.PA_ID and SA_CARDID="+rec.id.ToString() + filter ;

                        FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand
                            (sql, globalvars.connection);
                        FirebirdSql.Data.FirebirdClient.FbDataReader rdr = cmd.ExecuteReader();
                        // The grid is cleared only after the query has executed, so a failing
                        // query keeps the previous details.
                        datagridDetails.Items.Clear();

                        while (rdr.Read())
                        {
                            SaleRecord srec = new SaleRecord(SaleRecordType.Invoice);
                            srec.type = rdr["SA_TYPE"].ToString();
                            srec.invoiceid = Convert.ToInt32(rdr["SA_INVOICEID"].ToString());
                            srec.card = rdr["CA_NAME"].ToString();
                            srec.terms = rdr["TE_DESC"].ToString();
                            srec.shipping = (rdr["SA_SHIPPING"].ToString());
                            // Converting a null date throws an exception that is not an
                            // FbException, so the outer handler reports it.
                            srec.invoiceDate = Convert.ToDateTime(rdr["SA_DATE"]);
                            srec.dueDate = Convert.ToDateTime(rdr["SA_DUEDATE"]);
                            srec.shipDate = Convert.ToDateTime(rdr["SA_SHIPDATE"]);
                            srec.customerPO = rdr["SA_CUSTPO"].ToString();
                            srec.comment = rdr["SA_COMMENT"].ToString();                            
                            srec.glmemo = rdr["SA_GLMEMO"].ToString();
                            srec.paymethod = rdr["PA_DESC"].ToString();
                            srec.paydetails = rdr["SA_PAYDETAILS"].ToString();
                            srec.totalDue = Convert.ToDecimal(rdr["SA_TOTALDUE"].ToString());
                            srec.totalPaid = Convert.ToDecimal(rdr["SA_PAID"].ToString());
                            datagridDetails.Items.Add(srec);
                        }
                    }
                    else // accounts payable
                    {
                        // Purchases have no type or customer PO columns, so those SaleRecord
                        // fields keep whatever the constructor set.
                        string sql = "select PO_ID,CA_NAME,TE_DESC,PO_SHIPPING, " +
                            "PO_DATE,PO_DUEDATE,PO_SHIPDATE,PO_COMMENT, " +
                            "PO_FREIGHT,PO_GLMEMO,PA_DESC,PO_TOTALDUE,PO_PAID,PO_PAYDETAILS "+
                            " from AS_PURCHASES S, AS_CARDS C, AS_TERMS T, AS_PAYMETHOD P where " +
                            "S.PO_CARDID=C.CA_ID and T.TE_ID=S.PO_TERMID and " +
                            "S.PO_PAYMETHOD=P.PA_ID and PO_CARDID=" + rec.id.ToString() + filter;

                        FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand
                            (sql, globalvars.connection);
                        FirebirdSql.Data.FirebirdClient.FbDataReader rdr = cmd.ExecuteReader();
                        datagridDetails.Items.Clear();

                        while (rdr.Read())
                        {
                            SaleRecord srec = new SaleRecord(SaleRecordType.Purchase);
                            srec.invoiceid = Convert.ToInt32(rdr["PO_ID"].ToString());
                            srec.card = rdr["CA_NAME"].ToString();
                            srec.terms = rdr["TE_DESC"].ToString();
                            srec.shipping = (rdr["PO_SHIPPING"].ToString());
                            srec.invoiceDate = Convert.ToDateTime(rdr["PO_DATE"]);
                            srec.dueDate = Convert.ToDateTime(rdr["PO_DUEDATE"]);
                            srec.shipDate = Convert.ToDateTime(rdr["PO_SHIPDATE"]);
                            srec.comment = rdr["PO_COMMENT"].ToString();
                            srec.glmemo = rdr["PO_GLMEMO"].ToString();
                            srec.paymethod = rdr["PA_DESC"].ToString();
                            srec.paydetails = rdr["PO_PAYDETAILS"].ToString();
                            srec.totalDue = Convert.ToDecimal(rdr["PO_TOTALDUE"].ToString());
                            srec.totalPaid = Convert.ToDecimal(rdr["PO_PAID"].ToString());
                            datagridDetails.Items.Add(srec);
                        }
                    }
                    // Runs after the details load. With an empty filter (name or total column), it
                    // scores all of the card's documents.
                    calculateAverage(filter,rec.id);
                }
                catch (FirebirdSql.Data.FirebirdClient.FbException ex)
                {
                    Message.Show("Error whie getting summary receivable\n",
                        ex.Message);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Nominal support at support@helpdesk.example", ex.Message);
            }
        }

        /// <summary>
        /// Keeps slider1 filling the canvas. label3 takes the canvas dimensions crosswise: its
        /// width from the canvas height and its height from the canvas width.
        /// </summary>
        private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            slider1.Height = canvas1.ActualHeight;
            slider1.Width = canvas1.ActualWidth;
            label3.Width = canvas1.ActualHeight;
            label3.Height = canvas1.ActualWidth;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
