// Stand-in for LORROTEC.L2.FrontEnd.DealingRest.Factory (the client library's service factory).
using LORROTEC.L2.FrontEnd.DealingRest.Environments;
using LORROTEC.L2.FrontEnd.DealingRest.Services;

namespace LORROTEC.L2.FrontEnd.DealingRest.Factory
{
    /// <summary>Creates services bound to an environment.</summary>
    public sealed class RestfulFactory
    {
        private RestfulFactory()
        {
        }

        public static RestfulFactory GetInstance { get; } = new RestfulFactory();

        /// <summary>A service on the default <see cref="DealingRestEnvironment"/>.</summary>
        public T CreateService<T>() where T : RestfulService, new()
        {
            return CreateService<T, DealingRestEnvironment>();
        }

        /// <summary>A service on the environment <typeparamref name="TEnvironment"/>.</summary>
        public T CreateService<T, TEnvironment>() where T : RestfulService, new() where TEnvironment : RestfulEnvironment, new()
        {
            return new T { Environment = new TEnvironment() };
        }
    }
}
