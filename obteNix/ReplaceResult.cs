namespace obteNix
{
    /// <summary>
    /// The answer to a replace prompt. NoneSelected is 0, so an unset field means no answer yet.
    /// </summary>
    public enum ReplaceResult
    {
        /// <summary>
        /// No answer has been given.
        /// </summary>
        NoneSelected,

        /// <summary>
        /// Replace the existing item.
        /// </summary>
        Yes,

        /// <summary>
        /// Skip this item and keep the existing one.
        /// </summary>
        No,

        /// <summary>
        /// The prompt was closed without an answer (Cancel, Esc or the close box).
        /// </summary>
        Cancel,

        /// <summary>
        /// Skip this conflict and every remaining one.
        /// </summary>
        SkipAll
    }
}
