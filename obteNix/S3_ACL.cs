namespace obteNix
{
    /// <summary>
    /// The Access Control List (ACL) of objects in an S3 bucket
    /// </summary>
    public enum S3_ACL
    {
        ///<summary>No one can access the object, owner gets full control.</summary>
        Private,

        ///<summary>Grant the everyone read access.</summary>
        PublicRead,

        ///<summary>Grant the everyone read write access.</summary>
        PublicReadWrite,

        ///<summary>Grant the authenticated appUsers read acces.</summary>
        AuthenticatedRead,

        ///<summary>Grant bucket's owner read access.</summary>
        BucketOwnerRead,

        ///<summary>Grants bucket's owner full control of the object.</summary>
        BucketOwnerFullControl
    }
}
