// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Environments (where the client library's services send to).
using SessionEnvironment = L2.Business.Rest.Session.Environment;

namespace LORROTEC.L2.FrontEnd.DealingRest.Environments
{
    /// <summary>A service endpoint; every environment is built on the session's server address.</summary>
    public abstract class RestfulEnvironment
    {
        /// <summary>Base URL of the service, ending with '/'.</summary>
        internal virtual string BaseUrl => SessionEnvironment.ServerUrl;
    }

    /// <summary>The ledger history service's environment, used when no other is named.</summary>
    public class DealingRestEnvironment : RestfulEnvironment
    {
    }

    /// <summary>The straight-through-processing (trade correction) service's environment.</summary>
    public class StraightThroughProcessingEnvironment : RestfulEnvironment
    {
    }
}
