/*
 * Runs the generated List, Lodge, PreFill and PreLodge clients and the two controllers against the
 * reporting service that ServiceFixture starts, over real WCF calls. Requests are built with the
 * fixture's Message and Instance helpers, and answers are read back with Fact or Body. Several
 * tests chain services: an identifier returned by one call is fed into the next, and a later List
 * shows the state the earlier calls left. Each client gets the fixture's certificate before its
 * first call, and each test uses an ABN of its own, from 11000000001 to 11000000007.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using Dradatix.Core.Client;
using Dradatix.Core.List;
using Dradatix.Core.Lodge;
using Dradatix.Core.PreFill;
using Dradatix.Core.PreLodge;
using Dradatix.Core.Services;
using Dradatix.Core.Validation.Schema;
using Xunit;
using static Dradatix.Core.Tests.ServiceFixture;

namespace Dradatix.Core.Tests
{
    /// <summary>
    /// Joins the "service" collection, so xUnit passes every test the one ServiceFixture created
    /// for the collection through the constructor, and does not run these tests in parallel with
    /// each other.
    /// </summary>
    [Collection("service")]
    public class ClientTests
    {
        private readonly ServiceFixture service;

        public ClientTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void LodgedReportIsListedAndPreFilledBack()
        {
            Lodge02Client lodgeClient = new Lodge02Client("Lodge.02.Port");
            lodgeClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // Lodges a first-quarter instance (July to September 2024) for ABN 11000000001 with
            // one fact, IncomeTax.Amount of 42, which the PreFill call below must give back.
            ResponseLodgeReport lodged = lodgeClient.LodgeReport(new RequestLodgeReport(Message("as.0001.lodge.request.02.00",
                Instance("11000000001", "2024-07-01", "2024-09-30", "<pyin:IncomeTax.Amount contextRef='RP'>42</pyin:IncomeTax.Amount>"))));
            lodgeClient.Close();
            // The lodge reply carries the identifier the service gave the report; it is the key
            // for the List check and the PreFill request that follow.
            string identifier = Fact(lodged.StandardBusinessDocumentMessage, "BusinessDocument.GovernmentGeneratedIdentifier.Text");
            Assert.NotNull(lodged.NonRepudiation);
            Assert.Equal(MessageEventItemSeverityCodeType.Information, lodged.StandardBusinessDocumentMessage.StandardBusinessDocumentHeader.MessageEvent.Single().MessageEventItemSeverityCode);

            List02Client listClient = new List02Client("List.02.Port");
            listClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // The listing spans the financial year 2024-07-01 to 2025-06-30, which contains the
            // lodged quarter; Fact returns the first matching element, so the identifier check
            // below holds only when the lodged report is the first one listed.
            ResponseList list = listClient.List(new RequestList(Message("as.0001.list.request.02.00", Instance("11000000001", "2024-07-01", "2025-06-30"))));
            listClient.Close();
            Assert.Equal("as.0001.list.response.02.00", list.StandardBusinessDocumentMessage.StandardBusinessDocumentHeader.MessageTypeText);
            Assert.Equal(identifier, Fact(list.StandardBusinessDocumentMessage, "BusinessDocument.GovernmentGeneratedIdentifier.Text"));

            PreFill02Client preFillClient = new PreFill02Client("PreFill.02.Port");
            preFillClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // Asks for the lodged report by passing its identifier as a fact of the request
            // instance.
            ResponsePreFillReport preFilled = preFillClient.PreFillReport(new RequestPreFillReport(Message("as.0001.prefill.request.02.00",
                Instance("11000000001", "2024-07-01", "2024-09-30", "<pyin:BusinessDocument.GovernmentGeneratedIdentifier.Text contextRef='RP'>" + identifier + "</pyin:BusinessDocument.GovernmentGeneratedIdentifier.Text>"))));
            preFillClient.Close();
            // The 42 lodged above comes back, showing PreFill reads what Lodge stored.
            Assert.Equal("42", Fact(preFilled.StandardBusinessDocumentMessage, "IncomeTax.Amount"));
        }

        [Fact]
        public void OutstandingStatementIsListedPreFilledAsAFormThenPreLodgedAndLodged()
        {
            // The activity statement wizard's path when nothing was lodged for the entity yet.
            string identifierFact = "BusinessDocument.GovernmentGeneratedIdentifier.Text";
            // List covers 2024-07-01 to 2024-12-31; with nothing lodged yet for ABN 11000000006,
            // the first report listed must be outstanding and first in its period sequence.
            StandardBusinessDocumentMessageType list = List("11000000006");
            string identifier = Fact(list, identifierFact);
            Assert.Equal(new[] { "Outstanding", "1" }, new[] { Fact(list, "Report.ProcessStatus.Code"), Fact(list, "Report.Statement.PeriodSequence.Number") });

            PreFill02Client preFillClient = new PreFill02Client("PreFill.02.Port");
            preFillClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // The outstanding report's identifier, sent as a fact, selects the form PreFill
            // returns; Body takes its instance element so attributes can be read and edited in
            // place.
            XmlElement form = Body(preFillClient.PreFillReport(new RequestPreFillReport(Message("as.0001.prefill.request.02.00", Instance("11000000006", "2024-07-01", "2024-09-30",
                "<pyin:" + identifierFact + " contextRef='RP'>" + identifier + "</pyin:" + identifierFact + ">")))).StandardBusinessDocumentMessage);
            preFillClient.Close();
            // The wizard reads the first two user attributes of every fact: "editable", then "valued".
            Assert.Equal("false true", FormAttributes(form, identifierFact));
            // An empty amount: editable but not yet valued, the opposite of the identifier above.
            Assert.Equal("true false", FormAttributes(form, "Income.SaleOfGoodsAndServices.Whole.Amount"));
            // The form has exactly one XBRL context, named RP01 rather than the request's RP, and
            // the edited fact below keeps the contextRef the form gave it.
            Assert.Equal("RP01", form.GetElementsByTagName("context", "http://www.xbrl.org/2003/instance").Cast<XmlElement>().Single().GetAttribute("id"));

            // As the wizard does: an amount entered in the form, sent to PreLodge, whose answer is lodged.
            XmlElement amount = form.SelectNodes("//*").Cast<XmlElement>().First(e => e.LocalName == "Income.SaleOfGoodsAndServices.Whole.Amount");
            // The blank amount arrives nilled, and an XML Schema nilled element must be empty, so
            // xsi:nil is removed before text is put in.
            amount.RemoveAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance");
            // XBRL numeric facts with a value need decimals or precision; 0 declares the 1100
            // exact to whole units.
            amount.SetAttribute("decimals", "0");
            amount.InnerText = "1100";
            PreLodge02Client preLodgeClient = new PreLodge02Client("PreLodge.02.Port");
            preLodgeClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // The whole edited form, not a fresh Instance, goes to PreLodge, keeping its context
            // and every attribute the form came with.
            XmlElement prelodged = Body(preLodgeClient.PreLodgeReport(new RequestPreLodgeReport(Message("as.0001.prelodge.request.02.00", form.OuterXml))).StandardBusinessDocumentMessage);
            preLodgeClient.Close();
            // PreLodge marks the entered amount as valued and leaves it editable.
            Assert.Equal("true true", FormAttributes(prelodged, "Income.SaleOfGoodsAndServices.Whole.Amount"));

            Lodge02Client lodgeClient = new Lodge02Client("Lodge.02.Port");
            lodgeClient.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // What PreLodge returned is lodged unchanged.
            StandardBusinessDocumentMessageType lodged = lodgeClient.LodgeReport(new RequestLodgeReport(Message("as.0001.lodge.request.02.00", prelodged.OuterXml))).StandardBusinessDocumentMessage;
            lodgeClient.Close();
            Assert.Equal("DRADATIX.GEN.GEN.OK", lodged.StandardBusinessDocumentHeader.MessageEvent.Single().MessageEventItemErrorCode);
            // The identifier in the lodged reply still reads not editable and valued.
            Assert.Equal("false true", FormAttributes(Body(lodged), identifierFact));
            // Listing again: the first report keeps its identifier and now reads Lodged.
            list = List("11000000006");
            Assert.Equal(new[] { identifier, "Lodged" }, new[] { Fact(list, identifierFact), Fact(list, "Report.ProcessStatus.Code") });
        }

        /// <summary>
        /// Lists the ABN's reports for 2024-07-01 to 2024-12-31 on a fresh client, closing it
        /// before returning the reply's message.
        /// </summary>
        private StandardBusinessDocumentMessageType List(string abn)
        {
            List02Client client = new List02Client("List.02.Port");
            client.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            StandardBusinessDocumentMessageType list = client.List(new RequestList(Message("as.0001.list.request.02.00", Instance(abn, "2024-07-01", "2024-12-31")))).StandardBusinessDocumentMessage;
            client.Close();
            return list;
        }

        /// <summary>
        /// The first instance element of the body, which is where Message places the request
        /// instance.
        /// </summary>
        private static XmlElement Body(StandardBusinessDocumentMessageType message)
        {
            return message.StandardBusinessDocumentBody.BusinessDocumentInstances[0].BusinessDocumentInstanceText;
        }

        /// <summary>
        /// The values of a fact's first two user attributes (those in a namespace other than xmlns and
        /// xsi), after checking that every fact of the instance has two.
        /// </summary>
        private static string FormAttributes(XmlElement instance, string name)
        {
            // User attributes are those with a non-empty namespace other than xmlns declarations
            // and xsi, so unprefixed ones such as contextRef and decimals are left out; they keep
            // document order. For a fact with contextRef='RP01' and two such attributes valued
            // false and true, this gives { "false", "true" }.
            Func<XmlElement, string[]> values = fact => fact.Attributes.Cast<XmlAttribute>().Where(a => a.NamespaceURI.Length > 0
                && a.NamespaceURI != "http://www.w3.org/2000/xmlns/" && a.NamespaceURI != "http://www.w3.org/2001/XMLSchema-instance").Select(a => a.Value).ToArray();
            // Every element with a contextRef, at any depth, counts as a fact.
            List<XmlElement> facts = instance.SelectNodes("//*[@contextRef]").Cast<XmlElement>().ToList();
            // Fails, naming the fact, if any fact has fewer than two user attributes, even a fact
            // other than the one asked for.
            Assert.All(facts, fact => Assert.True(values(fact).Length >= 2, fact.LocalName));
            // First throws if no fact has this local name; attributes past the second are dropped,
            // and the two values are joined with a space, as in "false true".
            return string.Join(" ", values(facts.First(fact => fact.LocalName == name)).Take(2));
        }

        [Fact]
        public void PreLodgeReturnsTheInstanceFaultsAsErrorEvents()
        {
            PreLodge02Client client = new PreLodge02Client("PreLodge.02.Port");
            client.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // The fact points at context OTHER, while the instance defines only RP.
            ResponsePreLodgeReport response = client.PreLodgeReport(new RequestPreLodgeReport(Message("as.0001.prelodge.request.02.00",
                Instance("11000000002", "2024-07-01", "2024-09-30", "<pyin:IncomeTax.Amount contextRef='OTHER'>1</pyin:IncomeTax.Amount>"))));
            client.Close();

            // Single requires exactly one message event, so an extra warning or a second error
            // would also fail the test.
            MessageEventItemType item = response.StandardBusinessDocumentMessage.StandardBusinessDocumentHeader.MessageEvent.Single();
            Assert.Equal(MessageEventItemSeverityCodeType.Error, item.MessageEventItemSeverityCode);
            Assert.Equal("XBRL.ContextRef", item.MessageEventItemErrorCode);
        }

        /// <summary>
        /// Describes the PreLodge reply wrapper: one StandardBusinessDocumentMessage from the sbdm
        /// namespace. The import has no schemaLocation; that namespace comes from MessageSchema in
        /// the same set.
        /// </summary>
        private const string ServiceSchema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://dradatix.dormezo.au/comn/prelodge.02.service' elementFormDefault='qualified' xmlns:sbdm='http://dradatix.dormezo.au/comn/sbdm.02.data'>"
            + "<xs:import namespace='http://dradatix.dormezo.au/comn/sbdm.02.data'/>"
            + "<xs:element name='ResponsePreLodgeReport'><xs:complexType><xs:sequence><xs:element ref='sbdm:StandardBusinessDocumentMessage'/></xs:sequence></xs:complexType></xs:element></xs:schema>";

        /// <summary>
        /// Requires a message element holding a header and then a body, in that order; their
        /// contents and any attributes are skipped, so only presence and order are validated.
        /// </summary>
        private const string MessageSchema =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://dradatix.dormezo.au/comn/sbdm.02.data' elementFormDefault='qualified'>"
            + "<xs:element name='StandardBusinessDocumentMessage'><xs:complexType><xs:sequence>"
            + "<xs:element name='StandardBusinessDocumentHeader'><xs:complexType><xs:sequence><xs:any processContents='skip' maxOccurs='unbounded'/></xs:sequence></xs:complexType></xs:element>"
            + "<xs:element name='StandardBusinessDocumentBody'><xs:complexType><xs:sequence><xs:any processContents='skip' maxOccurs='unbounded'/></xs:sequence></xs:complexType></xs:element>"
            + "</xs:sequence><xs:anyAttribute processContents='skip'/></xs:complexType></xs:element></xs:schema>";

        /// <summary>
        /// A WCF endpoint behaviour that, on the client side, adds a
        /// SchemaValidationMessageInspector built from the two schemas to the client runtime; the
        /// other three members do nothing.
        /// </summary>
        private class SchemaValidation : IEndpointBehavior
        {
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                // Both schemas go into one set so the sbdm import in ServiceSchema resolves
                // against MessageSchema.
                XmlSchemaSet schemas = new XmlSchemaSet();
                schemas.Add(null, XmlReader.Create(new StringReader(ServiceSchema)));
                schemas.Add(null, XmlReader.Create(new StringReader(MessageSchema)));
                clientRuntime.ClientMessageInspectors.Add(new SchemaValidationMessageInspector(schemas));
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }

        [Fact]
        public void ReplyThatFailsSchemaValidationIsReportedAndFaulted()
        {
            // The schema asks for a message body, which the reply to a faulty instance does not carry.
            PreLodge02Client client = new PreLodge02Client("PreLodge.02.Port");
            client.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // Endpoint behaviours are applied when the client's channel factory opens, so this
            // must come before the first call.
            client.Endpoint.EndpointBehaviors.Add(new SchemaValidation());
            // The validation error is checked through console output, so Console.Out is redirected
            // to a StringWriter for the duration of the call.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The reply, which lacks a body, makes the call end in a FaultException.
                Assert.Throws<FaultException>(() => client.PreLodgeReport(new RequestPreLodgeReport(Message("as.0001.prelodge.request.02.00",
                    Instance("11000000003", "2024-07-01", "2024-09-30", "<pyin:IncomeTax.Amount contextRef='OTHER'>1</pyin:IncomeTax.Amount>")))));
                // Abort tears the channel down without the closing exchange that Close would
                // attempt.
                client.Abort();
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave later tests
                // writing into the StringWriter.
                Console.SetOut(console);
            }

            // The output must report the error and name the missing StandardBusinessDocumentBody
            // element.
            Assert.Contains("Schema Validation  Error", output.ToString());
            Assert.Contains("StandardBusinessDocumentBody", output.ToString());
        }

        [Fact]
        public void LodgeReplyCarriesTheNonRepudiationHeaderOnce()
        {
            Lodge02Client client = new Lodge02Client("Lodge.02.Port");
            client.ClientCredentials.ClientCertificate.Certificate = service.Certificate;
            // The scope makes OperationContext.Current refer to this client's channel, whose
            // IncomingMessageHeaders then hold the reply's headers.
            using (new OperationContextScope(client.InnerChannel))
            {
                client.LodgeReport(new RequestLodgeReport(Message("as.0001.lodge.request.02.00", Instance("11000000007", "2024-07-01", "2024-09-30"))));
                // FindHeader gives -1 when the header is absent and throws when it appears more
                // than once, so passing means exactly one NonRepudiation header.
                Assert.True(OperationContext.Current.IncomingMessageHeaders.FindHeader("NonRepudiation", "http://dradatix.dormezo.au/comn/core.02.data") >= 0);
            }
            client.Close();
        }

        [Fact]
        public void SingleThreadControllerRaisesBegunThenReceivedOrError()
        {
            StandardBusinessDocumentMessageType request = Message("as.0001.list.request.02.00", Instance("11000000004", "2024-07-01", "2025-06-30"));
            List<string> events = new List<string>();
            SingleThreadController controller = new SingleThreadController();
            // Each event is recorded as text; the begun handler also checks that the sender is the
            // controller and that the message passed is the very request object.
            controller.RequestBegun += (sender, sbdm) => events.Add("begun:" + (sender == controller && sbdm == request));
            controller.ResponseReceived += (sender, sbdm) => events.Add("received:" + sbdm.StandardBusinessDocumentHeader.MessageTypeText);
            controller.ErrorReceived += (sender, exception) => events.Add("error:" + exception.GetType().Name);

            controller.ClientCredential = service.Certificate;
            // The test never waits, so each call must raise its events before it returns.
            controller.List(request);
            // Without a certificate the request cannot be signed.
            controller.ClientCredential = null;
            controller.List(request);

            // Both calls raise begun first; the second reports its ArgumentNullException through
            // ErrorReceived instead of throwing out of List.
            Assert.Equal(new[] { "begun:True", "received:as.0001.list.response.02.00", "begun:True", "error:ArgumentNullException" }, events);
        }

        [Fact]
        public void QueueControllerLodgesOnItsOwnThreadUntilDisposed()
        {
            List<string> events = new List<string>();
            // Set by either a response or an error, whichever the controller's thread raises.
            ManualResetEventSlim done = new ManualResetEventSlim();
            QueueController controller = new QueueController();
            controller.ClientCredential = service.Certificate;
            controller.RequestBegun += (sender, sbdm) => events.Add("begun");
            controller.ResponseReceived += (sender, sbdm) => { events.Add("received:" + sbdm.StandardBusinessDocumentHeader.MessageTypeText); done.Set(); };
            controller.ErrorReceived += (sender, exception) => { events.Add("error:" + exception.Message); done.Set(); };

            controller.Lodge(Message("as.0001.lodge.request.02.00", Instance("11000000005", "2024-07-01", "2024-09-30")));
            // Wait returns false after 60 seconds, failing the test instead of hanging when
            // neither event comes.
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)));
            // Disposed only after the answer has arrived.
            controller.Dispose();

            // Exactly begun, then the lodge response; an error would appear as its message
            // instead.
            Assert.Equal(new[] { "begun", "received:as.0001.lodge.response.02.00" }, events);
        }
    }
}
