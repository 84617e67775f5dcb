/*
 * Validates SOAP message bodies against a given schema set: incoming requests and outgoing replies
 * on the service side, and incoming replies on the client side. validateMessage reads the body
 * into a document and runs it through a validating reader. Because reading the body uses it up, it
 * then swaps in a rebuilt message. Schema errors throw FaultException, and each hook handles that
 * in its own way.
 */
namespace Dradatix.Core.Validation.Schema
{
  using System;
  using System.ServiceModel.Dispatcher;

  using System.ServiceModel;
  using System.ServiceModel.Channels;
  using System.IO;
  using System.Xml;

  public class SchemaValidationMessageInspector : IClientMessageInspector, IDispatchMessageInspector
  {
    #region private fields

    private System.Xml.Schema.XmlSchemaSet schemas;

    #endregion

    #region constructors

    public SchemaValidationMessageInspector(System.Xml.Schema.XmlSchemaSet schemas)
    {
      this.schemas = schemas;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Takes the message by ref so it can be closed and replaced; an error leaves before that swap
    /// happens.
    /// </summary>
    private void validateMessage(ref System.ServiceModel.Channels.Message message)
    {
      XmlDocument doc = new XmlDocument();
      doc.Load(message.GetReaderAtBodyContents());

      XmlReaderSettings settings = new XmlReaderSettings();
      // A null resolver keeps the schema set from fetching external resources while resolving
      // includes or imports.
      settings.Schemas.XmlResolver = null;
      settings.Schemas.Add(schemas);
      settings.ValidationType = ValidationType.Schema;
      settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema;
      settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
      settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes;
      settings.ValidationEventHandler += ValidationCallBack;

      using (XmlReader reader = XmlReader.Create(new XmlNodeReader(doc), settings))
      {
        // The outer reader is never read; it only lends its name table and xml:lang to this
        // context, which maps prefix e to the SOAP 1.2 envelope namespace.
        XmlNamespaceManager ns = new XmlNamespaceManager(reader.NameTable);
        ns.AddNamespace("e", "http://www.w3.org/2003/05/soap-envelope");
        XmlParserContext context = new XmlParserContext(reader.NameTable, ns, reader.XmlLang, XmlSpace.Default);

        XmlReader reader2 = XmlReader.Create(new StringReader(doc.OuterXml), settings, context);
        // Draining the reader is what drives validation: each node read is checked, and
        // ValidationCallBack fires for each problem found.
        while (reader2.Read())
          ;
      }

      // Reconstruct the message
      System.ServiceModel.Channels.Message reconstructedMessage = System.ServiceModel.Channels.Message.CreateMessage(message.Version, null, new XmlNodeReader(doc.DocumentElement));
      // The rebuilt message keeps the original's version, headers and properties, so only the body
      // object changes.
      reconstructedMessage.Headers.CopyHeadersFrom(message);
      reconstructedMessage.Properties.CopyProperties(message.Properties);
      // Close the original message
      message.Close();
      // Set the message variable to refer to the reconstructed message
      message = reconstructedMessage;
    }

    private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
    {
      // Problems are written to the console. Errors stop the message with a fault.
      Console.WriteLine("Schema Validation  Error: {0}", e.Message);
      if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
        throw new FaultException(e.Message);
    }

    #endregion

    #region IDispatchMessageInspector
    /// <summary>
    /// A schema error in an incoming request is rethrown as FaultException&lt;string&gt; with the
    /// same text.
    /// </summary>
    object IDispatchMessageInspector.AfterReceiveRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel,
                                       InstanceContext instanceContext)
    {
      try
      {
        validateMessage(ref request);
      }
      catch (FaultException fex)
      {
        // Re-throw the FaultException
        throw new FaultException<string>(fex.Message);
      }

      return null;
    }

    /// <summary>
    /// An invalid outgoing reply is swapped for a fault message with a fixed reason and the
    /// original reply's action.
    /// </summary>
    void IDispatchMessageInspector.BeforeSendReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
    {
      try
      {
        validateMessage(ref reply);
      }
      catch (FaultException)
      {
        // Return a fault
        reply = System.ServiceModel.Channels.Message.CreateMessage(reply.Version,
          new FaultException("validation error in reply message").Code, "validation error in reply message",
          reply.Headers.Action);
      }
    }
    #endregion

    #region IClientMessageInspector
    /// <summary>
    /// The SOAP response body is validated against the XML schemas. 
    /// </summary>
    void IClientMessageInspector.AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
    {
      // Not caught here, so a schema error in a reply reaches the client's caller as a
      // FaultException.
      validateMessage(ref reply);
    }

    object IClientMessageInspector.BeforeSendRequest(ref System.ServiceModel.Channels.Message request,
                                    System.ServiceModel.IClientChannel channel)
    {
      return null;
    }
    #endregion
  }
}
