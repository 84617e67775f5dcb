// Stand-in for the Google Contacts part of the GData client. Google has retired the Contacts
// GData API and ClientLogin, so, as with the Documents service, asking for the contacts is
// refused with an AuthenticationException, which the import reports.
using System;
using System.Collections.Generic;
using System.Net;

namespace Google.GData.Client
{
    public class RequestSettings
    {
        public RequestSettings(string applicationName, string userName, string password)
        {
            UserName = userName;
        }
        public string UserName { get; private set; }
        public bool AutoPaging { get; set; }
    }

    public class Feed<T>
    {
        public IEnumerable<T> Entries { get; internal set; } = new List<T>();
    }
}

namespace Google.GData.Extensions
{
    public class PhoneNumber
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }

    public class StructuredPostalAddress
    {
        public string Label { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
    }

    public class EMail
    {
        public string Address { get; set; }
    }

    public class Name
    {
        public string FullName { get; set; }
        public string AdditionalName { get; set; }
    }
}

namespace Google.Contacts
{
    using Google.GData.Client;
    using Google.GData.Extensions;

    public class Contact
    {
        public Name Name { get; set; }
        public EMail PrimaryEmail { get; set; }
        public List<PhoneNumber> Phonenumbers { get; } = new List<PhoneNumber>();
        public List<StructuredPostalAddress> PostalAddresses { get; } = new List<StructuredPostalAddress>();
    }

    public class ContactsRequest
    {
        readonly RequestSettings settings;
        public ContactsRequest(RequestSettings settings) { this.settings = settings; }
        public IWebProxy Proxy { get; set; }

        public Feed<Contact> GetContacts()
        {
            // Always throws in this stub. In the GData library, GetContacts fetches the user's
            // contact feed.
            throw new AuthenticationException("Google ClientLogin and the Contacts GData API are no longer available for " + settings.UserName);
        }
    }
}
