// Stand-in for the platform's REST clients RestAPI (dealing) and STPAdminRestAPI (straight-through processing).
namespace L2.Business.Rest.Comms
{
    /// <summary>The dealing REST client, on the TEST environment until initialised otherwise.</summary>
    public sealed class RestAPI : RestApiBase
    {
        public static RestAPI Instance { get; } = new RestAPI();

        private RestAPI() : base("TEST") { }
    }

    /// <summary>The straight-through-processing admin client (trade reversal).</summary>
    public sealed class STPAdminRestAPI : RestApiBase
    {
        public static STPAdminRestAPI Instance { get; } = new STPAdminRestAPI();

        private STPAdminRestAPI() : base("STP") { }
    }
}
