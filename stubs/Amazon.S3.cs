// Stand-in for the old fluent Amazon S3 library (Amazon.S3, Amazon.S3.Transfer, Amazon.S3.Model): only the members
// the uploader and the server browser call, handing the work on to the AWS SDK 3.7 (AWSSDK.S3, under the extern
// alias AWSSDK).
// The environment variable OBTENIX_S3_ENDPOINT (e.g. http://127.0.0.1:5005) points it at another S3 server,
// addressed by path; unset, the SDK's endpoint for the region us-east-1 is used (named, so that the SDK does not
// look the region up on the network).
extern alias AWSSDK;

using System;
using System.Collections.Generic;
using Amazon;
using Amazon.Runtime;
using Sdk = AWSSDK::Amazon.S3;
using SdkTransfer = AWSSDK::Amazon.S3.Transfer;

namespace Amazon.S3.Model
{
    public enum S3CannedACL
    {
        Private,
        PublicRead,
        PublicReadWrite,
        AuthenticatedRead,
        BucketOwnerRead,
        BucketOwnerFullControl
    }

    public class ListObjectsRequest
    {
        internal string BucketName;
        internal string Prefix;
        internal string Delimiter;

        public ListObjectsRequest WithBucketName(string bucketName)
        {
            BucketName = bucketName;
            return this;
        }

        /// <summary>Only keys that start with the prefix are listed.</summary>
        public ListObjectsRequest WithPrefix(string prefix)
        {
            Prefix = prefix;
            return this;
        }

        /// <summary>Keys that go on past the prefix to the delimiter are rolled up into one common prefix
        /// (what a folder is in a bucket).</summary>
        public ListObjectsRequest WithDelimiter(string delimiter)
        {
            Delimiter = delimiter;
            return this;
        }
    }

    public class ListObjectsResponse
    {
        public List<S3Object> S3Objects { get; } = new List<S3Object>();

        /// <summary>Each ends with the delimiter and starts with the request's prefix.</summary>
        public List<string> CommonPrefixes { get; } = new List<string>();
    }

    public class S3Object
    {
        public string Key { get; internal set; }
        public DateTime LastModified { get; internal set; }
    }

    public class PutObjectRequest
    {
        internal string BucketName;
        internal string Key;
        internal string ContentBody;

        public PutObjectRequest WithBucketName(string bucketName)
        {
            BucketName = bucketName;
            return this;
        }

        public PutObjectRequest WithKey(string key)
        {
            Key = key;
            return this;
        }

        public PutObjectRequest WithContentBody(string contentBody)
        {
            ContentBody = contentBody;
            return this;
        }
    }
}

namespace Amazon.S3
{
    /// <summary>Lists and stores objects with one access key.</summary>
    public class AmazonS3Client : IDisposable
    {
        private const string EndpointVariable = "OBTENIX_S3_ENDPOINT";

        private readonly Sdk.AmazonS3Client client;

        public AmazonS3Client(string accessKey, string secretKey)
        {
            client = new Sdk.AmazonS3Client(new BasicAWSCredentials(accessKey, secretKey), Config());
        }

        /// <summary>All the matching keys and common prefixes, however many pages the server sends them in.</summary>
        public Model.ListObjectsResponse ListObjects(Model.ListObjectsRequest request)
        {
            Model.ListObjectsResponse response = new Model.ListObjectsResponse();
            Sdk.Model.ListObjectsV2Request r = new Sdk.Model.ListObjectsV2Request
            {
                BucketName = request.BucketName,
                Prefix = request.Prefix,
                Delimiter = request.Delimiter
            };

            while (true)
            {
                Sdk.Model.ListObjectsV2Response page = client.ListObjectsV2(r);

                foreach (Sdk.Model.S3Object o in page.S3Objects)
                    response.S3Objects.Add(new Model.S3Object {Key = o.Key, LastModified = o.LastModified});

                response.CommonPrefixes.AddRange(page.CommonPrefixes);

                if (!page.IsTruncated)
                    return response;

                r.ContinuationToken = page.NextContinuationToken;
            }
        }

