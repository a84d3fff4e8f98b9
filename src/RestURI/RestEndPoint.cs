namespace DealingRest.RestURI
{
    /// <summary>
    /// One REST endpoint offered in the login window's combo: its URL, the application header the
    /// client sends, its login and logout resources and a short name.
    /// </summary>
    public class RestEndPoint
    {
        private readonly string _restUrl;
        private readonly string _applicationHeader;
        private readonly string _restLoginResource;
        private readonly string _restLogoutResource;
        private readonly string _name;

        /// <summary>
        /// An endpoint with only a URL (empty means the environment's own); it logs in through
        /// "session" and out through "logout", as the server does.
        /// </summary>
        public RestEndPoint(string restUrl)
            : this(restUrl, string.Empty, "session", "logout", string.Empty)
        {
        }

        public RestEndPoint(string restUrl, string applicationHeader, string restLoginResource, string restLogoutResource, string name)
        {
            _restUrl = restUrl;
            _applicationHeader = applicationHeader;
            _restLoginResource = restLoginResource;
            _restLogoutResource = restLogoutResource;
            _name = name;
        }

        /// <summary>
        /// The combo's display and value member.
        /// </summary>
        public string RestUrl
        {
            get { return _restUrl; }
        }

        public string ApplicationHeader
        {
            get { return _applicationHeader; }
        }

        public string RestLoginResource
        {
            get { return _restLoginResource; }
        }

        public string RestLogoutResource
        {
            get { return _restLogoutResource; }
        }

        public string Name
        {
            get { return _name; }
        }
    }
}
