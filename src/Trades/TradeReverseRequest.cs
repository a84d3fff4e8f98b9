/*
 * Reversal request body: the inherited account, order and trade date, plus a userId built on each
 * read.
 */
using System;
using L2.Business;

namespace DealingRest.Trades
{
  public class TradeReverseRequest : TransactionHistoryDetailsRequest
  {
    public string userId
    {
      get
      {
        string currentUserId;
        // Each read creates and disposes a UserManager, then yields machine name, underscore, OS
        // user name, and the application user in parentheses.
        using (var userMgr = new UserManager())
        {
          currentUserId = userMgr.UserName;
        }
        return String.Format("{0}_{1}({2})", Environment.MachineName, Environment.UserName, currentUserId);
      }
    }
  }
}