        public void PutObject(Model.PutObjectRequest request)
        {
            client.PutObject(new Sdk.Model.PutObjectRequest
            {
                BucketName = request.BucketName,
                Key = request.Key,
                ContentBody = request.ContentBody ?? string.Empty
            });
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>The SDK's settings for the server that OBTENIX_S3_ENDPOINT names, or for us-east-1.</summary>
        internal static Sdk.AmazonS3Config Config()
        {
            Sdk.AmazonS3Config config = new Sdk.AmazonS3Config();
            string endpoint = Environment.GetEnvironmentVariable(EndpointVariable);

            if (!string.IsNullOrEmpty(endpoint))
            {
                config.ServiceURL = endpoint;
                config.ForcePathStyle = true;
            }
            else
                config.RegionEndpoint = RegionEndpoint.USEast1;

            return config;
        }
    }
}

namespace Amazon.S3.Transfer
{
    public class UploadProgressArgs : EventArgs
    {
        /// <summary>The bytes of the file sent so far.</summary>
        public long TransferredBytes { get; }
        public long TotalBytes { get; }

        public UploadProgressArgs(long transferredBytes, long totalBytes)
        {
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
        }
    }

    public class TransferUtilityUploadRequest
    {
        internal string BucketName;
        internal string FilePath;
        internal string Key;
        internal int Timeout;
        internal Model.S3CannedACL CannedACL = Model.S3CannedACL.Private;
        internal EventHandler<UploadProgressArgs> Subscriber;

        public TransferUtilityUploadRequest WithBucketName(string bucketName)
        {
            BucketName = bucketName;
            return this;
        }

        public TransferUtilityUploadRequest WithFilePath(string filePath)
        {
            FilePath = filePath;
            return this;
        }

        /// <summary>Without a key the SDK stores the object under the file's name.</summary>
        public TransferUtilityUploadRequest WithKey(string key)
        {
            Key = key;
            return this;
        }

        /// <summary>Milliseconds each request of the upload may take.</summary>
        public TransferUtilityUploadRequest WithTimeout(int milliseconds)
        {
            Timeout = milliseconds;
            return this;
        }

        public TransferUtilityUploadRequest WithCannedACL(Model.S3CannedACL acl)
        {
            CannedACL = acl;
            return this;
        }

        public TransferUtilityUploadRequest WithSubscriber(EventHandler<UploadProgressArgs> subscriber)
        {
            Subscriber += subscriber;
            return this;
        }
    }

    /// <summary>
    /// Uploads files with one access key. The timeout is a setting of the SDK's client, not of a request, so
    /// each upload makes its own client and nothing is held between uploads.
    /// </summary>
    public class TransferUtility : IDisposable
    {
        private readonly AWSCredentials credentials;

        public TransferUtility(string accessKey, string secretKey)
        {
            credentials = new BasicAWSCredentials(accessKey, secretKey);
        }

        public void Upload(TransferUtilityUploadRequest request)
        {
            Sdk.AmazonS3Config config = AmazonS3Client.Config();

            if (request.Timeout > 0)
                config.Timeout = TimeSpan.FromMilliseconds(request.Timeout);

            SdkTransfer.TransferUtilityUploadRequest r = new SdkTransfer.TransferUtilityUploadRequest
            {
                BucketName = request.BucketName,
                FilePath = request.FilePath,
                Key = request.Key,
                CannedACL = CannedACL(request.CannedACL)
            };

            if (request.Subscriber != null)
                r.UploadProgressEvent += (sender, e) => request.Subscriber(this, new UploadProgressArgs(e.TransferredBytes, e.TotalBytes));

            using (Sdk.AmazonS3Client client = new Sdk.AmazonS3Client(credentials, config))
            using (SdkTransfer.TransferUtility transfer = new SdkTransfer.TransferUtility(client))
                transfer.Upload(r);
        }

        public void Dispose()
        {
        }

        private static Sdk.S3CannedACL CannedACL(Model.S3CannedACL acl)
        {
            switch (acl)
            {
                case Model.S3CannedACL.PublicRead:
                    return Sdk.S3CannedACL.PublicRead;
                case Model.S3CannedACL.PublicReadWrite:
                    return Sdk.S3CannedACL.PublicReadWrite;
                case Model.S3CannedACL.AuthenticatedRead:
                    return Sdk.S3CannedACL.AuthenticatedRead;
                case Model.S3CannedACL.BucketOwnerRead:
                    return Sdk.S3CannedACL.BucketOwnerRead;
                case Model.S3CannedACL.BucketOwnerFullControl:
                    return Sdk.S3CannedACL.BucketOwnerFullControl;
                default:
                    return Sdk.S3CannedACL.Private;
            }
        }
    }
}
