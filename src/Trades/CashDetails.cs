/*
 * Holds one cash leg of the older detail shape exactly as the reply gave it. Seven strings are set
 * once in the constructor and only read back through getters; nothing is parsed, converted or
 * checked.
 */
namespace DealingRest.Trades
{
  /// <summary>
  /// One cash leg of the older detail shape (a charge, or the consideration when SummaryCode is
  /// "20015"); values are kept as the reply's text.
  /// </summary>
  public class CashDetails
  {
    private readonly string _summaryCode;
    private readonly string _transactionValue;
    private readonly string _transactionCurrency;
    private readonly string _tradeValue;
    private readonly string _tradeCurrency;
    private readonly string _conversionToRateUsed;
    private readonly string _summaryCodeDescription;

    /// <summary>
    /// Stores each argument as it arrives. Null or empty text is kept as given, and SummaryCode is
    /// not matched against any known code here.
    /// </summary>
    public CashDetails(string summaryCode, string transactionValue, string transactionCurrency, string tradeValue,
                       string tradeCurrency, string conversionToRateUsed, string summaryCodeDescription)
    {
      _summaryCode = summaryCode;
      _transactionValue = transactionValue;
      _transactionCurrency = transactionCurrency;
      _tradeValue = tradeValue;
      _tradeCurrency = tradeCurrency;
      _conversionToRateUsed = conversionToRateUsed;
      _summaryCodeDescription = summaryCodeDescription;
    }

    /// <summary>
    /// Every member is a getter with no setter, so an instance never changes after it is built.
    /// </summary>
    public string SummaryCode { get { return _summaryCode; } }
    public string TransactionValue { get { return _transactionValue; } }
    public string TransactionCurrency { get { return _transactionCurrency; } }
    public string TradeValue { get { return _tradeValue; } }
    public string TradeCurrency { get { return _tradeCurrency; } }
    /// <summary>
    /// Kept as text. Nothing in this class applies the rate to TransactionValue to get TradeValue,
    /// so both amounts are kept exactly as the reply sent them.
    /// </summary>
    public string ConversionToRateUsed { get { return _conversionToRateUsed; } }
    public string SummaryCodeDescription { get { return _summaryCodeDescription; } }
  }
}
