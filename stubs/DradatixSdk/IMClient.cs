// Stand-in for the outside DRADATIX.SDK.IMClient library, the client of the security token service
// that Dradatix.Core's signing inspector asks for a SAML token. It calls no token service: it issues the
// token itself, a SAML 2.0 holder-of-key assertion for the certificate's subject, the audience
// (appliesTo) and the claims, valid for vgTimeToLive minutes, with a fresh random proof key of vgKeySize
// bits. The proof key travels inside the assertion as a WS-Trust BinarySecret, so that the reporting
// service stand-in can check the HMAC signature made with it.
namespace DRADATIX.SDK.IMClient
{
  using System;
  using System.Security.Cryptography;
  using System.Security.Cryptography.X509Certificates;
  using System.Xml.Linq;

  public class IMClient
  {
    private readonly STSClientVGImpl implementation = new STSClientVGImpl();

    public object getImplementingClass()
    {
      return implementation;
    }

    public SecurityToken GetSecurityIdentityToken(string appliesTo, string claims, X509Certificate2 certificate)
    {
      return implementation.Issue(appliesTo, claims, certificate);
    }
  }

  public class STSClientVGImpl
  {
    public static readonly XNamespace Saml2 = "urn:oasis:names:tc:SAML:2.0:assertion";
    public static readonly XNamespace Ds = "http://www.w3.org/2000/09/xmldsig#";
    public static readonly XNamespace Trust = "http://docs.oasis-open.org/ws-sx/ws-trust/200512";

    public string vgEndpoint = "";
    public string vgKeySize = "512";
    public string vgTimeToLive = "30";

    internal SecurityToken Issue(string appliesTo, string claims, X509Certificate2 certificate)
    {
      byte[] proofKey = RandomNumberGenerator.GetBytes(int.Parse(vgKeySize) / 8);
      DateTime now = DateTime.UtcNow;
      XElement attributes = new XElement(Saml2 + "AttributeStatement");
      foreach (string claim in claims.Split(';', StringSplitOptions.RemoveEmptyEntries))
        attributes.Add(new XElement(Saml2 + "Attribute", new XAttribute("Name", claim)));

      XElement assertion = new XElement(Saml2 + "Assertion",
        new XAttribute(XNamespace.Xmlns + "saml2", Saml2),
        new XAttribute("ID", "_" + Guid.NewGuid()),
        new XAttribute("Version", "2.0"),
        new XAttribute("IssueInstant", now.ToString("o")),
        new XElement(Saml2 + "Issuer", vgEndpoint),
        new XElement(Saml2 + "Subject",
          new XElement(Saml2 + "NameID", certificate.Subject),
          new XElement(Saml2 + "SubjectConfirmation",
            new XAttribute("Method", "urn:oasis:names:tc:SAML:2.0:cm:holder-of-key"),
            new XElement(Saml2 + "SubjectConfirmationData",
              new XElement(Ds + "KeyInfo", new XAttribute(XNamespace.Xmlns + "ds", Ds),
                new XElement(Trust + "BinarySecret", new XAttribute(XNamespace.Xmlns + "wst", Trust),
                  Convert.ToBase64String(proofKey)))))),
        new XElement(Saml2 + "Conditions",
          new XAttribute("NotBefore", now.ToString("o")),
          new XAttribute("NotOnOrAfter", now.AddMinutes(int.Parse(vgTimeToLive)).ToString("o")),
          new XElement(Saml2 + "AudienceRestriction", new XElement(Saml2 + "Audience", appliesTo))),
        attributes);

      return new SecurityToken(assertion.ToString(SaveOptions.DisableFormatting), proofKey);
    }
  }

  public class SecurityToken
  {
    public SecurityToken(string assertion, byte[] proofToken)
    {
      AssertionAsString = assertion;
      ProofTokenAsBytes = proofToken;
    }

    public string AssertionAsString { get; private set; }

    public byte[] ProofTokenAsBytes { get; private set; }
  }
}
