// Stand-in for the platform's ledger history payloads: TradeHistoryPayload, TradeDetailsPayload,
// TradeReversePayload, txnHistory, txnDetails, asset, cash, amount, pagination.
using System.Collections.Generic;
using System.ComponentModel;
using RestSharp.Deserializers;

namespace L2.Business.Rest.Trades
{
    /// <summary>A page of an account's trades.</summary>
    public class TradeHistoryPayload
    {
        [DeserializeAs(Name = "accountId")]
        public string AccountID { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public pagination Pagination { get; set; }
        public List<txnHistory> TxnHistory { get; set; }
    }

    /// <summary>One trade with its asset and cash legs.</summary>
    public class TradeDetailsPayload
    {
        [DeserializeAs(Name = "accountId")]
        public string AccountID { get; set; }
        public string OrderId { get; set; }
        public string TradeDate { get; set; }
        public txnDetails TxnDetails { get; set; }
    }

    /// <summary>The answer to a trade reversal.</summary>
    public class TradeReversePayload : TradeDetailsPayload
    {
    }

    public class pagination
    {
        public int page { get; set; }
        public int pageCount { get; set; }
        public int recordsPerPage { get; set; }
        public int totalRecordCount { get; set; }
    }

    /// <summary>An amount of a trade by type (CONSIDERATION, COMMISSION, CHARGES, TOTAL_AMOUNT).</summary>
    public class amount
    {
        public string AmountType { get; set; }
        public string Currency { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One ledger entry of a trade.</summary>
    public class txnHistory
    {
        public txnHistory()
        {
        }

        /// <summary>Builds a trade; the four amounts, when given, are in <paramref name="amountCurrency"/>.</summary>
        public txnHistory(string orderId, string accountId, string epic, string tradeDate, string instrumentDesc, string price, string scaledSize,
            string direction, string tradeTime, string displayPrice, string currency, string settlementStatus, string settlementDate, string narrative,
            string summaryCode, string entryType, string assetLedgerId, string summaryCodeDescription, string orderType, string venue, string tradeType,
            string convertOnCloseRate, string settledQuantity, string consideration, string commission, string charges, string totalAmount, string amountCurrency)
        {
            OrderID = orderId; AccountId = accountId; Epic = epic; TradeDate = tradeDate; InstrumentDesc = instrumentDesc; Price = price;
            ScaledSize = scaledSize; Direction = direction; TradeTime = tradeTime; DisplayPrice = displayPrice; Currency = currency;
            SettlementStatus = settlementStatus; SettlementDate = settlementDate; Narrative = narrative; SummaryCode = summaryCode;
            EntryType = entryType; AssetLedgerId = assetLedgerId; SummaryCodeDescription = summaryCodeDescription; OrderType = orderType;
            Venue = venue; TradeType = tradeType; ConvertOnCloseRate = convertOnCloseRate; SettledQuantity = settledQuantity;
            Amounts = new List<amount>();
            var values = new[] { consideration, commission, charges, totalAmount };
            var types = new[] { "CONSIDERATION", "COMMISSION", "CHARGES", "TOTAL_AMOUNT" };
            for (var i = 0; i < values.Length; i++)
                if (!string.IsNullOrEmpty(values[i])) Amounts.Add(new amount { AmountType = types[i], Currency = amountCurrency, Value = values[i] });
        }

        [DisplayName("Order ID"), DeserializeAs(Name = "orderId")]
        public string OrderID { get; set; }
        [DisplayName("Trade Date")]
        public string TradeDate { get; set; }
        [DisplayName("Trade Time")]
        public string TradeTime { get; set; }
        [DisplayName("Price")]
        public string Price { get; set; }
        public string DisplayPrice { get; set; }
        public string Currency { get; set; }
        [DisplayName("Quantity")]
        public string ScaledSize { get; set; }
        public string Direction { get; set; }
        public string InstrumentDesc { get; set; }
        public string Epic { get; set; }
        public string SettlementStatus { get; set; }
        [DisplayName("Settlement Date")]
        public string SettlementDate { get; set; }
        public string Narrative { get; set; }
        public string SummaryCode { get; set; }
        public string EntryType { get; set; }
        public string AccountId { get; set; }
        public string AssetLedgerId { get; set; }
        public string SummaryCodeDescription { get; set; }
        public string OrderType { get; set; }
        public string Venue { get; set; }
        public List<amount> Amounts { get; set; }
        public string TradeType { get; set; }
        public string ConvertOnCloseRate { get; set; }
        public string SettledQuantity { get; set; }
    }

    /// <summary>The asset leg of a trade: the trade plus its ISIN and units.</summary>
    public class asset : txnHistory
    {
        public string Isin { get; set; }
        public string DisplayUnits { get; set; }
        public string AssetLedgerEntryType { get; set; }

        [DisplayName("Type")]
        public string Type => TradeType;
    }

    /// <summary>A cash leg of a trade; summary code 20015 is the consideration.</summary>
    public class cash
    {
        public string SummaryCode { get; set; }
        public string SummaryCodeDescription { get; set; }
        public string TransactionValue { get; set; }
        public string TransactionCurrency { get; set; }
        public string TradeValue { get; set; }
        public string TradeCurrency { get; set; }
        public string ConversionToRateUsed { get; set; }
    }

    public class txnDetails
    {
        public asset asset { get; set; }
        public List<cash> cash { get; set; }
    }
}
