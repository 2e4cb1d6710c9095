using System;
using System.Collections.Generic;

namespace obteNix
{
    /// <summary>
    /// This is called during an FTP or S3 upload event
    /// </summary>
    /// <param name="percentDone">The percentage Done (only applicable for totalPercentDone on a file upload)</param>
    /// <param name="statusDone">The status</param>
    /// <param name="extraStatus">Any extra status the status might have</param>
    /// <param name="errs">A list of errors</param>
    public delegate void UploadProgressDelegate(int percentDone, bool statusDone, string extraStatus, List<ErrorItem> errs);

    /// <summary>
    /// Used for build progress: percent, finished flag, status text, and the exception on failure,
    /// which is null on success.
    /// </summary>
    public delegate void ProgressDelegate(int percentDone, bool statusDone, string extraStatus, Exception ex);

    public delegate void SFTPProgressDelegate(int fileOn);
}
