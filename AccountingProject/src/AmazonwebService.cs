/*
 * Wraps Amazon IAM and S3 calls for a desktop app. Logging in builds shared static clients; the
 * IAM methods create users limited to one company folder and hand back their keys; the S3 methods
 * upload, download, list and create folders in a single bucket. Every public method except the two
 * logins reads those static clients, so a login must succeed first or later calls reach null
 * clients. Check-in state lives in each object's "x-amz-meta-Status" metadata: uploads set it to
 * Checked-In, a read-write download rewrites it to Checked-Out, and listing reads it back. Service
 * errors are caught per method, shown to the user, and turned into a false or empty result.
 */
using System;
using Amazon.IdentityManagement.Model;
using Amazon.S3;
using Amazon.S3.Model;
using System.Collections.ObjectModel;
using Amazon.S3.Transfer;
using System.Windows.Controls;
using System.IO;
using Amazon.SecurityToken;
using Amazon.IdentityManagement;
using System.Net;
using System.Collections.Specialized;
using System.Linq;

namespace AccountingProject
{
    /// <summary>
    /// All members are static, so the clients and the progress bar are shared by every caller, and
    /// the last login or transfer to set them wins.
    /// </summary>
    class AmazonWebService
    {
        /// <summary>
        /// Every S3 request targets this one bucket, and the policy built in GetPolicyDocument
        /// names the same bucket.
        /// </summary>
        static string bucketName = "nominalcdfs";
        /// <summary>
        /// These three clients are null until LoginAWSUser or LoginAWSAdmin succeeds, and each
        /// login replaces all three together.
        /// </summary>
        static AmazonS3 client;
        static AmazonSecurityTokenService sts;
        static AmazonIdentityManagementService iAm;

        /// <summary>
        /// Holds the bar of the current transfer. Each upload or download sets it at the start, and
        /// both progress handlers read it, so two transfers at once would both report to whichever
        /// bar was set last.
        /// </summary>
        private static ProgressBar progressBar;

