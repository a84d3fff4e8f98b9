// Stand-in for the broker's REST service: sessions, ledger history list and details, trade reversal and
// market look-up, answered from data.json (trade dates are day offsets from today; one account gets
// generated trades at start-up).
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;

var web = new JsonSerializerOptions(JsonSerializerDefaults.Web);
var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), web);
var inv = CultureInfo.InvariantCulture;
var instruments = data.Instruments.ToDictionary(i => i.Epic);
var trades = data.Trades;
var rnd = new Random(20261213);
for (var i = 0; i < data.Generate.Count; i++)
{
    var ins = data.Instruments[rnd.Next(data.Instruments.Count)];
    trades.Add(new Trade
    {
        Account = data.Generate.Account, OrderId = (70000001 + i).ToString(inv), DaysAgo = i * data.Generate.Days / data.Generate.Count,
        Time = TimeSpan.FromSeconds(rnd.Next(8 * 3600, 17 * 3600)).ToString(@"hh\:mm\:ss"), Epic = ins.Epic,
        Direction = rnd.Next(2) == 0 ? "BUY" : "SELL", Size = rnd.Next(1, 100) * 10, Price = Math.Round(ins.Price * (decimal)(0.95 + rnd.NextDouble() / 10), 4),
        OrderType = rnd.Next(3) == 0 ? "LIMIT" : "MARKET", Commission = 9.95m
    });
}
foreach (var t in trades) t.Date = DateTime.Today.AddDays(-t.DaysAgo);
var nextOrderId = 90000001;
var sessions = new ConcurrentDictionary<string, (User User, string Sso)>();

var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/session", (LoginBody b, HttpResponse http) =>
{
    var u = data.Users.FirstOrDefault(x => x.Name == b.Identifier && x.Password == b.Password);
    if (u == null) return Results.Json(new { errorCode = "error.security.invalid-details" }, statusCode: 401);
    string cst = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)), sso = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
    sessions[cst] = (u, sso);
    http.Headers["CST"] = cst;
    http.Headers["X-SECURITY-TOKEN"] = sso;
    return Results.Json(new
    {
        authenticationStatus = "AUTHENTICATED", userName = u.Name, u.IsIGUser, u.IsBetInputUser, u.CanCorrectTrade, u.HasPhysicalSubAccounts,
        accounts = u.Accounts.Select(a => new { a.AccountId, a.AccountName, a.CanSwitchTo })
    });
});

app.MapGet("/logout", (HttpRequest r) => Auth(r) == null ? Unauthorised() : sessions.TryRemove(r.Headers["CST"].ToString(), out _) ? Results.Json(new { }) : Unauthorised());

app.MapPost("/ledgerhistory/list", (ListBody b, HttpRequest r) =>
{
    var u = Auth(r);
    if (u == null) return Unauthorised();
    if (!Owns(u, b.AccountID)) return Results.Json(new { globalErrors = new[] { "error.security.unauthorised-access" } });
    if (!DateTime.TryParseExact(b.StartDate, "dd-MM-yyyy", inv, DateTimeStyles.None, out var from) || !DateTime.TryParseExact(b.EndDate, "dd-MM-yyyy", inv, DateTimeStyles.None, out var to))
        return Results.Json(new { errorCode = "error.validation.invalid-date" }, statusCode: 400);
    lock (trades)
    {
        var found = trades.Where(t => Same(t.Account, b.AccountID) && t.Date >= from && t.Date <= to)
            .OrderByDescending(t => t.Date).ThenByDescending(t => t.Time).ThenByDescending(t => t.OrderId).ToList();
        // -1 records a page asks for every trade, whatever the page number.
        var perPage = b.RecordsPerPage > 0 ? b.RecordsPerPage : Math.Max(found.Count, 1);
        var page = b.RecordsPerPage > 0 ? Math.Max(b.PageNumber, 1) : 1;
        return Results.Json(new
        {
            success = true, error = (object)null,
            payload = new
            {
                accountId = b.AccountID, b.StartDate, b.EndDate,
                pagination = new { page, pageCount = Math.Max(1, (found.Count + perPage - 1) / perPage), recordsPerPage = b.RecordsPerPage, totalRecordCount = found.Count },
                txnHistory = found.Skip((page - 1) * perPage).Take(perPage).Select(TradeJson)
            }
        });
    }
});

