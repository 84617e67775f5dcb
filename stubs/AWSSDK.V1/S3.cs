// Stand-in for the S3 and STS part of the old AWS SDK for .NET (v1), whose synchronous clients and
// With... request builders are gone from the served v4 packages: each v1 call is made with the
// matching AWSSDK.S3 v4 call, and any failure comes back as the v1 AmazonS3Exception.
extern alias awscore;
extern alias awss3;
extern alias awssts;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using V4 = awss3::Amazon.S3;
using V4Model = awss3::Amazon.S3.Model;
using V4Transfer = awss3::Amazon.S3.Transfer;

namespace Amazon
{
    public static class AWSClientFactory
    {
        /// <summary>The old SDK's default region, which holds the buckets made with it.</summary>
        internal static readonly awscore::Amazon.RegionEndpoint Region = awscore::Amazon.RegionEndpoint.USEast1;

        public static S3.AmazonS3 CreateAmazonS3Client(string accessKey, string secretKey)
        {
            return new S3.AmazonS3Client(new V4.AmazonS3Client(accessKey, secretKey, Region));
        }

        public static SecurityToken.AmazonSecurityTokenService CreateAmazonSecurityTokenServiceClient(string accessKey, string secretKey)
        {
            return new SecurityToken.AmazonSecurityTokenServiceClient(new awssts::Amazon.SecurityToken.AmazonSecurityTokenServiceClient(accessKey, secretKey, Region));
        }

        public static IdentityManagement.AmazonIdentityManagementService CreateAmazonIdentityManagementClient(string accessKey, string secretKey)
        {
            return new IdentityManagement.AmazonIdentityManagementServiceClient(accessKey, secretKey);
        }
    }
}

namespace Amazon.SecurityToken
{
    public interface AmazonSecurityTokenService { }

    public class AmazonSecurityTokenServiceClient : AmazonSecurityTokenService
    {
        internal readonly awssts::Amazon.SecurityToken.IAmazonSecurityTokenService Client;
        internal AmazonSecurityTokenServiceClient(awssts::Amazon.SecurityToken.IAmazonSecurityTokenService client) { Client = client; }
    }
}

namespace Amazon.S3
{
    using Amazon.S3.Model;

    public class AmazonS3Exception : Exception
    {
        public AmazonS3Exception(string errorCode, string message, Exception inner) : base(message, inner) { ErrorCode = errorCode; }
        public string ErrorCode { get; private set; }
    }

    public interface AmazonS3
    {
        PutObjectResponse PutObject(PutObjectRequest request);
        CopyObjectResponse CopyObject(CopyObjectRequest request);
        DeleteObjectResponse DeleteObject(DeleteObjectRequest request);
        ListObjectsResponse ListObjects(ListObjectsRequest request);
        GetObjectMetadataResponse GetObjectMetadata(GetObjectMetadataRequest request);
    }

    public class AmazonS3Client : AmazonS3
    {
        internal readonly V4.IAmazonS3 Client;
        internal AmazonS3Client(V4.IAmazonS3 client) { Client = client; }

        /// <summary>Waits for a v4 call; its failures, network ones too, become an AmazonS3Exception.</summary>
        internal static T Run<T>(Func<Task<T>> call)
        {
            try
            {
                return Task.Run(call).GetAwaiter().GetResult();
            }
            catch (awscore::Amazon.Runtime.AmazonServiceException ex)
            {
                throw new AmazonS3Exception(ex.ErrorCode, ex.Message, ex);
            }
            catch (Exception ex) when (!(ex is AmazonS3Exception))
            {
                throw new AmazonS3Exception(null, ex.Message, ex);
            }
        }

        public PutObjectResponse PutObject(PutObjectRequest request)
        {
            var r = new V4Model.PutObjectRequest { BucketName = request.BucketName, Key = request.Key, InputStream = request.InputStream ?? new MemoryStream() };
            Run(() => Client.PutObjectAsync(r));
            return new PutObjectResponse();
        }

        public CopyObjectResponse CopyObject(CopyObjectRequest request)
        {
            var r = new V4Model.CopyObjectRequest
            {
                SourceBucket = request.SourceBucket, SourceKey = request.SourceKey,
                DestinationBucket = request.DestinationBucket, DestinationKey = request.DestinationKey,
                MetadataDirective = request.Directive == S3MetadataDirective.REPLACE ? V4.S3MetadataDirective.REPLACE : V4.S3MetadataDirective.COPY
            };
            foreach (string name in request.Headers.AllKeys.Where(k => k.StartsWith("x-amz-meta-", StringComparison.OrdinalIgnoreCase)))
                r.Metadata.Add(name, request.Headers[name]);
            Run(() => Client.CopyObjectAsync(r));
            return new CopyObjectResponse();
        }

        public DeleteObjectResponse DeleteObject(DeleteObjectRequest request)
        {
            var res = Run(() => Client.DeleteObjectAsync(new V4Model.DeleteObjectRequest { BucketName = request.BucketName, Key = request.Key }));
            var response = new DeleteObjectResponse();
            if (res.ResponseMetadata != null) response.Headers.Add("x-amz-request-id", res.ResponseMetadata.RequestId);
            if (res.DeleteMarker != null) response.Headers.Add("x-amz-delete-marker", res.DeleteMarker);
            return response;
        }

        public ListObjectsResponse ListObjects(ListObjectsRequest request)
        {
            var res = Run(() => Client.ListObjectsAsync(new V4Model.ListObjectsRequest { BucketName = request.BucketName, Prefix = request.Prefix, Marker = request.Marker }));
            var response = new ListObjectsResponse { IsTruncated = res.IsTruncated == true };
            foreach (var o in res.S3Objects ?? new List<V4Model.S3Object>())
                response.S3Objects.Add(new S3Object
                {
                    Key = o.Key,
                    Size = o.Size ?? 0,
                    LastModified = o.LastModified.HasValue ? o.LastModified.Value.ToString("R") : "",
                    Owner = new Owner { DisplayName = o.Owner == null ? "" : o.Owner.DisplayName }
                });
            return response;
        }

