/*
 * An xUnit collection fixture for the "service" collection: one instance is built before that
 * collection's first test and disposed after its last. Construction starts the reporting service
 * host, stores its address in ServiceEndpoints.Settings under Dradatix.ServiceUrl and makes a
 * certificate; Dispose stops the host. The static Message, Instance and Fact helpers wrap an XBRL
 * instance in a request message and read a fact back out of a reply.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Dradatix.Core.Configuration;
using Dradatix.Core.Services;
using Microsoft.AspNetCore.Builder;
using ReportingService;
using Xunit;

namespace Dradatix.Core.Tests
{
    /// <summary>
    /// Starts the reporting service stand-in on a free loopback port, points the endpoint settings
    /// at it and makes the signer's test certificate.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Namespace of the pyin facts; Instance binds it to the pyin prefix, and Fact looks facts
        /// up in it.
        /// </summary>
        public const string Pyin = "http://dradatix.dormezo.au/icls/py/pyin/pyin.02.00.data";

        private readonly WebApplication service;

        public X509Certificate2 Certificate { get; private set; }

        public ServiceFixture()
        {
            // Port 0 lets the system pick a free loopback port; once the host has started, Urls
            // reports the address actually bound.
            service = ReportingServiceHost.Build(new[] { "--urls", "http://127.0.0.1:0" });
            // Blocks, since a constructor cannot await, so the host is listening before any test
            // calls it.
            service.StartAsync().GetAwaiter().GetResult();
            ServiceEndpoints.Settings["Dradatix.ServiceUrl"] = service.Urls.First() + "/";
            // A self-signed RSA 2048, SHA-256 certificate valid from a day before to a day after
            // creation; CreateSelfSigned returns it with its private key, which signing needs.
            CertificateRequest request = new CertificateRequest("CN=Test Lodger", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            Certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        }

        public void Dispose()
        {
            service.StopAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// A message built as the program builds it, carrying the given instance.
        /// </summary>
        public static StandardBusinessDocumentMessageType Message(string messageType, string instance)
        {
            // LoadXml throws on malformed instance text; the root element becomes the message's
            // only business document instance.
            XmlDocument document = new XmlDocument();
            document.LoadXml(instance);
            // Header and body both number the document 1, pairing the single business document
            // with its instance.
            return new StandardBusinessDocumentMessageType
            {
                StandardBusinessDocumentHeader = new StandardBusinessDocumentHeaderType
                {
                    MessageTypeText = messageType,
                    Receiver = new PartyType { IdentificationDetailsIdentifierDesignationText = "ato.dormezo.au", IdentificationDetailsIdentifierNameText = IdentificationDetailsIdentifierNameTextType.AgencyInternetDomainName },
                    SoftwareInformation = new SoftwareInformationType { SoftwareInformationProductNameText = "Nominal Accounting", SoftwareInformationProductVersionText = "2.0" },
                    MessageTimestamps = new[] { new MessageTimestampType { MessageTimestampGenerationDatetime = DateTime.UtcNow, MessageTimestampGenerationSourceCode = MessageTimestampGenerationSourceCodeType.BusinessEntity } },
                    BusinessDocuments = new[] { new BusinessDocumentType { BusinessDocumentSequenceNumber = "1", BusinessDocumentCreationDatetime = DateTime.UtcNow } },
                },
                StandardBusinessDocumentBody = new StandardBusinessDocumentBodyType
                {
                    BusinessDocumentInstances = new[] { new BusinessDocumentInstanceType { BusinessDocumentSequenceNumber = "1", BusinessDocumentInstanceText = document.DocumentElement } },
                },
            };
        }

        /// <summary>
        /// An instance with one context "RP" for the entity and period, and the given facts.
        /// </summary>
        public static string Instance(string abn, string start, string end, string facts = "")
        {
            // Facts are appended verbatim and unescaped after the context, so they must use the
            // pyin prefix and contextRef='RP' to belong to this entity and period; with no facts,
            // the instance holds only the context.
            return "<xbrli:xbrl xmlns:xbrli='http://www.xbrl.org/2003/instance' xmlns:pyin='" + Pyin + "'>"
                + "<xbrli:context id='RP'><xbrli:entity><xbrli:identifier scheme='http://www.ato.dormezo.au/abn'>" + abn + "</xbrli:identifier></xbrli:entity>"
                + "<xbrli:period><xbrli:startDate>" + start + "</xbrli:startDate><xbrli:endDate>" + end + "</xbrli:endDate></xbrli:period></xbrli:context>"
                + facts + "</xbrli:xbrl>";
        }

        public static string Fact(StandardBusinessDocumentMessageType message, string name)
        {
            // Reads the first instance only; GetElementsByTagName matches by local name and
            // namespace at any depth, and FirstOrDefault gives null when no such fact exists.
            XmlElement instance = message.StandardBusinessDocumentBody.BusinessDocumentInstances[0].BusinessDocumentInstanceText;
            return instance.GetElementsByTagName(name, Pyin).Cast<XmlElement>().Select(e => e.InnerText).FirstOrDefault();
        }
    }

    /// <summary>
    /// An empty marker: the attribute names the collection and the interface ties ServiceFixture to
    /// it, so a class marked [Collection("service")] receives the shared fixture.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
