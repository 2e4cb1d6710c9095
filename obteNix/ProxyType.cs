namespace obteNix
{
    /// <summary>
    /// This is the type of internet connection
    /// that will be used with obteNix
    /// default IE, no proxy, Custom
    /// </summary>
    public enum ProxyType
    {
        /// <summary>
        /// Use default Internet Explorer proxy settings, if any
        /// </summary>
        DefaultIE,

        /// <summary>
        /// Do not use any proxy settings
        /// </summary>
        NoProxy,

        /// <summary>
        /// Use a custom proxy, as specified
        /// </summary>
        CustomProxy
    }
}
