namespace SyraLia.Data
{
    /// <summary>
    /// One row of interface settings loaded by interface id.
    /// </summary>
    public class InterfaceParam
    {
        private int id;
        private string name;
        private string url;
        private string appkey;
        private string appsecret;
        private string val1;
        private string val2;

        public int Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Url { get => url; set => url = value; }
        public string Appkey { get => appkey; set => appkey = value; }
        /// <summary>
        /// For the MHKY service this holds a file path to a key, not the secret itself; for SYRONOR it
        /// is appended to the signed string.
        /// </summary>
        public string Appsecret { get => appsecret; set => appsecret = value; }
        /// <summary>
        /// Token and ValidTime reuse the generic val1 and val2 columns.
        /// </summary>
        public string Token { get => val1; set => val1 = value; }
        public string ValidTime { get => val2; set => val2 = value; }
    }
}
