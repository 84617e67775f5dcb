// Stand-in for the eBay SDK's data types (eBay.Service.Core.Soap), with the fields of the Trading
// API's order that Nominal reads. Lists and parts that a response can leave out start empty.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace eBay.Service.Core.Soap
{
    /// <summary>
    /// Only the Australia site is defined here, whereas the eBay SDK's SiteCodeType lists every
    /// eBay site.
    /// </summary>
    public enum SiteCodeType { Australia = 15 }
    public enum TradingRoleCodeType { Buyer, Seller }
    public enum OrderStatusCodeType { All }

    public class StringCollection : List<string> { }
    public class TypeCollection : List<Type> { }
    public class OrderTypeCollection : List<OrderType> { }

    public class TimeFilter
    {
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class AmountType
    {
        /// <summary>
        /// A plain string here; the SDK types currencyID as the CurrencyCodeType enum.
        /// </summary>
        [XmlAttribute] public string currencyID { get; set; }
        [XmlText] public double Value { get; set; }
    }

    public class AddressType
    {
        public string Name { get; set; }
        public string Street { get; set; }
        public string Street1 { get; set; }
        public string CityName { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string CountryName { get; set; }
        public string Phone { get; set; }
    }

    public class CheckoutStatusType
    {
        public string Status { get; set; }
    }

    public class ExternalTransactionType
    {
        public AmountType FeeOrCreditAmount { get; set; }
        public AmountType PaymentOrRefundAmount { get; set; }
    }

    public class CalculatedShippingRateType
    {
        public AmountType PackagingHandlingCosts { get; set; }
        public AmountType InternationalPackagingHandlingCosts { get; set; }
    }

    public class ShippingServiceOptionsType
    {
        public AmountType ShippingServiceCost { get; set; }
        public AmountType ShippingServiceAdditionalCost { get; set; }
        public AmountType ShippingInsuranceCost { get; set; }
    }

    public class SalesTaxType
    {
        public AmountType SalesTaxAmount { get; set; }
    }

    public class ShippingDetailsType
    {
        public CalculatedShippingRateType CalculatedShippingRate { get; set; }
        [XmlElement("ShippingServiceOptions")] public List<ShippingServiceOptionsType> ShippingServiceOptions { get; set; } = new List<ShippingServiceOptionsType>();
        [XmlElement("InternationalShippingServiceOption")] public List<ShippingServiceOptionsType> InternationalShippingServiceOption { get; set; } = new List<ShippingServiceOptionsType>();
        public AmountType DefaultShippingCost { get; set; }
        public AmountType InsuranceFee { get; set; }
        public SalesTaxType SalesTax { get; set; }
    }

    public class ItemType
    {
        public string SKU { get; set; }
        public string Title { get; set; }
    }

    public class TransactionType
    {
        public ItemType Item { get; set; }
        public int QuantityPurchased { get; set; }
        public AmountType TotalPrice { get; set; }
        public AmountType ActualHandlingCost { get; set; }
        public AmountType ActualShippingCost { get; set; }
    }

    public class OrderType
    {
        public string OrderID { get; set; }
        /// <summary>
        /// A string here, where the SDK's OrderType uses the OrderStatusCodeType enum.
        /// </summary>
        public string OrderStatus { get; set; }
        public DateTime CreatedTime { get; set; }
        public CheckoutStatusType CheckoutStatus { get; set; } = new CheckoutStatusType();
        public string BuyerUserID { get; set; }
        public string SellerEmail { get; set; }
        /// <summary>
        /// A string here; in the SDK this property is a TradingRoleCodeType.
        /// </summary>
        public string CreatingUserRole { get; set; }
        public AmountType Total { get; set; }
        public AmountType Subtotal { get; set; }
        public AmountType AmountPaid { get; set; }
        public AmountType AmountSaved { get; set; }
        public AddressType ShippingAddress { get; set; }
        public ShippingDetailsType ShippingDetails { get; set; } = new ShippingDetailsType();
        [XmlElement("ExternalTransaction")] public List<ExternalTransactionType> ExternalTransaction { get; set; } = new List<ExternalTransactionType>();
        [XmlArrayItem("Transaction")] public List<TransactionType> TransactionArray { get; set; } = new List<TransactionType>();
    }
}
