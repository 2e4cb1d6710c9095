using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using wyUpdate.Common;

namespace obteNix
{
    public enum AsyncStepOn { Idle, BuildingUpdate, UploadingFiles }

    /// <summary>
    /// Sites is 0, Upload is 2 and UpdateAction is 3, so 1 is not a member.
    /// </summary>
    public enum SiteType { Sites, Upload = 2, UpdateAction }

    // Used to cancel the thread and pass back progress
    public delegate void ProgressDelegate(int percentDone, bool statusDone, string extraStatus, Exception ex);
    public delegate void SFTPProgressDelegate(int fileOn);
    /// <summary>
    /// This carries a list of errors instead of the single Exception that ProgressDelegate carries.
    /// </summary>
    public delegate void UploadProgressDelegate(int percentDone, bool statusDone, string extraStatus, List<ErrorItem> errs);
    public delegate bool IsCancelledDelegate();
    public delegate void DeltaDLLProgress(int percentDone, bool isDone, bool isError);

    public enum MirrorType
    {
        Both, Server, Update
    }

    public enum S3_ACL
    {
        Private,
        PublicRead,
        PublicReadWrite,
        AuthenticatedRead,
        BucketOwnerRead,
        BucketOwnerFullControl
    }

    public enum UpdateActionType
    {
        StopService,
        StartService
    }

    /// <summary>
    /// Nothing is the default value, and the command-line builder treats it as the trial case that
    /// checks the remaining trial days.
    /// </summary>
    public enum ProductKeyType
    {
        Nothing,
        Beta,
        Professional,
        Student,
        OpenSource
    }
}