        /// <summary>
        /// Builds the IAM, STS and S3 clients from the caller's keys. True means the clients were
        /// built; any exception is shown to the user and gives false.
        /// </summary>
        public static bool LoginAWSUser(string AWSAccessKey, string AWSSecretKey)
        {
            try
            {
                // Hands the logged-on Windows credentials to the default proxy so requests can
                // pass through a proxy that asks for authentication.
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
                iAm = Amazon.AWSClientFactory.CreateAmazonIdentityManagementClient(AWSAccessKey, AWSSecretKey);
                sts = Amazon.AWSClientFactory.CreateAmazonSecurityTokenServiceClient(AWSAccessKey, AWSSecretKey);
                client = Amazon.AWSClientFactory.CreateAmazonS3Client(AWSAccessKey, AWSSecretKey);
                return true;
            }
            catch (Exception e)
            {
                Message.Show("Error connecting to AWS as user", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs the same steps as LoginAWSUser, but with keys fixed in the method instead of passed
        /// in.
        /// </summary>
        public static bool LoginAWSAdmin()
        {
            try
            {
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
                string AWSAccessKey = "YOUR_AWS_ACCESS_KEY";
                string AWSSecretKey = "YOUR_AWS_SECRET_KEY";
                iAm = Amazon.AWSClientFactory.CreateAmazonIdentityManagementClient(AWSAccessKey, AWSSecretKey);
                sts = Amazon.AWSClientFactory.CreateAmazonSecurityTokenServiceClient(AWSAccessKey, AWSSecretKey);
                client = Amazon.AWSClientFactory.CreateAmazonS3Client(AWSAccessKey, AWSSecretKey);
                return true;
            }
            catch (Exception e)
            {
                Message.Show("Error connecting to AWS", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Asks IAM for the user by name. The response is ignored; only whether the call throws
        /// matters. Any IAM service exception, not only a missing user, gives false, and other
        /// exception types propagate to the caller.
        /// </summary>
        public static bool DoesUserExist(string username)
        {
            try
            {
                GetUserRequest getUserRequest = new GetUserRequest();
                getUserRequest.UserName = username;

                iAm.GetUser(getUserRequest);
                return true;
            }
            catch (AmazonIdentityManagementServiceException)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the user to the named IAM group. Credential error codes get a short prompt, and any
        /// other IAM error shows its code and message; both cases return false.
        /// </summary>
        public static bool AssignUserToGroup(string username, string group)
        {
            try
            {
                AddUserToGroupRequest addUserToGroupRequest = new AddUserToGroupRequest();
                addUserToGroupRequest.UserName = username;
                addUserToGroupRequest.GroupName = group;
                iAm.AddUserToGroup(addUserToGroupRequest);
                return true;
            }
            catch (AmazonIdentityManagementServiceException amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided AWS Credentials.", "");
                }
                else
                {
                    Message.Show("An Error, number " + amazonS3Exception.ErrorCode +", occurred when assigning group",
                                 amazonS3Exception.Message);
                }
                return false;
            }
        }
        static string GetPolicyDocument(string abn)
        {

            //building the policy document
            string policyDoc = "{\"Statement\": [{\"Sid\": \"Stmt1329783916611\",\"Action\": [  \"s3:GetObject\",  \"s3:GetObjectAcl\",  \"s3:GetObjectVersion\",  \"s3:GetObjectVersionAcl\",  \"s3:PutObject\",  \"s3:PutObjectAcl\",  \"s3:PutObjectVersionAcl\"],\"Effect\": \"Allow\",\"Resource\": \"arn:aws:s3:::nominalcdfs/" + abn + "/*\",\"Condition\": {}}]}";

            return policyDoc;
        }


        /// <summary>
        /// Creates an IAM user at path "/", attaches an inline policy from GetPolicyDocument that
        /// confines the user to the abn folder, then creates an access key and returns its id and
        /// secret through the out parameters. The steps must run in this order because the policy
        /// and key calls name a user that must already exist.
        /// </summary>
        public static bool CreateUserAndKey(string username, out string accesskey, out string secretkey, string abn)
        {
            try
            {
                // create the users and set the username
                CreateUserRequest createUserRequest = new CreateUserRequest();
                createUserRequest.UserName = username;

                //the path it will go
                createUserRequest.Path = "/";

                //create the user with the request
                iAm.CreateUser(createUserRequest);

                //limit this user to their own company space
                PutUserPolicyRequest policyReq = new PutUserPolicyRequest();
                policyReq.UserName = username;
                policyReq.PolicyDocument = GetPolicyDocument(abn);
                // The policy name is built as "Limit-<username>-<abn>", for example
                // "Limit-jo-123". Putting a policy with the same name again replaces that user's
                // inline policy.
                policyReq.PolicyName = "Limit-" + username + "-" + abn;
                //create a policy for the user
                iAm.PutUserPolicy(policyReq);

                CreateAccessKeyRequest createAccessKeyReqeust = new CreateAccessKeyRequest();
                createAccessKeyReqeust.UserName = username;
                // The secret key is returned only in this response, so the caller must keep it
                // from the out parameter.
                CreateAccessKeyResponse createAccessKeyResponse = iAm.CreateAccessKey(createAccessKeyReqeust);
                accesskey = createAccessKeyResponse.CreateAccessKeyResult.AccessKey.AccessKeyId;
                secretkey = createAccessKeyResponse.CreateAccessKeyResult.AccessKey.SecretAccessKey;
                return true;
            }
            catch (AmazonIdentityManagementServiceException amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided AWS Credentials.", "");
                }
                else
                {
                    Message.Show("An Error, number " + amazonS3Exception.ErrorCode + ", occurred when listing groups with the message",
                                 amazonS3Exception.Message);
                }
                // Out parameters must be assigned on every path, so a failure returns empty
                // strings instead of leaving them unset.
                accesskey = "";
                secretkey = "";
                return false;
            }
        }

        public static bool UploadCompanyDataFile(string folder, string filename, string username, ProgressBar pb)
        {
            try
            {
                progressBar = pb;

                TransferUtility fileTransferUtility = new TransferUtility(client);

                TransferUtilityUploadRequest upReq = new TransferUtilityUploadRequest();
                upReq.BucketName = bucketName;
                upReq.FilePath = filename;
                upReq.WithMetadata("CreatedBy", username);
                upReq.WithMetadata("x-amz-meta-Status", "Checked-In");

                // Only the file-name part of the local path is kept. For example, folder "123" and
                // "C:\Data\books.db" give the key "123/books.db".
                upReq.Key = folder + "/" + Path.GetFileName(filename);

                upReq.UploadProgressEvent += upReq_UploadProgressEvent;
                // The database file is closed during the upload so the copy read from disk is not
                // held open, and it is reopened once Upload returns or throws.
                DbAccess.CloseDatabase();
                try
                {
                    fileTransferUtility.Upload(upReq);
                }
                finally
                {
                    // Reopens the database from the same path that was uploaded. This sits in
                    // finally so the database is open again even when Upload throws.
                    DbAccess.OpenDatabase(filename);
                }
                return true;
            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided AWS Credentials.", "");
                }
                else
                {
                    Message.Show("An error occurred with the message '" + amazonS3Exception.Message +
                                      "' when writing an object", "");
                }
                return false;
            }
        }

        /// <summary>
        /// Progress callback for uploads. e.PercentDone (0 to 100) goes straight into the bar's
        /// Value, so the bar is expected to span 0 to 100.
        /// </summary>
        static void upReq_UploadProgressEvent(object sender, UploadProgressArgs e)
        {
            // BeginInvoke posts the change to the bar's own dispatcher thread, because a WPF
            // control may only be touched from the thread that owns it. It does not wait, so the
            // transfer is not held up by the UI.
            progressBar.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                progressBar.Value = e.PercentDone;
            }
                        ));

        }

        /// <summary>
        /// Downloads a company data file from the aws company bucket
        /// </summary>
        public static bool DownloadCompanyFile(string filename, string folder, ProgressBar pb, bool readwrite)
        {
            try
            {
                // Sets the shared bar before the transfer starts so the progress handler has a
                // target.
                progressBar = pb;

                TransferUtility fileTransferUtility = new TransferUtility(client);

                TransferUtilityDownloadRequest downReq = new TransferUtilityDownloadRequest();
                downReq.BucketName = bucketName;
                // The object key is used as is, but the local file takes only its last part. For
                // example, key "123/books.db" with folder "C:\Temp" is saved as
                // "C:\Temp\books.db".
                downReq.FilePath = Path.Combine(folder, Path.GetFileName(filename));
                downReq.Key = filename;
                downReq.WriteObjectProgressEvent += downReq_WriteObjectProgressEvent;

                fileTransferUtility.Download(downReq);

                // For read-write access, the object is copied onto itself with the REPLACE
                // directive so its metadata can change without uploading the content again. This
                // runs only after the download has succeeded, so a failed download leaves the
                // status untouched.
                if (readwrite)
                {
                    CopyObjectRequest copyMetaDataChangeRequest = new CopyObjectRequest();
                    copyMetaDataChangeRequest.SourceBucket = bucketName;
                    copyMetaDataChangeRequest.DestinationBucket = bucketName;
                    copyMetaDataChangeRequest.SourceKey = filename;
                    copyMetaDataChangeRequest.DestinationKey = filename;

                    //use the replace command to update the metadata
                    copyMetaDataChangeRequest.Directive = S3MetadataDirective.REPLACE;
                    System.Collections.Specialized.NameValueCollection m = new NameValueCollection();
                    m.Add("x-amz-meta-Status", "Checked-Out");
                    copyMetaDataChangeRequest.AddHeaders(m);
                    client.CopyObject(copyMetaDataChangeRequest);
                }

                return true;
            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided Nominal online services Credentials", "");
                }
                else
                {
                    Message.Show(
                        "An error occurred with the message '" + amazonS3Exception.Message +
                        "' when downloading company data file",
                        "");
                }
                return false;
            }
        }

