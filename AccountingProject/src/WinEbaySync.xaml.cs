/*
 * Imports eBay orders for an account and turns each into entries in the accounting program.
 * Loading is step one: GetOrdersFromEBay fetches the buyer and seller orders in the chosen date
 * range through the eBay SDK and copies them into EBayOrder rows in orderlist, which is bound to
 * the grid. While loading, it also creates a card for any shipping name that is not yet known, and
 * converts foreign-currency amounts at the rate of the order's PayPal payment. Sync is step two:
 * buttonSync_Click walks orderlist and opens a transfer, payment, invoice, purchase or fee window,
 * pre-filled from each order and the default account combo boxes, one modal window after another.
 * A token is needed before any load; buttonFetchToken_Click and browser_NavigateComplete2 can
 * fetch one through the eBay sign-in page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using SHDocVw;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Data.Common;
using mshtml;

using FirebirdSql.Data.FirebirdClient;
using eBay.Service.Core.Sdk;
using eBay.Service.Call;
using eBay.Service.Core.Soap;

namespace AccountingProject
{
    public partial class WinEBaySync : System.Windows.Window
    {
        /// <summary>
        /// Rows that checkBoxAll_Checked and checkBoxAll_Unchecked mark or unmark before putting
        /// them in the grid.
        /// </summary>
        ObservableCollection<RegisterTx> transactions = new ObservableCollection<RegisterTx>();
        ObservableCollection<RegisterItem> lines = new ObservableCollection<RegisterItem>();
        /// <summary>
        /// Orders from the last load. buttonLoad_Click binds the grid to this collection,
        /// GetOrdersFromEBay clears and refills it, and buttonSync_Click reads it. Because it is
        /// observable, the grid shows rows as they are added.
        /// </summary>
        ObservableCollection<EBayOrder> orderlist = new ObservableCollection<EBayOrder>();
        /// <summary>
        /// Static, so every instance of this window shares one context built by GetApiContext. Each
        /// load writes the current token into it before calling eBay.
        /// </summary>
        static eBay.Service.Core.Sdk.ApiContext apiContext;
        /// <summary>
        /// Kept in a field so the browser window and its NavigateComplete2 subscription remain
        /// reachable after buttonFetchToken_Click returns.
        /// </summary>
        SHDocVw.InternetExplorer browser;
        string token = String.Empty;

        public WinEBaySync()
        {
            this.InitializeComponent();

            // Both bank-type combos are filled from getAccountCheque, and the three income/expense
            // combos from getAccountDetails. buttonSync_Click refuses to run unless all five have
            // a selection.
            comboBoxPPAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxBankAccount.ItemsSource = globalvars.getAccountCheque();

            comboBoxPPSaleAccount.ItemsSource = globalvars.getAccountDetails();
            comboBoxPPPurchaseAccount.ItemsSource = globalvars.getAccountDetails();
            comboBoxFeesAccount.ItemsSource = globalvars.getAccountDetails();

            // Default accounts come from two stores: the PayPal and purchase accounts from
            // Main.Default, and the bank, sales and fees accounts from Util.setting. Setting Text
            // picks the matching item only if that name is in the ItemsSource.
            comboBoxPPAccount.Text = Main.Default.cbPPaccount;
            comboBoxBankAccount.Text = Util.setting["DefaultCheque"];
            comboBoxPPSaleAccount.Text = Util.setting["cbPPsales"];
            comboBoxPPPurchaseAccount.Text = Main.Default.cbPPpurchase;
            comboBoxFeesAccount.Text = Util.setting["cbPPfees"];
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The date range control takes its range from globalvars.commonDateRange.
            // GetOrdersFromEBay later reads dateFrom and dateTo from this control.
            dateRangePayPal.dateRange = globalvars.commonDateRange;
            // The bank account default is set again here, after the window has loaded, on top of
            // the value the constructor already set.
            comboBoxBankAccount.Text = Util.setting["DefaultCheque"];
        }

        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty token is stopped here, and the popup is anchored to the token box, so
                // no eBay call is made without one.
                if (textBoxToken.Text.Length == 0)
                {
                    Message.Popup("EBay token cannot be empty", this.textBoxToken);
                    return;
                }

                // The grid is bound to orderlist before the load, so the rows added by
                // GetOrdersFromEBay appear in it directly.
                dataGridControl1.ItemsSource = orderlist;
                GetOrdersFromEBay();
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying EBay", ex.Message);
            }
        }

        /// <summary>
        /// Makes sure a card exists for the order's shipping name, so the invoice, purchase and
        /// payment windows opened during sync can find the customer or supplier by that name.
        /// </summary>
        private void checkAndCreateCard(OrderType order, AddressType addr)
        {
            // Cards are matched on the exact name only. Two buyers with the same name share one
            // card.
            Cards card = globalvars.getCardbyName(addr.Name);
            // The new id is taken before the lookup. It both fills a new card and, at the check
            // below, tells a freshly built card apart from one found by name.
            int newCardId = globalvars.getNewCardId();

            if (card == null)
            {
                card = new Cards();
                card.id = newCardId;
                card.name = addr.Name;
                // The card's email comes from the order's seller email, not from the address
                // record.
                card.email = order.SellerEmail;
                card.phone = addr.Phone;
                card.cardType = "";
                card.locations = new BindingList<Location>();
                card.locations.Add(new Location());
                card.locations[0].cardId = card.id;
                // The two street lines are joined with a space. If Street1 is empty, the address
                // ends with a trailing space.
                card.locations[0].address = addr.Street + " " + addr.Street1;
                card.locations[0].city = addr.CityName;
                card.locations[0].country = addr.CountryName;
                // A new card gets exactly one location, named "Billing", even though it is filled
                // from the shipping address.
                card.locations[0].name = "Billing";
                card.locations[0].postcode = addr.PostalCode;
                card.locations[0].state = addr.StateOrProvince;
            }

            MainWindow mw = (MainWindow)System.Windows.Application.Current.MainWindow;
            // A card found by name is kept as it is; later imports use it by that name.
            if (card.id != newCardId) return;
            // Only a card built above reaches this line, because its id equals newCardId. The main
            // window's createnewCardItem stores it.
            mw.createnewCardItem(card);            
        }

        /// <summary>
        /// Builds the shared context on first use and returns the same object afterwards. It sets
        /// the SOAP endpoint, an empty credential and the Australia site. The token is not set
        /// here; GetOrdersFromEBay sets it on every load.
        /// </summary>
        private static ApiContext GetApiContext()
        {
            if (apiContext != null)
            {
                return apiContext;
            }            

            apiContext = new ApiContext();
            apiContext.SoapApiServerUrl = "https://api.ebay.com/wsapi";

            ApiCredential apiCredential = new ApiCredential();
            apiContext.ApiCredential = apiCredential;
            apiContext.Site = eBay.Service.Core.Soap.SiteCodeType.Australia;

            return apiContext;
        }

        /// <summary>
        /// Exchanges the application's credentials and secret id for a user token through
        /// FetchTokenCall. It uses its own context, separate from the shared one in GetApiContext.
        /// Every failure is written to the console and turns into an empty string, which
        /// browser_NavigateComplete2 then puts in the token box.
        /// </summary>
        private string GetUserTokens()
        {
            eBay.Service.Core.Sdk.ApiContext apiContext = new eBay.Service.Core.Sdk.ApiContext();

            // Set API Credentials
            apiContext.ApiCredential.ApiAccount.Developer       = "YOUR_DEVELOPER_ID";
            apiContext.ApiCredential.ApiAccount.Application     = "YOUR_APPLICATION_ID";
            apiContext.ApiCredential.ApiAccount.Certificate     = "YOUR_CERTIFICATE_ID";
            apiContext.ApiCredential.eBayAccount.UserName       = "sample_ebay_user";

            apiContext.SoapApiServerUrl = "https://api.ebay.com/wsapi";

            //If Error was triggered - try recalling again
            eBay.Service.Core.Sdk.CallRetry callRetry = new eBay.Service.Core.Sdk.CallRetry();

            //Time delay in seconds before retries
            callRetry.DelayTime = 1;

            //Maximum number of times to retry
            callRetry.MaximumRetries = 3;

            //Trigger retry if this error has occurred
            eBay.Service.Core.Soap.StringCollection ErrorCollection = new eBay.Service.Core.Soap.StringCollection();
            // The retry triggers are eBay error codes given as strings. A call that fails with any
            // of these codes or the exception types below is retried up to three times, one second
            // apart, before the catch blocks see the error.
            ErrorCollection.Add("10007");
            ErrorCollection.Add("2");
            ErrorCollection.Add("251");
            callRetry.TriggerErrorCodes = ErrorCollection;

            //Trigger retry in given exception types
            eBay.Service.Core.Soap.TypeCollection exceptionCollection = new eBay.Service.Core.Soap.TypeCollection();
            exceptionCollection.Add(typeof(System.Net.ProtocolViolationException));
            exceptionCollection.Add(typeof(eBay.Service.Core.Sdk.SdkException));
            callRetry.TriggerExceptions = exceptionCollection;
            apiContext.CallRetry = callRetry;

            //Set the timeout
            apiContext.Timeout = 120000;
            apiContext.Site = eBay.Service.Core.Soap.SiteCodeType.Australia;

            // The call takes its site from the context, so both are Australia. Compression is
            // enabled for the response.
            FetchTokenCall apiCall = new FetchTokenCall(apiContext);
            apiCall.Site = apiContext.Site;
            apiCall.EnableCompression = true;
            apiCall.SecretID = "YOUR_SECRET_ID";

            try
            {
                apiCall.Execute();
                // eBayToken holds the token only after Execute returns without an exception; each
                // catch below returns an empty string instead.
                return apiCall.eBayToken;
            }
            catch (eBay.Service.Core.Sdk.ApiException apiE)
            {
                Console.WriteLine(apiE.Message);
                return "";
            }
            catch (eBay.Service.Core.Sdk.SdkException sdkE)
            {
                Console.WriteLine(sdkE.Message);
                return "";
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return "";
            }
        }

        /// <summary>
        /// Fills orderlist from eBay and leaves it for buttonSync_Click. Any exception is shown as
        /// one message. Orders added before the failure stay in the list, and the currency
        /// conversion at the end is skipped for them.
        /// </summary>
        private void GetOrdersFromEBay()
        {
            // The wait cursor covers the whole call. The grid is emptied first, so a failed or
            // empty load leaves no rows from a previous one.
            this.Cursor = Cursors.Wait;
            orderlist.Clear();

            try
            {
                ApiContext apiContext = GetApiContext();
                // The token in the text box is written into the shared static context on every
                // load, so a changed token takes effect on the next load.
                apiContext.ApiCredential.eBayToken = textBoxToken.Text;

                GetOrdersCall apiCall = new GetOrdersCall(apiContext);
                TimeFilter tf = new TimeFilter();
                tf.TimeFrom = dateRangePayPal.dateFrom;
                tf.TimeTo = dateRangePayPal.dateTo;

                // Orders where the account was the buyer and where it was the seller are fetched
                // in two calls over the same time filter and combined into one collection, with
                // any status.
                OrderTypeCollection orders = apiCall.GetOrders(tf, TradingRoleCodeType.Buyer, OrderStatusCodeType.All);
                orders.AddRange(apiCall.GetOrders(tf, TradingRoleCodeType.Seller, OrderStatusCodeType.All));

                // With no orders, the method stops after the message and sets the cursor to null,
                // instead of the Arrow cursor set at the end.
                if (orders.Count == 0)
                {
                    Message.Show("No records returned from EBay", "");
                    this.Cursor = null;
                    return;
                }

                foreach (OrderType order in orders)
                {
                    EBayOrder eorder = new EBayOrder();

                    // Each money field is copied only when eBay sent it. Fields it left out keep
                    // whatever value a new EBayOrder starts with.
                    if (order.Total != null)
                    {
                        eorder.Total = Convert.ToDecimal(order.Total.Value);
                        eorder.Currency = order.Total.currencyID.ToString();
                    }
                    if (order.AmountPaid != null)
                        eorder.AmountPaid = Convert.ToDecimal(order.AmountPaid.Value);
                    if (order.Subtotal != null)
                        eorder.SubTotal = Convert.ToDecimal(order.Subtotal.Value);
                    if (order.AmountSaved != null)
                        eorder.AmountSaved = Convert.ToDecimal(order.AmountSaved.Value);
                    if (order.ShippingAddress != null)
                        eorder.ShippingName = order.ShippingAddress.Name;

                    eorder.OrderStatus = order.OrderStatus.ToString();
                    eorder.CreatedTime = order.CreatedTime;
                    eorder.OrderID = order.OrderID;
                    // These lines read CheckoutStatus and OrderStatus without null checks, unlike
                    // the money fields above.
                    eorder.CheckoutStatus = order.CheckoutStatus.Status.ToString();
                    eorder.BuyerUserID = order.BuyerUserID;
                    eorder.SellerEmail = order.SellerEmail;
                    eorder.UserRole = order.CreatingUserRole.ToString();

                    // Only the first external payment is read. Its PaymentOrRefundAmount is the
                    // amount convertAmountToAUD uses to work out the exchange rate.
                    if (order.ExternalTransaction.Count > 0)
                    {
                        eorder.FeeOrCreditAmount = (decimal)order.ExternalTransaction[0].FeeOrCreditAmount.Value;
                        eorder.PaymentOrRefundAmount = (decimal)order.ExternalTransaction[0].PaymentOrRefundAmount.Value;
                    }

                    if (order.ShippingDetails.CalculatedShippingRate != null)
                    {
                        if (order.ShippingDetails.CalculatedShippingRate.InternationalPackagingHandlingCosts != null)
                            eorder.IntlPackagingHandlingCosts = (decimal)order.ShippingDetails.CalculatedShippingRate.InternationalPackagingHandlingCosts.Value;
                        if (order.ShippingDetails.CalculatedShippingRate.PackagingHandlingCosts != null)
                            eorder.PackagingHandlingCosts = (decimal)order.ShippingDetails.CalculatedShippingRate.PackagingHandlingCosts.Value;
                    }

                    // Only the first international and the first domestic shipping option are
                    // copied. Any later options are ignored.
                    if (order.ShippingDetails.InternationalShippingServiceOption.Count > 0)
                    {                        
                        if (order.ShippingDetails.InternationalShippingServiceOption[0].ShippingServiceCost != null)
                            eorder.IntlShippingCost = (decimal)order.ShippingDetails.InternationalShippingServiceOption[0].ShippingServiceCost.Value;

                        if (order.ShippingDetails.InternationalShippingServiceOption[0].ShippingInsuranceCost != null)
                            eorder.IntlShippingInsuranceCost = (decimal)order.ShippingDetails.InternationalShippingServiceOption[0].ShippingInsuranceCost.Value;

                        if (order.ShippingDetails.InternationalShippingServiceOption[0].ShippingServiceAdditionalCost != null)
                            eorder.IntlShippingAdditionalCost = (decimal)order.ShippingDetails.InternationalShippingServiceOption[0].ShippingServiceAdditionalCost.Value;
                    }

                    if (order.ShippingDetails.ShippingServiceOptions.Count > 0)
                    {
                        if (order.ShippingDetails.ShippingServiceOptions[0].ShippingServiceCost != null)
                            eorder.ShippingCost = (decimal)order.ShippingDetails.ShippingServiceOptions[0].ShippingServiceCost.Value;

                        if (order.ShippingDetails.ShippingServiceOptions[0].ShippingInsuranceCost != null)
                            eorder.ShippingInsuranceCost = (decimal)order.ShippingDetails.ShippingServiceOptions[0].ShippingInsuranceCost.Value;

                        if (order.ShippingDetails.ShippingServiceOptions[0].ShippingServiceAdditionalCost != null)
                            eorder.ShippingAdditionalCost = (decimal)order.ShippingDetails.ShippingServiceOptions[0].ShippingServiceAdditionalCost.Value;
                    }

                    if (order.ShippingDetails.DefaultShippingCost != null)
                        eorder.DefaultShippingCost = (decimal)order.ShippingDetails.DefaultShippingCost.Value;

                    if (order.ShippingDetails.InsuranceFee != null)
                        eorder.InsuranceFee = (decimal)order.ShippingDetails.InsuranceFee.Value;

                    // The check is on SalesTax itself, but the value copied is its SalesTaxAmount.
                    if (order.ShippingDetails.SalesTax != null)
                        eorder.SalesTax = (decimal)order.ShippingDetails.SalesTax.SalesTaxAmount.Value;

                    // Each eBay transaction in the order becomes one EbayItem. Its SKU becomes
                    // Code, which the invoice and purchase dialogs match against the item list.
                    foreach (eBay.Service.Core.Soap.TransactionType transaction in order.TransactionArray)
                    {
                        EbayItem item = new EbayItem();

                        if (transaction.TotalPrice != null)
                            item.Amount = (decimal)transaction.TotalPrice.Value;

                        if (transaction.Item != null)
                        {
                            item.Code = transaction.Item.SKU;
                            item.Name = transaction.Item.Title;
                        }
                        item.Quantity = transaction.QuantityPurchased;

                        if (transaction.ActualHandlingCost != null)
                            item.ActualHandling = (decimal)transaction.ActualHandlingCost.Value;

                        if (transaction.ActualShippingCost != null)
                            item.ActualShipping = (decimal)transaction.ActualShippingCost.Value;

                        eorder.Items.Add(item);
                    }

                    // A card is created during the load, not during sync, for each order with a
                    // shipping address whose name is not yet a card.
                    if (order.ShippingAddress != null)
                        checkAndCreateCard(order, order.ShippingAddress);

                    orderlist.Add(eorder);
                }

                // Conversion runs only after every order is in the list. Because orderlist is
                // bound to the grid, the converted values replace the raw ones on screen.
                foreach (EBayOrder itx in orderlist)
                {
                    convertAmountToAUD(itx);
                }


            }
            catch (Exception ex)
            {                
                Message.Show("Ebay error", "Error while getting orders from EBay, possibly wrong token\n" + ex.Message );
            }

            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Brings an order in another currency to the account's currency by the rate of its
        /// external (PayPal) payment: PaymentOrRefundAmount is what reached the account for
        /// AmountPaid. Orders without such a payment, or paid at the same amount, keep their
        /// amounts.
        /// </summary>
        private void convertAmountToAUD(EBayOrder fx)
        {
            // For example, a USD order with AmountPaid 100.00 and PaymentOrRefundAmount 150.00 is
            // converted, while an order already marked AUD, or with either amount at zero, is left
            // unchanged. The zero check on AmountPaid also keeps the division below from dividing
            // by zero.
            if (fx.Currency == null || fx.Currency == "AUD" || fx.AmountPaid == 0 || fx.PaymentOrRefundAmount == 0)
                return;

            // In that example the rate is 150.00 / 100.00 = 1.5.
            decimal rate = fx.PaymentOrRefundAmount / fx.AmountPaid;
            if (rate == 1)
                return;

            // Each amount is multiplied by the rate and rounded to two decimals. At rate 1.5, an
            // item Amount of 33.33 becomes 49.995 and rounds to 50.00 (decimal rounds to even by
            // default), and Total 100.00 becomes 150.00.
            Func<decimal, decimal> aud = amount => Math.Round(amount * rate, 2);
            fx.Total = aud(fx.Total);
            fx.SubTotal = aud(fx.SubTotal);
            fx.AmountPaid = aud(fx.AmountPaid);
            fx.AmountSaved = aud(fx.AmountSaved);
            // PaymentOrRefundAmount is not converted, because it is already the amount in the
            // account's currency.
            fx.FeeOrCreditAmount = aud(fx.FeeOrCreditAmount);
            fx.ShippingCost = aud(fx.ShippingCost);
            fx.ShippingInsuranceCost = aud(fx.ShippingInsuranceCost);
            fx.ShippingAdditionalCost = aud(fx.ShippingAdditionalCost);
            fx.IntlShippingCost = aud(fx.IntlShippingCost);
            fx.IntlShippingInsuranceCost = aud(fx.IntlShippingInsuranceCost);
            fx.IntlShippingAdditionalCost = aud(fx.IntlShippingAdditionalCost);
            fx.PackagingHandlingCosts = aud(fx.PackagingHandlingCosts);
            fx.IntlPackagingHandlingCosts = aud(fx.IntlPackagingHandlingCosts);
            fx.DefaultShippingCost = aud(fx.DefaultShippingCost);
            fx.InsuranceFee = aud(fx.InsuranceFee);
            fx.SalesTax = aud(fx.SalesTax);
            foreach (EbayItem it in fx.Items)
            {
                it.Amount = aud(it.Amount);
                it.ActualHandling = aud(it.ActualHandling);
                it.ActualShipping = aud(it.ActualShipping);
            }
            // The currency is changed only after every amount is converted, so the first check in
            // this method stops the same order from being converted twice.
            fx.Currency = "AUD";
        }

        /// <summary>
        /// Records the fee (or credit) of the order's payment against the fees account, from the
        /// EBay account: a fee is money spent, a credit money received. No fee, no entry.
        /// </summary>
        private void showExpenseDialog(EBayOrder tx)
        {
            if (tx.FeeOrCreditAmount == 0) return;

            RegisterItem it = new RegisterItem();
            it.account = new StrTuple();
            it.account.str1 = comboBoxFeesAccount.Text;
            // The line always holds the positive size of the fee. Its sign picks the window type
            // below: a fee of 2.50 opens a Spend of 2.50, and -1.20 opens a Receive of 1.20.
            it.amount = Math.Abs(tx.FeeOrCreditAmount);
            // The fee line gets the tax code stored under cbPPNonGST, while sale and purchase
            // lines use cbPPGST from Main.Default.
            it.taxCode = Util.setting["cbPPNonGST"];
            it.note = "EBay fee: " + tx.OrderID;

            RegisterTx reg = new RegisterTx();
            reg.account = comboBoxPPAccount.Text;
            reg.payeeor = "EBay";
            reg.reference = tx.OrderID;
            reg.details = "EBay Fee: " + tx.UserRole + " " + tx.OrderStatus + " " + tx.Subject;

            // A new RegisterTx may already hold one empty line; the fee takes its place.
            if (reg.records.Count == 1)
                reg.records[0] = it;
            else
                reg.records.Add(it);
            // Totals are worked out before the window opens, so it shows the fee total at once.
            reg.updateTotals();

            WinSpend sw = new WinSpend(tx.FeeOrCreditAmount > 0 ? RegisterType.Spend : RegisterType.Receive);
            sw.RegisterRecord = reg;
            // The window is modal, so the sync loop waits here until the user closes it. Whether
            // the entry is saved is up to the user.
            sw.ShowDialog();
        }

        /// <summary>
        /// Opens a sale invoice pre-filled from the order: the card is the shipping name, the
        /// paid-today account is the PayPal combo, and the total paid is AmountPaid. It lists one
        /// line per eBay item, or a single line for the whole order when the order has no items.
        /// </summary>
        private void showInvoiceDialog(EBayOrder tx)
        {
            WinInvoice wnd = new WinInvoice("INVOICE");
            SaleItem item;
            ItemClass icod;

            // Any lines a new WinInvoice starts with are removed, so the window holds only the
            // lines added below.
            wnd.InvoiceRecord.records.Clear();
            wnd.InvoiceRecord.paidTodayAccount = comboBoxPPAccount.Text;
            wnd.InvoiceRecord.card = tx.ShippingName;
            // The pay method is set only if the saved setting names a method in
            // globalvars.paymethods. Otherwise the window keeps its own default.
            if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                wnd.InvoiceRecord.paymethod = Util.setting["cbPPpaymethod"];
            wnd.InvoiceRecord.invoiceDate = tx.CreatedTime;
            wnd.InvoiceRecord.totalPaid = tx.AmountPaid;
            wnd.InvoiceRecord.glmemo = "EBay: " + tx.UserRole + " " + tx.OrderStatus + " " + tx.Subject;

            if (tx.Items.Count > 0)
            {
                foreach (EbayItem it in tx.Items)
                {
                    item = new SaleItem();

                    // An item whose SKU is in the item list becomes an "Item" line, with that
                    // item's name, price and quantity. getItemByCode returns id -1 when there is
                    // no match.
                    icod = getItemByCode(it.Code);
                    if (icod.id != -1)
                    {
                        item.code = it.Code;                                    // code/SKU

                        item.item = icod.name;
                        item.price = it.Amount;
                        item.quantity = it.Quantity;
                        item.type = "Item";
                        item.desc = it.Code;
                    }
                    else
                    {
                        // Unmatched items become "Other" lines, described by the eBay title, or by
                        // the order subject when the title is empty.
                        item.type = "Other";
                        item.item = "";

                        if (it.Name != "")
                            item.desc = it.Name;
                        else
                            item.desc = tx.Subject;
                    }

                    // The line amount is the transaction's total price, whichever branch was
                    // taken. Every line goes to the sales account in the combo and uses the GST
                    // code from Main.Default.
                    item.amount = it.Amount;
                    item.account.str1 = comboBoxPPSaleAccount.Text;
                    item.taxCode = Main.Default.cbPPGST;

                    wnd.InvoiceRecord.records.Add(item);
                }
            }
            else
            {
                item = new SaleItem();

                item.type           = "Other";
                item.item           = "";
                item.desc           = tx.Subject;
                // An order with no items gets one "Other" line for its Total.
                item.amount         = tx.Total;
                item.account.str1   = comboBoxPPSaleAccount.Text;
                item.taxCode        = Main.Default.cbPPGST;
                wnd.InvoiceRecord.records.Add(item);
            }

            wnd.InvoiceRecord.checkBoxTax = true;
            // Tax is switched on and totals are worked out before the modal window opens.
            wnd.InvoiceRecord.updateTotals();
            wnd.ShowDialog();
        }

        /// <summary>
        /// Works like showInvoiceDialog but builds a purchase. Amounts are negated, because sync
        /// reaches here for orders whose Total is not positive: a Total of -45.00 becomes a total
        /// paid of 45.00.
        /// </summary>
        private void showPurchaseDialog(EBayOrder tx)
        {
            WinInvoice wnd = new WinInvoice("PURCHASE");
            wnd.InvoiceRecord.records.Clear();
            wnd.InvoiceRecord.paidTodayAccount = comboBoxPPAccount.Text;
            wnd.InvoiceRecord.card = tx.ShippingName;
            if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                wnd.InvoiceRecord.paymethod = Util.setting["cbPPpaymethod"];
            wnd.InvoiceRecord.invoiceDate = tx.CreatedTime;
            // Unlike the invoice, which uses AmountPaid, the purchase's total paid comes from the
            // order Total.
            wnd.InvoiceRecord.totalPaid = -tx.Total;
            wnd.InvoiceRecord.glmemo = "EBay: " + tx.UserRole + " " + tx.OrderStatus + " " + tx.Subject;

            if (tx.Items.Count > 0) 
            {
                foreach (EbayItem it in tx.Items)
                {
                    SaleItem item = new SaleItem();

                    ItemClass icod = getItemByCode(it.Code);
                    if (icod.id != -1)
                    {
                        item.code       = it.Code;                              // code/SKU

                        item.item       = icod.name;
                        // Item price and amount are the negated transaction total, to match the
                        // sign flip of the total above.
                        item.price      = -it.Amount;
                        item.quantity   = it.Quantity;
                        item.type       = "Item";
                        item.desc       = it.Code;
                    }
                    else
                    {
                        item.type = "Other";
                        item.item = "";

                        if (it.Name != "")
                            item.desc = it.Name;
                        else
                            item.desc = tx.Subject;
                    }

                    item.amount         = -it.Amount;
                    // Lines go to the purchase account combo but use the same GST code as sales.
                    item.account.str1   = comboBoxPPPurchaseAccount.Text;
                    item.taxCode        = Main.Default.cbPPGST;
                    wnd.InvoiceRecord.records.Add(item);
                }
            }
            else
            {
                SaleItem item = new SaleItem();

                item.type           = "Other";
                item.item           = "";
                item.desc           = tx.Subject;
                // An order with no items gets one "Other" line for the negated Total.
                item.amount         = -tx.Total;
                item.account.str1   = comboBoxPPPurchaseAccount.Text;
                item.taxCode        = Main.Default.cbPPGST;
                wnd.InvoiceRecord.records.Add(item);
            }

            wnd.InvoiceRecord.checkBoxTax = true;
            wnd.InvoiceRecord.updateTotals();
            wnd.ShowDialog();
        }
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All five default accounts must have a selection, because the windows opened
                // below copy their text.
                if (comboBoxBankAccount.SelectedItem == null || comboBoxFeesAccount.SelectedItem == null ||
                    comboBoxPPAccount.SelectedItem == null || comboBoxPPPurchaseAccount.SelectedItem == null ||
                    comboBoxPPSaleAccount.SelectedItem == null)
                {
                    Message.ShowInfo("Please select all default accounts before importing transactions");
                    return;
                }

                string msg = "Are you sure you want to import selected EBay transactions into Nominal?" + "\n" + "You will need to save each of the transactions after selecting the required accounts";
                string caption = "EBay Transactions";
                if (Message.ShowInfo(msg, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;

                // count is incremented only after a role case finishes. The default case skips it
                // with continue, and the message counts orders handled, not entries the user
                // saved.
                int count = 0;
                foreach (EBayOrder order in orderlist)
                {
                    // Orders with either of these two statuses are skipped without opening any
                    // window.
                    if (order.OrderStatus == "Canceled" || order.OrderStatus == "Created")
                        continue;

                    // Roles that match no case open no window and are not counted.
                    switch (order.UserRole)
                    {
                        case "Transfer":
                            WinTransfer wndTransfer = new WinTransfer();
                            wndTransfer.InitWin();

                            // The sign of Total sets the direction. A positive total moves the
                            // money from the bank account to the PayPal account; a negative one
                            // moves the amount without its sign the other way.
                            if (order.Total > 0)
                            {
                                wndTransfer.comboBoxAccount.Text = comboBoxBankAccount.Text;
                                wndTransfer.comboBoxAccountDeposit.Text = comboBoxPPAccount.Text;
                                wndTransfer.textAmount.Text = order.Total.ToString();
                                wndTransfer.textMemo.Text = "Transfer to EBay";
                                
                            }
                            else
                            {                                
                                wndTransfer.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                wndTransfer.comboBoxAccountDeposit.Text = comboBoxBankAccount.Text;
                                wndTransfer.textAmount.Text = (-order.Total).ToString();
                                wndTransfer.textMemo.Text = "Transfer from EBay";                                
                            }
                            wndTransfer.textBoxRefe.Text = order.ShippingName;
                            // This memo replaces the one set inside either branch above, so the
                            // window always opens with the "EBay: role status subject" memo.
                            wndTransfer.textMemo.Text = "EBay: " + order.UserRole + " " + order.OrderStatus + " " + order.Subject;
                            wndTransfer.datePayment.SelectedDate = order.CreatedTime;
                            wndTransfer.ShowDialog();
                            break;

                        case "Recurring Payment":
                        case "Payment":

                            // A positive total is money received. It pays off an open invoice for
                            // the shipping name if one exists, and otherwise opens a new invoice.
                            // The fee window follows either way.
                            if (order.Total > 0)
                            {
                                int invoiceId = getOpenInvoice(order.ShippingName);
                                if (invoiceId != -1)
                                {
                                    WinPayment wndPayment = new WinPayment(PayType.Payment);
                                    wndPayment.InitWin(SaleRecordType.Invoice, null);
                                    wndPayment.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                    wndPayment.comboBoxCustomer.Text = order.ShippingName;
                                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                                        wndPayment.comboBoxPayMethod.Text = Util.setting["cbPPpaymethod"];
                                    wndPayment.datePayment.SelectedDate = order.CreatedTime;
                                    // The amount paid is the order Total. The payment window is
                                    // left to apply it to the customer's open invoices.
                                    wndPayment.textTotalPaid.Text = order.Total.ToString();
                                    wndPayment.textMemo.Text = "EBay: " + order.UserRole + " " + order.OrderStatus + " " + order.Subject;
                                    wndPayment.ShowDialog();
                                }
                                else
                                {
                                    showInvoiceDialog(order);
                                }
                                showExpenseDialog(order);
                            }
                            else
                            {
                                // A total of zero or less is treated as money spent, against an
                                // open purchase for the shipping name or a new purchase.
                                int purchaseId = getOpenPurchase(order.ShippingName);
                                if (purchaseId != -1)
                                {
                                    WinPayment wndPayment = new WinPayment(PayType.PaySupplier);
                                    wndPayment.InitWin(SaleRecordType.Purchase, null);
                                    wndPayment.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                    wndPayment.comboBoxSupplier.Text = order.ShippingName;
                                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                                        wndPayment.comboBoxPayMethod.Text = Util.setting["cbPPpaymethod"];
                                    wndPayment.datePayment.SelectedDate = order.CreatedTime;
                                    // Total is not negated here, so on this branch the payment
                                    // window gets a negative or zero amount.
                                    wndPayment.textTotalPaid.Text = order.Total.ToString();
                                    wndPayment.textMemo.Text = "EBay: " + order.UserRole + " " + order.OrderStatus + " " + order.Subject;
                                    wndPayment.ShowDialog();
                                }
                                else
                                {
                                    showPurchaseDialog(order);
                                }
                                showExpenseDialog(order);
                            }
                            break;

                        case "Refund":

                            // For refunds the sign choice is reversed from payments: a negative
                            // total opens a sale invoice, and a zero or positive total opens a
                            // purchase.
                            if (order.Total < 0)
                            {
                                showInvoiceDialog(order);
                            }
                            else
                            {
                                showPurchaseDialog(order);
                            }
                            showExpenseDialog(order);
                            break;

                        default:
                            continue;
                    }
                    count++;
                }
                Message.ShowInfo("Imported " + count + " Nominal transactions from your EBay account");
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying EBay", ex.Message);
            }
        }

        /// <summary>
        /// Returns the id of an unpaid, non-quote sale for the card with this exact name, or -1
        /// when there is none or the query fails. The query has no ORDER BY, so with several open
        /// sales, which id comes back depends on the database.
        /// </summary>
        int getOpenInvoice(string card)
        {
            int result = -1;

            try
            {
                string query = "select SA_INVOICEID from AS_SALES S, AS_CARDS C where SA_TYPE!='QUOTE' and S.SA_CARDID=C.CA_ID and SA_TOTALDUE>SA_PAID and CA_NAME=@card";
                FbCommand myCommand = new FbCommand(query, globalvars.connection);
                // The name is passed as a parameter, so quotes and other characters in eBay names
                // do not break the SQL.
                myCommand.Parameters.AddWithValue("@card", card);
                FbDataReader reader = myCommand.ExecuteReader();
                // Only the first row is read.
                if (reader.Read())
                {
                    result = Convert.ToInt32(reader[0]);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading open invoice" + ex.Message, "");
            }
            return result;
        }

        /// <summary>
        /// Same lookup as getOpenInvoice on the purchases table, and it also returns -1 when
        /// nothing is found. There is no document-type filter here.
        /// </summary>
        int getOpenPurchase(string card)
        {
            int result = -1;

            try
            {
                string query = "select PO_ID from AS_PURCHASES S, AS_CARDS C where S.PO_CARDID=C.CA_ID and PO_TOTALDUE>PO_PAID and CA_NAME=@card";
                FbCommand myCommand = new FbCommand(query, globalvars.connection);
                myCommand.Parameters.AddWithValue("@card", card);
                FbDataReader reader = myCommand.ExecuteReader();
                if (reader.Read())
                {
                    result = Convert.ToInt32(reader[0]);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading open purchase" + ex.Message, "");
            }
            return result;
        }

        /// <summary>
        /// Searches the application's item list in order and returns the first item whose code
        /// equals the given SKU. An empty code never matches. When there is no match it returns a
        /// new ItemClass with id -1, never null, so callers test the id.
        /// </summary>
        public static ItemClass getItemByCode(string item)
        {
            for (int n = 0; n < ((App)System.Windows.Application.Current).itemlistObserv.Count; n++)
            {
                ItemClass icod = ((App)System.Windows.Application.Current).itemlistObserv[n];
                if (icod.code == item && icod.code != "")
                {                
                    return icod;
                }
            }
            return new ItemClass() {id = -1 };
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void checkBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            // Every row is marked, and the grid is then bound to this collection instead of
            // orderlist.
            foreach (RegisterTx tx in transactions)
            {
                tx.selected = true;
            }
            dataGridControl1.ItemsSource = transactions;
        }

        private void checkBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (RegisterTx tx in transactions)
            {
                tx.selected = false;
            }
            dataGridControl1.ItemsSource = transactions;
        }

        private delegate void UpdateProgressBarDelegate(System.Windows.DependencyProperty dp, Object value);

        /// <summary>
        /// This handler runs on every completed navigation of the browser window. Only an address
        /// containing "=true" triggers the token fetch, and the result, empty on failure, is kept
        /// in token and shown in the token box.
        /// </summary>
        private void browser_NavigateComplete2(object pDisp, ref object URL)
        {
            if (URL.ToString().Contains("=true"))
            {
                token = GetUserTokens();
                textBoxToken.Text = token;
            }
        }

        /// <summary>
        /// Opens eBay's sign-in page for the application's secret id in a browser window. Once the
        /// user agrees, eBay sends the browser to an address with "=true" in it, and
        /// browser_NavigateComplete2 fetches the token into the token box.
        /// </summary>
        private void buttonFetchToken_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                browser = new SHDocVw.InternetExplorer();
                // The handler is attached before Navigate2, so it also sees the navigations that
                // follow the sign-in page.
                browser.NavigateComplete2 += browser_NavigateComplete2;
                browser.Visible = true;
                object url = "https://signin.ebay.com.au/ws/eBayISAPI.dll?SignIn&runame=YOUR_RUNAME&sid=YOUR_SECRET_ID";
                browser.Navigate2(ref url);
            }
            catch (Exception ex)
            {
                Message.Show("Error while opening the EBay sign in page", ex.Message);
            }
        }
    }
}
