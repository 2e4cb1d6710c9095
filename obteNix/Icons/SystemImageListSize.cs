namespace obteNix.Icons
{
    public enum SystemImageListSize
    {
        /// <summary>
        /// 16 x 16 icons, as shown in tree and detail views.
        /// </summary>
        SmallIcons
    }
}
