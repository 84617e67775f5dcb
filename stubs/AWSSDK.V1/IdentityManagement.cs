// Stand-in for the IAM client of the old AWS SDK for .NET (v1). No registry serves an IAM package,
// so the five calls Nominal makes are sent to IAM's query API as signed (Signature Version 4) form
// posts, and the XML answers read back; an ErrorResponse becomes the v1 exception.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Amazon.IdentityManagement.Model;

namespace Amazon.IdentityManagement
{
    public class AmazonIdentityManagementServiceException : Exception
    {
        public AmazonIdentityManagementServiceException(string errorCode, string message, Exception inner = null) : base(message, inner) { ErrorCode = errorCode; }
        public string ErrorCode { get; private set; }
    }

    public interface AmazonIdentityManagementService
    {
        GetUserResponse GetUser(GetUserRequest request);
        CreateUserResponse CreateUser(CreateUserRequest request);
        AddUserToGroupResponse AddUserToGroup(AddUserToGroupRequest request);
        PutUserPolicyResponse PutUserPolicy(PutUserPolicyRequest request);
        CreateAccessKeyResponse CreateAccessKey(CreateAccessKeyRequest request);
    }

    public class AmazonIdentityManagementServiceClient : AmazonIdentityManagementService
    {
        const string Host = "iam.amazonaws.com";
        const string Region = "us-east-1";
        readonly string accessKey, secretKey;

        /// <summary>
        /// Internal here, so only code in this assembly can create a client; the SDK's constructor
        /// taking the two keys is public.
        /// </summary>
        internal AmazonIdentityManagementServiceClient(string accessKey, string secretKey)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
        }

        public GetUserResponse GetUser(GetUserRequest request)
        {
            Call("GetUser", "UserName", request.UserName);
            // Returns an empty response: the user found is not read from the answer, unlike the
            // SDK, whose GetUserResponse carries GetUserResult.User.
            return new GetUserResponse();
        }

        public CreateUserResponse CreateUser(CreateUserRequest request)
        {
            Call("CreateUser", "UserName", request.UserName, "Path", request.Path);
            // Returns an empty response, whereas the SDK's CreateUserResponse carries
            // CreateUserResult.User.
            return new CreateUserResponse();
        }

        public AddUserToGroupResponse AddUserToGroup(AddUserToGroupRequest request)
        {
            Call("AddUserToGroup", "UserName", request.UserName, "GroupName", request.GroupName);
            return new AddUserToGroupResponse();
        }

        public PutUserPolicyResponse PutUserPolicy(PutUserPolicyRequest request)
        {
            Call("PutUserPolicy", "UserName", request.UserName, "PolicyName", request.PolicyName, "PolicyDocument", request.PolicyDocument);
            return new PutUserPolicyResponse();
        }

        public CreateAccessKeyResponse CreateAccessKey(CreateAccessKeyRequest request)
        {
            XElement key = Call("CreateAccessKey", "UserName", request.UserName).Descendants().First(e => e.Name.LocalName == "AccessKey");
            Func<string, string> field = n => (string)key.Elements().FirstOrDefault(e => e.Name.LocalName == n);
            // Only the id and secret are filled in; the SDK's AccessKey also has UserName, Status
            // and CreateDate, which this stub neither has nor reads.
            return new CreateAccessKeyResponse
            {
                CreateAccessKeyResult = new CreateAccessKeyResult
                {
                    AccessKey = new AccessKey { AccessKeyId = field("AccessKeyId"), SecretAccessKey = field("SecretAccessKey") }
                }
            };
        }

        /// <summary>Posts Action with its name/value parameters (null values left out) and returns the answer.</summary>
        XElement Call(string action, params string[] parameters)
        {
            var form = new List<string> { "Action=" + action, "Version=2010-05-08" };
            for (int i = 0; i < parameters.Length; i += 2)
                if (parameters[i + 1] != null) form.Add(parameters[i] + "=" + Uri.EscapeDataString(parameters[i + 1]));
            string body = string.Join("&", form);
            DateTime now = DateTime.UtcNow;
            string amzDate = now.ToString("yyyyMMdd'T'HHmmss'Z'"), day = now.ToString("yyyyMMdd");
            const string contentType = "application/x-www-form-urlencoded; charset=utf-8";
            string canonical = "POST\n/\n\ncontent-type:" + contentType + "\nhost:" + Host + "\nx-amz-date:" + amzDate + "\n\ncontent-type;host;x-amz-date\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(body)));
            string scope = day + "/" + Region + "/iam/aws4_request";
            string toSign = "AWS4-HMAC-SHA256\n" + amzDate + "\n" + scope + "\n" + Hex(SHA256.HashData(Encoding.UTF8.GetBytes(canonical)));
            byte[] signingKey = Encoding.UTF8.GetBytes("AWS4" + secretKey);
            foreach (string part in new[] { day, Region, "iam", "aws4_request" })
                signingKey = HMACSHA256.HashData(signingKey, Encoding.UTF8.GetBytes(part));
            string signature = Hex(HMACSHA256.HashData(signingKey, Encoding.UTF8.GetBytes(toSign)));
            try
            {
                using (var http = new HttpClient())
                {
                    var message = new HttpRequestMessage(HttpMethod.Post, "https://" + Host + "/") { Content = new StringContent(body) };
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                    message.Headers.Add("X-Amz-Date", amzDate);
                    message.Headers.TryAddWithoutValidation("Authorization", "AWS4-HMAC-SHA256 Credential=" + accessKey + "/" + scope +
                        ", SignedHeaders=content-type;host;x-amz-date, Signature=" + signature);
                    XElement answer = XElement.Parse(http.SendAsync(message).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    XElement error = answer.Descendants().FirstOrDefault(e => e.Name.LocalName == "Error");
                    if (error != null)
                    {
                        Func<string, string> field = n => (string)error.Elements().FirstOrDefault(e => e.Name.LocalName == n);
                        throw new AmazonIdentityManagementServiceException(field("Code"), field("Message"));
                    }
                    return answer;
                }
            }
            catch (Exception ex) when (!(ex is AmazonIdentityManagementServiceException))
            {
                throw new AmazonIdentityManagementServiceException(null, ex.Message, ex);
            }
        }

        static string Hex(byte[] bytes)
        {
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }
    }
}

namespace Amazon.IdentityManagement.Model
{
    public class GetUserRequest { public string UserName { get; set; } }
    public class CreateUserRequest { public string UserName { get; set; } public string Path { get; set; } }
    public class AddUserToGroupRequest { public string UserName { get; set; } public string GroupName { get; set; } }
    public class PutUserPolicyRequest { public string UserName { get; set; } public string PolicyName { get; set; } public string PolicyDocument { get; set; } }
    public class CreateAccessKeyRequest { public string UserName { get; set; } }

    public class GetUserResponse { }
    public class CreateUserResponse { }
    public class AddUserToGroupResponse { }
    public class PutUserPolicyResponse { }
    public class CreateAccessKeyResponse { public CreateAccessKeyResult CreateAccessKeyResult { get; set; } }
    public class CreateAccessKeyResult { public AccessKey AccessKey { get; set; } }

    public class AccessKey
    {
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
    }
}
