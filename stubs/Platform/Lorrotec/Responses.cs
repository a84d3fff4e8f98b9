// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Responses (the client library's answer types).
// RestSharp's JSON deserializer fills them from the service's camelCase JSON (names match case-insensitively).
using System.Collections.Generic;

namespace LORROTEC.L2.FrontEnd.DealingRest.Responses
{
    /// <summary>The envelope of every ledger/deal answer.</summary>
    public class GenericPayloadResponse<T>
    {
        public bool Success { get; set; }

        /// <summary>Set when the service refused the call (for example a trade already reversed).</summary>
        public LedgerHistoryErrorDetails Error { get; set; }

        public T Payload { get; set; }
    }

    public class LedgerHistoryErrorDetails
    {
        public int Code { get; set; }

        public string Message { get; set; }
    }

    /// <summary>Error codes (such as error.security.unauthorised-access) the service answers instead of a payload.</summary>
    public class GlobalErrorsResponse
    {
        public List<string> GlobalErrors { get; set; }
    }

    /// <summary>One amount of a trade; AmountType is CONSIDERATION, COMMISSION, CHARGES or TOTAL_AMOUNT.</summary>
    public class LedgerHistoryAmount
    {
        public string AmountType { get; set; }

        public string Currency { get; set; }

        public string Value { get; set; }
    }

    public class LedgerHistoryPagination
    {
        public int Page { get; set; }

        public int PageCount { get; set; }

        public int RecordsPerPage { get; set; }

        public int TotalRecordCount { get; set; }
    }

    /// <summary>The trade fields shared by ledger lines and trade details.</summary>
    public abstract class LedgerTrade
    {
        public string TradeDate { get; set; }
        public string TradeTime { get; set; }
        public string Price { get; set; }
        public string Currency { get; set; }
        public string Direction { get; set; }
        public string InstrumentDesc { get; set; }
        public string Epic { get; set; }
        public string SettlementStatus { get; set; }
        public string SettlementDate { get; set; }
        public string Narrative { get; set; }
        public string SummaryCode { get; set; }
        public string AccountId { get; set; }
        public string OrderType { get; set; }
        public string Venue { get; set; }
        public List<LedgerHistoryAmount> Amounts { get; set; }
        public string TradeType { get; set; }
    }

    /// <summary>One ledger line (V1).</summary>
    public class TransactionHistory : LedgerTrade
    {
        public string OrderID { get; set; }
        public string ScaledSize { get; set; }
        public string EntryType { get; set; }
        public string AssetLedgerId { get; set; }
        public string SummaryCodeDescription { get; set; }
        public string ConvertOnCloseRate { get; set; }
    }

    /// <summary>One ledger line (V2).</summary>
    public class TransactionHistoryV2 : TransactionHistory
    {
        public string DisplayPrice { get; set; }
        public string SettledQuantity { get; set; }
    }

    /// <summary>One page of ledger lines (V1).</summary>
    public class LedgerHistoryPayload
    {
        public string accountID { get; set; }

        public LedgerHistoryPagination Pagination { get; set; }

        public List<TransactionHistory> TxnHistory { get; set; }
    }

    /// <summary>One page of ledger lines, newest first (V2).</summary>
    public class LedgerHistoryPayloadV2
    {
        public string AccountId { get; set; }

        public LedgerHistoryPagination Pagination { get; set; }

        public List<TransactionHistoryV2> TxnHistory { get; set; }
    }

    /// <summary>A trade's asset leg (V1).</summary>
    public class TransactionHistoryAssetDetails : TransactionHistory
    {
        public string Isin { get; set; }
    }

    /// <summary>A trade's asset leg (V2).</summary>
    public class TransactionHistoryAssetDetailsV2 : LedgerTrade
    {
        public string Isin { get; set; }
        public string OrderId { get; set; }
        public string DisplayPrice { get; set; }
        public string DisplayUnits { get; set; }
        public string AssetLedgerEntryType { get; set; }
    }

    /// <summary>A trade's cash leg; summary code 20015 is the consideration.</summary>
    public class TransactionHistoryCashDetails
    {
        public string SummaryCode { get; set; }
        public string SummaryCodeDescription { get; set; }
        public string TransactionValue { get; set; }
        public string TransactionCurrency { get; set; }
        public string TradeValue { get; set; }
        public string TradeCurrency { get; set; }
        public string ConversionToRateUsed { get; set; }
    }

    public class TransactionHistoryTxnDetails
    {
        public TransactionHistoryAssetDetails Asset { get; set; }

        public List<TransactionHistoryCashDetails> Cash { get; set; }
    }

    public class TransactionHistoryTxnDetailsV2
    {
        public TransactionHistoryAssetDetailsV2 Asset { get; set; }

        public List<TransactionHistoryCashDetails> Cash { get; set; }
    }

    /// <summary>One trade's details (V1).</summary>
    public class LedgerHistoryDetailsPayload
    {
        public string AccountID { get; set; }

        public string OrderId { get; set; }

        public string TradeDate { get; set; }

        public TransactionHistoryTxnDetails TxnDetails { get; set; }
    }

    /// <summary>One trade's details (V2).</summary>
    public class LedgerHistoryDetailsPayloadV2
    {
        public string AccountID { get; set; }

        public string OrderId { get; set; }

        public string TradeDate { get; set; }

        public TransactionHistoryTxnDetailsV2 TxnDetails { get; set; }
    }

    /// <summary>The answer to a reversal: the reversed trade and the new, reversing one.</summary>
    public class ReverseTradePayload
    {
        public string AccountId { get; set; }

        public string OrderId { get; set; }

        public string ReversalOrderId { get; set; }
    }
}
