namespace obteNix
{
    /// <summary>
    /// The product key type (professional, beta, student) or Nothing
    /// </summary>
    public enum ProductKeyType
    {
        /// <summary>
        /// No product key
        /// </summary>
        Nothing,

        /// <summary>
        /// Beta product key
        /// </summary>
        Beta,

        /// <summary>
        /// Professional product key
        /// </summary>
        Professional,

        /// <summary>
        /// Student product key
        /// </summary>
        Student,

        /// <summary>
        /// Open Source product key
        /// </summary>
        OpenSource
    }
}
