// Stand-in for the platform's business layer (L2.Business): UserManager, AccountManager,
// InstrumentDefinitionService, InstrumentDefinition(OTC), Currency, CurrencyMappingFactory.
using System;
using System.Collections.Generic;
using System.Net;
using L2.Business.Rest.Session;
using RestSharp;
using Environment = L2.Business.Rest.Session.Environment;

namespace L2.Business
{
    /// <summary>The logged-in user, as the session's login answer gave it.</summary>
    public class UserManager : IDisposable
    {
        public string UserName => MainSessionView.UserName;

        public static bool IsIGUser => MainSessionView.IsIGUser;

        public static bool IsBetInputUser => MainSessionView.IsBetInputUser;

        public void Dispose()
        {
        }
    }

    public class AccountManager
    {
        public static AccountManager Instance { get; } = new AccountManager();

        public bool HasPhysicalSubAccounts => MainSessionView.HasPhysicalSubAccounts;
    }

    public class InstrumentDefinition
    {
        public string Epic { get; set; }
        public string Name { get; set; }
        public string Isin { get; set; }
        public Currency Currency { get; set; }
    }

    /// <summary>An over-the-counter instrument.</summary>
    public class InstrumentDefinitionOTC : InstrumentDefinition
    {
    }

    /// <summary>Instrument definitions by EPIC, asked of the server's markets/{epic} once each.</summary>
    public class InstrumentDefinitionService
    {
        private class Market
        {
            public string epic { get; set; }
            public string isin { get; set; }
            public string name { get; set; }
            public string currency { get; set; }
            public bool otc { get; set; }
        }

        private readonly Dictionary<string, InstrumentDefinition> _cache = new Dictionary<string, InstrumentDefinition>();

        public static InstrumentDefinitionService Instance { get; } = new InstrumentDefinitionService();

        /// <summary>Finds the instrument of <paramref name="epic"/>; false (and null) when unknown or unreachable.</summary>
        public bool GetInstrument(string epic, out InstrumentDefinition instrument)
        {
            instrument = null;
            if (string.IsNullOrEmpty(epic)) return false;
            lock (_cache)
            {
                if (_cache.TryGetValue(epic, out instrument)) return instrument != null;
            }
            var response = new RestClient(Environment.ServerUrl).Execute<Market>(new RestRequest("markets/{epic}", Method.GET).AddUrlSegment("epic", epic));
            if (response.StatusCode == HttpStatusCode.OK && response.Data != null)
            {
                var market = response.Data;
                instrument = market.otc ? new InstrumentDefinitionOTC() : new InstrumentDefinition();
                instrument.Epic = market.epic;
                instrument.Name = market.name;
                instrument.Isin = market.isin;
                instrument.Currency = CurrencyMappingFactory.Instance.GetCurrency(market.currency);
            }
            // Only definite answers are kept, so an unreachable server is asked again next time.
            if (instrument != null || response.StatusCode == HttpStatusCode.NotFound)
                lock (_cache) _cache[epic] = instrument;
            return instrument != null;
        }
    }

    public class Currency
    {
        public Currency(string isoCode, string prefix)
        {
            IsoCode = isoCode;
            Prefix = prefix;
        }

        public string IsoCode { get; }
        public string Prefix { get; }

        /// <summary>The symbol a consideration in <paramref name="currency"/> is shown with.</summary>
        public static string ConsiderationCurrency(Currency currency) => currency?.Prefix ?? string.Empty;
    }

    /// <summary>Currencies by ISO code; an unknown code gets the prefix "?".</summary>
    public class CurrencyMappingFactory
    {
        private static readonly Dictionary<string, string> _prefixes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "GBP", "£" }, { "USD", "$" }, { "EUR", "€" }, { "JPY", "¥" }, { "AUD", "A$" }, { "CHF", "CHF " }
        };

        public static CurrencyMappingFactory Instance { get; } = new CurrencyMappingFactory();

        public Currency GetCurrency(string isoCode)
        {
            return new Currency(isoCode, isoCode != null && _prefixes.TryGetValue(isoCode, out var prefix) ? prefix : "?");
        }
    }
}
