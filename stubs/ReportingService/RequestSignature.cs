// Stand-in for the reporting service's check of the signed requests it receives: the WS-Security header
// (sender's X.509 token, the token service's SAML assertion and both signatures) of each SOAP call.
namespace ReportingService
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Security.Cryptography.Xml;
  using System.Xml;

  /// <summary>
  /// Checks the WS-Security header of a request: the sender's X.509 token, the SAML holder-of-key
  /// assertion from the token service (issued to the sender, not expired, carrying the proof key), the
  /// RSA signature by the sender's certificate over the message and the token, and the HMAC signature
  /// by the proof key over the SOAP body, the assertion and the RSA signature.
  /// </summary>
  public static class RequestSignature
  {
    private const string RsaSha1 = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
    private const string HmacSha1 = "http://www.w3.org/2000/09/xmldsig#hmac-sha1";
    public const string WsuNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

    public static readonly XmlNamespaceManager Namespaces = CreateNamespaces();

    private static XmlNamespaceManager CreateNamespaces()
    {
      XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
      ns.AddNamespace("s", "http://www.w3.org/2003/05/soap-envelope");
      ns.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
      ns.AddNamespace("wsu", WsuNs);
      ns.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
      ns.AddNamespace("saml2", "urn:oasis:names:tc:SAML:2.0:assertion");
      ns.AddNamespace("wst", "http://docs.oasis-open.org/ws-sx/ws-trust/200512");
      ns.AddNamespace("sbdm", "http://dradatix.dormezo.au/comn/sbdm.02.data");
      return ns;
    }

    public static void Check(XmlDocument request)
    {
      XmlElement security = Find(request, "/s:Envelope/s:Header/wsse:Security", "WS-Security header");
      XmlElement token = Find(security, "wsse:BinarySecurityToken", "X.509 security token");
      XmlElement assertion = Find(security, "saml2:Assertion", "SAML assertion");
      XmlElement body = Find(request, "/s:Envelope/s:Body", "SOAP body");
      XmlElement message = Find(body, "*/sbdm:StandardBusinessDocumentMessage", "StandardBusinessDocumentMessage");
      X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(token.InnerText.Trim()));

      if (Find(assertion, "saml2:Subject/saml2:NameID", "assertion subject").InnerText != certificate.Subject)
        throw new RequestRefusedException("The SAML assertion was not issued to the signer.");
      XmlElement conditions = Find(assertion, "saml2:Conditions", "assertion conditions");
      if (XmlConvert.ToDateTime(conditions.GetAttribute("NotOnOrAfter"), XmlDateTimeSerializationMode.Utc) <= DateTime.UtcNow)
        throw new RequestRefusedException("The SAML assertion has expired.");
      byte[] proofKey = Convert.FromBase64String(Find(assertion, ".//wst:BinarySecret", "proof key").InnerText);

      XmlElement rsaSignature = null;
      List<string> hmacReferences = null;
      foreach (XmlElement signature in security.SelectNodes("ds:Signature", Namespaces))
      {
        WsuSignedXml signed = new WsuSignedXml(request);
        signed.LoadXml(signature);
        List<string> references = signed.SignedInfo.References.Cast<Reference>().Select(r => r.Uri).ToList();
        if (signed.SignatureMethod == RsaSha1 && signed.CheckSignature(certificate.GetRSAPublicKey())
            && references.Contains("#" + message.GetAttribute("Id", WsuNs)) && references.Contains("#" + token.GetAttribute("Id", WsuNs)))
          rsaSignature = signature;
        else if (signed.SignatureMethod == HmacSha1 && signed.CheckSignature(new HMACSHA1(proofKey))
            && references.Contains("#" + body.GetAttribute("Id", WsuNs)) && references.Contains("#" + assertion.GetAttribute("Id", WsuNs)))
          hmacReferences = references;
        else
          throw new RequestRefusedException("A signature of the request does not verify.");
      }
      if (rsaSignature == null)
        throw new RequestRefusedException("The request is not signed with the sender's certificate.");
      if (hmacReferences == null || !hmacReferences.Contains("#" + rsaSignature.GetAttribute("Id")))
        throw new RequestRefusedException("The request is not signed with the token's proof key over the certificate signature.");
    }

    private static XmlElement Find(XmlNode node, string xpath, string what)
    {
      XmlElement found = node.SelectSingleNode(xpath, Namespaces) as XmlElement;
      if (found == null)
        throw new RequestRefusedException("The request carries no " + what + ".");
      return found;
    }

    /// <summary>
    /// Resolves "#id" references to wsu:Id attributes as well as to plain Id attributes.
    /// </summary>
    private class WsuSignedXml : SignedXml
    {
      public WsuSignedXml(XmlDocument document) : base(document)
      {
      }

      public override XmlElement GetIdElement(XmlDocument document, string idValue)
      {
        return base.GetIdElement(document, idValue)
          ?? document.SelectSingleNode("//*[@wsu:Id='" + idValue + "']", Namespaces) as XmlElement;
      }
    }
  }
}