        static void downReq_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e)
        {
            progressBar.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
            {
                progressBar.Value = e.PercentDone;
            }
                        ));

        }

        /// <summary>
        /// Makes a folder marker: a zero-byte object whose key is the folder name plus "/", for
        /// example "123/". ListingObjects skips zero-size objects, so the marker never shows up in
        /// a listing.
        /// </summary>
        public static bool CreateFolder(string folder)
        {
            try
            {
                string folderKey = string.Format("{0}/", folder);

                PutObjectRequest request = new PutObjectRequest().WithBucketName(bucketName).WithKey(folderKey);
                request.InputStream = new MemoryStream();
                client.PutObject(request);

                return true;
            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided Nominal online services Credentials", "");
                }
                else
                {
                    Message.Show(
                        "An error occurred with the message '" + amazonS3Exception.Message +
                        "' when downloading company data file",
                        "");
                }
                return false;
            }
        }

        /// <summary>
        /// Deletes the object with the given key and writes the response headers to the console.
        /// Errors also go to the console instead of a dialog, and the method returns no result.
        /// </summary>
        static void DeletingAnObject(string filename)
        {
            try
            {
                DeleteObjectRequest request = new DeleteObjectRequest();
                request.WithBucketName(bucketName).WithKey(filename);
                // The using block disposes the response once its headers are printed.
                using (DeleteObjectResponse response = client.DeleteObject(request))
                {
                    WebHeaderCollection headers = response.Headers;
                    foreach (string key in headers.Keys)
                    {
                        Console.WriteLine("Response Header: {0}, Value: {1}", key, headers.Get(key));
                    }
                }
            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Console.WriteLine("Please check the provided AWS Credentials.");
                    Console.WriteLine("If you haven't signed up for Amazon S3, please visit http://aws.amazon.com/s3");
                }
                else
                {
                    Console.WriteLine("An error occurred with the message '{0}' when deleting an object",
                                      amazonS3Exception.Message);
                }
            }
        }

        /// <summary>
        /// Lists the files under "&lt;folder&gt;/" page by page, fetching each file's metadata to
        /// read its Status. Returns an empty collection when S3 reports an error.
        /// </summary>
        public static ObservableCollection<AmazonObject> ListingObjects(string folder)
        {
            try
            {
                ObservableCollection<AmazonObject> amazonObjects = new ObservableCollection<AmazonObject>();
                ListObjectsRequest request = new ListObjectsRequest();
                request.BucketName = bucketName;
                // The trailing slash keeps folder "12" from matching keys under "123/".
                request.Prefix = folder + "/";
                bool more;
                do
                {
                using (ListObjectsResponse response = client.ListObjects(request))
                {
                    var sObjects = response.S3Objects;
       

                    foreach (var entry in sObjects.Where(entry => entry.Key.StartsWith(folder + "/")))
                    {
                        AmazonObject amazonObject = new AmazonObject();
                        amazonObject.Key = entry.Key;
                        amazonObject.Size = entry.Size;
                        amazonObject.LastModified = entry.LastModified;
                        amazonObject.OwnerName = entry.Owner.DisplayName;

                        GetObjectMetadataRequest metaRequest = new GetObjectMetadataRequest();
                        metaRequest.BucketName = bucketName;
                        metaRequest.Key = entry.Key;
                        // Each listed object costs one extra metadata request, so a listing of n
                        // objects makes n requests plus one per page.
                        GetObjectMetadataResponse metaResponse = client.GetObjectMetadata(metaRequest);

                        // Objects that carry no Status value are treated as Checked-In.
                        if (metaResponse.Metadata["x-amz-meta-Status"] != null)
                        {
                            amazonObject.Status = metaResponse.Metadata["x-amz-meta-Status"];
                        }
                        else
                        {
                            amazonObject.Status = "Checked-In";
                        }

                        // Zero-size objects, such as the marker CreateFolder writes, are left out,
                        // although their metadata has already been fetched.
                        if (amazonObject.Size > 0)
                        {
                            amazonObjects.Add(amazonObject);
                        }
                    }
                    // S3 returns at most 1000 keys per page, and IsTruncated is true when more
                    // remain.
                    more = response.IsTruncated;
                    if (more)
                    {
                        // The next request asks for keys after the last key of this page, so no
                        // object is listed twice.
                        request.Marker = sObjects.Last().Key;
                    }
                }
                } while (more);
                return amazonObjects;

            }
            catch (AmazonS3Exception amazonS3Exception)
            {
                if (amazonS3Exception.ErrorCode != null &&
                    (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") ||
                     amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                {
                    Message.Show("Please check the provided AWS Credentials.", "");
                }
                else
                {
                    Message.Show("An error occurred with the message when listing objects", amazonS3Exception.Message);
                }
                // On error the caller gets an empty collection, which looks the same as a folder
                // with no files.
                return new ObservableCollection<AmazonObject>();
            }
        }

    }
}