app.MapPost("/deal/ledgerhistory/details", (TradeBody b, HttpRequest r) =>
{
    var u = Auth(r);
    if (u == null) return Unauthorised();
    lock (trades)
    {
        var t = Find(u, b);
        if (t == null) return NotFound(b);
        var asset = TradeJson(t);
        asset["isin"] = instruments[t.Epic].Isin;
        asset["displayUnits"] = asset["scaledSize"];
        asset["assetLedgerEntryType"] = t.TradeType;
        return Results.Json(new { success = true, error = (object)null, payload = new { accountId = t.Account, t.OrderId, tradeDate = Day(t.Date), txnDetails = new { asset, cash = CashJson(t) } } });
    }
});

app.MapPost("/deal/reverseTrade", (TradeBody b, HttpRequest r) =>
{
    var u = Auth(r);
    if (u == null) return Unauthorised();
    lock (trades)
    {
        var t = Find(u, b);
        if (t == null) return NotFound(b);
        if (!u.CanCorrectTrade) return Failure(403, $"User {u.Name} may not correct trades");
        if (t.Reversed) return Failure(409, $"Trade {t.OrderId} has already been reversed");
        var now = DateTime.Now;
        var reversal = new Trade
        {
            Account = t.Account, OrderId = (nextOrderId++).ToString(inv), Date = now.Date, Time = now.ToString("HH:mm:ss", inv), Epic = t.Epic,
            Direction = t.Direction == "BUY" ? "SELL" : "BUY", Size = t.Size, Price = t.Price, OrderType = t.OrderType, Commission = -t.Commission,
            Charges = -t.Charges, TradeType = "REVERSAL", Narrative = $"Reversal of {t.OrderId} by {b.UserId}"
        };
        trades.Add(reversal);
        t.Reversed = true;
        return Results.Json(new { success = true, error = (object)null, payload = new { accountId = t.Account, t.OrderId, reversalOrderId = reversal.OrderId } });
    }
});

app.MapGet("/markets/{epic}", (string epic) => instruments.TryGetValue(epic, out var i)
    ? Results.Json(new { i.Epic, i.Isin, i.Name, i.Currency, i.Otc })
    : Results.Json(new { errorCode = "error.market.not-found" }, statusCode: 404));

app.Run();

User Auth(HttpRequest r) => sessions.TryGetValue(r.Headers["CST"].ToString(), out var s) && s.Sso == r.Headers["X-SECURITY-TOKEN"].ToString() ? s.User : null;
IResult Unauthorised() => Results.Json(new { errorCode = "error.security.client-token-invalid" }, statusCode: 401);
IResult NotFound(TradeBody b) => Results.Json(new { errorCode = "error.trade.not-found", message = $"No trade {b.OrderId} on account {b.AccountID}" }, statusCode: 404);
IResult Failure(int code, string message) => Results.Json(new { success = false, error = new { code, message } });
bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
bool Owns(User u, string account) => u.Accounts.Any(a => Same(a.AccountId, account));
Trade Find(User u, TradeBody b) => Owns(u, b.AccountID) ? trades.FirstOrDefault(t => Same(t.Account, b.AccountID) && t.OrderId == b.OrderId) : null;
string Day(DateTime d) => d.ToString("dd-MM-yyyy", inv);
string Money(decimal v) => v.ToString("0.00", inv);
decimal Rate(Trade t) => data.Rates.TryGetValue(instruments[t.Epic].Currency, out var rate) ? rate : 1m;

// Settlement two working days after the trade; settled once that day has come.
DateTime Settles(Trade t)
{
    var d = t.Date;
    for (var n = 0; n < 2;) if ((d = d.AddDays(1)).DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday)) n++;
    return d;
}

