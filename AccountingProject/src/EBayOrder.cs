/*
 * Holds one order's header data, money amounts and item lines as plain properties with no logic of
 * their own; the constructor only makes sure Subject and Items start non-null.
 */
using System;
using System.Collections.Generic;

namespace AccountingProject
{
    /// <summary>
    /// An eBay order as read by GetOrders: its totals, shipping and fee amounts, the role of this
    /// user in it, and its item lines.
    /// </summary>
    public class EBayOrder
    {
        public string OrderID { get; set; }
        /// <summary>
        /// Stays at DateTime.MinValue if never set.
        /// </summary>
        public DateTime CreatedTime { get; set; }
        public string OrderStatus { get; set; }
        public string CheckoutStatus { get; set; }
        public string UserRole { get; set; }
        public string BuyerUserID { get; set; }
        public string SellerEmail { get; set; }
        public string ShippingName { get; set; }
        public string Subject { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Amounts are decimal, so adding money values keeps exact cents; they hold no currency
        /// themselves, which is kept apart in Currency.
        /// </summary>
        public decimal Total { get; set; }
        public decimal SubTotal { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal AmountSaved { get; set; }
        public decimal FeeOrCreditAmount { get; set; }
        public decimal PaymentOrRefundAmount { get; set; }
        public decimal ShippingCost { get; set; }
        public decimal ShippingInsuranceCost { get; set; }
        public decimal ShippingAdditionalCost { get; set; }
        public decimal IntlShippingCost { get; set; }
        public decimal IntlShippingInsuranceCost { get; set; }
        public decimal IntlShippingAdditionalCost { get; set; }
        public decimal PackagingHandlingCosts { get; set; }
        public decimal IntlPackagingHandlingCosts { get; set; }
        public decimal DefaultShippingCost { get; set; }
        public decimal InsuranceFee { get; set; }
        public decimal SalesTax { get; set; }
        /// <summary>
        /// Starts as an empty list, so lines can be added straight away, and an order with no lines
        /// yields nothing when iterated.
        /// </summary>
        public List<EbayItem> Items { get; set; }

        public EBayOrder()
        {
            // Subject starts empty rather than null; the other strings stay null until set.
            Subject = "";
            Items = new List<EbayItem>();
        }
    }
}
