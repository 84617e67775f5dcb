/*
 * Checks that asking for the private key of a credential 30 days from expiry renews it through a
 * local RenewalServer, and that an unreachable endpoint leaves the existing credential usable.
 * After Reload the assertions inspect what the store holds, and server.Requests counts how often
 * renewal was asked for.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using CredentialServer;
using valvovel.aldetix.auth.KeyStore;
using Xunit;
using static valvovel.aldetix.auth.Tests.TestKeyStore;

namespace valvovel.aldetix.auth.Tests
{
    public class RenewalTests
    {
        [Fact]
        public void RenewsCredentialNearExpiryWithTheCredentialServer()
        {
            // An unused loopback port; the server listens on it and the store is pointed at it.
            string endpoint = FreeEndpoint();
            using (RenewalServer server = new RenewalServer(endpoint))
            {
                AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(DateTime.UtcNow.AddDays(30))));
                store.Config.Current.AldetixRequester.sendEndpoint = endpoint;

                // This call still returns the old certificate from the test CA, while one renewal
                // request reaches the server.
                Assert.Contains("CN=Test CA", store.GetPrivateKey(Alias, Password).Issuer);
                Assert.Equal(1, server.Requests);

                store.Reload();
                AldetixCredential renewed = Assert.Single(store.GetAllCredentials());
                // The original expired in 30 days; the renewed one runs past a year from now.
                Assert.True(renewed.NotAfter > DateTime.Now.AddYears(1));
                Assert.Equal(LegalName, renewed.OrganisationLegalName);
                X509Certificate2 certificate = store.GetPrivateKey(Alias, Password);
                Assert.True(certificate.HasPrivateKey);
                Assert.Contains("CN=Alice Smith", certificate.Subject);
                Assert.Contains("O=" + Abn, certificate.Subject);
                Assert.Contains("CN=Test Credential CA", certificate.Issuer);
                // Still one request, so fetching the key again after renewal does not ask the
                // server again.
                Assert.Equal(1, server.Requests);
            }
        }

        [Fact]
        public void CarriesOnWithTheCredentialWhenTheServerCannotBeReached()
        {
            DateTime expiry = DateTime.UtcNow.AddDays(30);
            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(expiry)));
            // Nothing listens on this free port, so the renewal request cannot connect.
            store.Config.Current.AldetixRequester.sendEndpoint = FreeEndpoint();

            Assert.True(store.GetPrivateKey(Alias, Password).HasPrivateKey);

            store.Reload();
            // Compared as UTC dates because Make was given a UTC expiry; the credential keeps the
            // original date.
            Assert.Equal(expiry.Date, Assert.Single(store.GetAllCredentials()).NotAfter.ToUniversalTime().Date);
        }
    }
}
