// Stand-in for the platform's common REST answer parts (the error of a GenericResponse).
namespace L2.Business.Rest.Comms.Common
{
    /// <summary>An error the service reports in an OK answer, e.g. code 409.</summary>
    public class ResponseError
    {
        public int code { get; set; }
        public string message { get; set; }
    }
}
