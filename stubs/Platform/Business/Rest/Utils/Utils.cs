// Stand-in for the platform's REST helper types: AccountDetails, IRequest, RequestFactoryBase<T>,
// ResponseBase, LoginResponse, PropertyHelper, LoginStates.
using System.Collections.Generic;
using System.ComponentModel;
using L2.Business.Rest.Comms.Common;

namespace L2.Business.Rest.Utils
{
    /// <summary>An account of the session's user.</summary>
    public class AccountDetails
    {
        public string accountId { get; set; }
        public string accountName { get; set; }
        public bool canSwitchTo { get; set; }

        public override string ToString() => accountId;
    }

    /// <summary>A request about one trade of an account.</summary>
    public interface IRequest
    {
        string accountID { get; set; }
        string orderId { get; set; }
        string tradeDate { get; set; }
    }

    /// <summary>Builds trade requests.</summary>
    public static class RequestFactoryBase<T> where T : IRequest, new()
    {
        public static T CreateInstance(string account, string orderId, string tradeDate)
        {
            return new T { accountID = account, orderId = orderId, tradeDate = tradeDate };
        }
    }

    /// <summary>What every service answer may carry besides its payload.</summary>
    public class ResponseBase
    {
        public bool success { get; set; }
        public ResponseError error { get; set; }
        public List<string> globalErrors { get; set; }
    }

    /// <summary>The answer to a login.</summary>
    public class LoginResponse
    {
        public string authenticationStatus { get; set; }
        public string jSessionId { get; set; }
        public string userName { get; set; }
        public bool isIGUser { get; set; }
        public bool isBetInputUser { get; set; }
        public bool canCorrectTrade { get; set; }
        public bool hasPhysicalSubAccounts { get; set; }
        public List<AccountDetails> accounts { get; set; }
    }

    public static class PropertyHelper
    {
        /// <summary>The [DisplayName] of a property of <paramref name="type"/>, else its name.</summary>
        public static string GetDisplayName(System.Type type, string propertyName)
        {
            var property = type.GetProperty(propertyName);
            var attribute = property == null ? null : (DisplayNameAttribute)System.Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute));
            return attribute?.DisplayName ?? propertyName;
        }
    }
}

namespace L2.Business.Rest.Utils.Login
{
    public enum LoginStates
    {
        NotLoggedIn,
        LoggedIn,
        TradeHistoryLoggedIn
    }
}