Dictionary<string, object> TradeJson(Trade t)
{
    var ins = instruments[t.Epic];
    var consideration = Math.Round(t.Size * t.Price, 2);
    var total = t.Direction == "BUY" ? consideration + t.Commission + t.Charges : consideration - t.Commission - t.Charges;
    var settles = Settles(t);
    var settled = settles <= DateTime.Today;
    var reversal = t.TradeType == "REVERSAL";
    return new Dictionary<string, object>
    {
        ["orderId"] = t.OrderId, ["tradeDate"] = Day(t.Date), ["tradeTime"] = t.Time, ["price"] = t.Price.ToString("0.####", inv),
        ["displayPrice"] = t.Price.ToString("0.00##", inv), ["currency"] = ins.Currency, ["scaledSize"] = t.Size.ToString("0.####", inv),
        ["direction"] = t.Direction, ["instrumentDesc"] = ins.Name, ["epic"] = t.Epic, ["settlementStatus"] = settled ? "SETTLED" : "UNSETTLED",
        ["settlementDate"] = Day(settles), ["narrative"] = t.Narrative ?? $"{t.Direction} {t.Size.ToString("0.####", inv)} {ins.Name} @ {t.Price.ToString("0.####", inv)}",
        ["summaryCode"] = reversal ? "10190" : "10100", ["entryType"] = "TRADE", ["accountId"] = t.Account, ["assetLedgerId"] = "AL" + t.OrderId,
        ["summaryCodeDescription"] = reversal ? "Trade Reversal" : "Trade", ["orderType"] = t.OrderType, ["venue"] = ins.Venue,
        ["amounts"] = new[] { ("CONSIDERATION", consideration), ("COMMISSION", t.Commission), ("CHARGES", t.Charges), ("TOTAL_AMOUNT", total) }
            .Select(a => new { amountType = a.Item1, currency = ins.Currency, value = Money(a.Item2) }),
        ["tradeType"] = t.TradeType, ["convertOnCloseRate"] = Rate(t).ToString("0.######", inv), ["settledQuantity"] = settled ? t.Size.ToString("0.####", inv) : "0"
    };
}

// Cash legs in the account's currency, with the trade-currency value and the rate used.
IEnumerable<object> CashJson(Trade t) =>
    new[] { ("20015", "Consideration", Math.Round(t.Size * t.Price, 2)), ("20020", "Commission", t.Commission), ("20030", "Charges", t.Charges) }
        .Where(c => c.Item1 == "20015" || c.Item3 != 0)
        .Select(c => new
        {
            summaryCode = c.Item1, summaryCodeDescription = c.Item2, transactionValue = Money(c.Item3 * Rate(t)), transactionCurrency = data.BaseCurrency,
            tradeValue = Money(c.Item3), tradeCurrency = instruments[t.Epic].Currency, conversionToRateUsed = Rate(t).ToString("0.######", inv)
        });

record Account(string AccountId, string AccountName, bool CanSwitchTo);
record User(string Name, string Password, bool IsIGUser, bool IsBetInputUser, bool CanCorrectTrade, bool HasPhysicalSubAccounts, List<Account> Accounts);
record Instrument(string Epic, string Isin, string Name, string Currency, bool Otc, decimal Price, string Venue);
record Generate(string Account, int Count, int Days);
record Data(string BaseCurrency, Dictionary<string, decimal> Rates, List<User> Users, List<Instrument> Instruments, Generate Generate, List<Trade> Trades);
record LoginBody(string Identifier, string Password);
record ListBody(string AccountID, string StartDate, string EndDate, int PageNumber, int RecordsPerPage);
record TradeBody(string AccountID, string OrderId, string TradeDate, string UserId);

class Trade
{
    public string Account { get; set; }
    public string OrderId { get; set; }
    public int DaysAgo { get; set; }
    public DateTime Date { get; set; }
    public string Time { get; set; }
    public string Epic { get; set; }
    public string Direction { get; set; }
    public decimal Size { get; set; }
    public decimal Price { get; set; }
    public string OrderType { get; set; }
    public decimal Commission { get; set; }
    public decimal Charges { get; set; }
    public string TradeType { get; set; } = "NORMAL";
    public string Narrative { get; set; }
    public bool Reversed { get; set; }
}