        public GetObjectMetadataResponse GetObjectMetadata(GetObjectMetadataRequest request)
        {
            var res = Run(() => Client.GetObjectMetadataAsync(new V4Model.GetObjectMetadataRequest { BucketName = request.BucketName, Key = request.Key }));
            var response = new GetObjectMetadataResponse();
            foreach (string key in res.Metadata.Keys)
                response.Metadata.Add(key, res.Metadata[key]);
            return response;
        }
    }
}

namespace Amazon.S3.Model
{
    public enum S3MetadataDirective { COPY, REPLACE }

    public class S3Response : IDisposable
    {
        public WebHeaderCollection Headers { get; } = new WebHeaderCollection();
        public void Dispose() { }
    }

    public class PutObjectResponse : S3Response { }
    public class CopyObjectResponse : S3Response { }
    public class DeleteObjectResponse : S3Response { }

    public class ListObjectsResponse : S3Response
    {
        public List<S3Object> S3Objects { get; } = new List<S3Object>();
        public bool IsTruncated { get; set; }
    }

    /// <summary>User metadata by its full header name (x-amz-meta-...), any case; a missing name gives null.</summary>
    public class GetObjectMetadataResponse : S3Response
    {
        public NameValueCollection Metadata { get; } = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
    }

    public class Owner
    {
        public string DisplayName { get; set; }
    }

    public class S3Object
    {
        public string Key { get; set; }
        public long Size { get; set; }
        /// <summary>As the old SDK gave it: the date in RFC 1123 form.</summary>
        public string LastModified { get; set; }
        public Owner Owner { get; set; }
    }

    public class S3Request
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
    }

    public class PutObjectRequest : S3Request
    {
        public Stream InputStream { get; set; }
        public PutObjectRequest WithBucketName(string bucketName) { BucketName = bucketName; return this; }
        public PutObjectRequest WithKey(string key) { Key = key; return this; }
    }

    public class DeleteObjectRequest : S3Request
    {
        public DeleteObjectRequest WithBucketName(string bucketName) { BucketName = bucketName; return this; }
        public DeleteObjectRequest WithKey(string key) { Key = key; return this; }
    }

    public class ListObjectsRequest : S3Request
    {
        public string Prefix { get; set; }
        public string Marker { get; set; }
    }

    public class GetObjectMetadataRequest : S3Request { }

    public class CopyObjectRequest
    {
        public string SourceBucket { get; set; }
        public string SourceKey { get; set; }
        public string DestinationBucket { get; set; }
        public string DestinationKey { get; set; }
        public S3MetadataDirective Directive { get; set; }
        internal NameValueCollection Headers { get; } = new NameValueCollection();
        public void AddHeaders(NameValueCollection headers) { Headers.Add(headers); }
    }

    public class WriteObjectProgressArgs : EventArgs
    {
        public int PercentDone { get; internal set; }
    }
}

namespace Amazon.S3.Transfer
{
    using Amazon.S3.Model;

    public class UploadProgressArgs : EventArgs
    {
        public int PercentDone { get; internal set; }
    }

    public class TransferUtilityUploadRequest
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string FilePath { get; set; }
        internal readonly NameValueCollection Metadata = new NameValueCollection();
        public event EventHandler<UploadProgressArgs> UploadProgressEvent;

        public TransferUtilityUploadRequest WithMetadata(string name, string value) { Metadata.Add(name, value); return this; }
        internal void Progress(object sender, int percent) { UploadProgressEvent?.Invoke(sender, new UploadProgressArgs { PercentDone = percent }); }
    }

    public class TransferUtilityDownloadRequest
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public string FilePath { get; set; }
        public event EventHandler<WriteObjectProgressArgs> WriteObjectProgressEvent;
        internal void Progress(object sender, int percent) { WriteObjectProgressEvent?.Invoke(sender, new WriteObjectProgressArgs { PercentDone = percent }); }
    }

    /// <summary>Uploads and downloads whole files, reporting progress in percent.</summary>
    public class TransferUtility
    {
        readonly V4Transfer.TransferUtility transfer;

        public TransferUtility(AmazonS3 client)
        {
            transfer = new V4Transfer.TransferUtility(((AmazonS3Client)client).Client);
        }

        public void Upload(TransferUtilityUploadRequest request)
        {
            var r = new V4Transfer.TransferUtilityUploadRequest { BucketName = request.BucketName, Key = request.Key, FilePath = request.FilePath };
            foreach (string name in request.Metadata.AllKeys)
                r.Metadata.Add(name.StartsWith("x-amz-meta-", StringComparison.OrdinalIgnoreCase) ? name : "x-amz-meta-" + name, request.Metadata[name]);
            r.UploadProgressEvent += (s, e) => request.Progress(this, e.PercentDone);
            AmazonS3Client.Run(async () => { await transfer.UploadAsync(r).ConfigureAwait(false); return true; });
        }

        public void Download(TransferUtilityDownloadRequest request)
        {
            var r = new V4Transfer.TransferUtilityDownloadRequest { BucketName = request.BucketName, Key = request.Key, FilePath = request.FilePath };
            r.WriteObjectProgressEvent += (s, e) => request.Progress(this, e.PercentDone);
            AmazonS3Client.Run(async () => { await transfer.DownloadAsync(r).ConfigureAwait(false); return true; });
        }
    }
}
