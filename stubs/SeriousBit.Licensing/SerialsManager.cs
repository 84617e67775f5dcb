// Stand-in for SeriousBit.Licensing (not served by any registry). It makes and checks serial
// numbers the way Nominal uses them: a serial carries an id, an optional expiry date and an
// info text, sealed with an HMAC keyed by the developer name and key. Only serials that
// CreateSerial made with the same developer name and key are valid; an expired serial stays
// expired.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SeriousBit.Licensing
{
    public class SerialsManager
    {
        readonly byte[] key;

        public SerialsManager(string developerName, string developerKey)
        {
            key = Encoding.UTF8.GetBytes((developerName ?? "") + "\n" + (developerKey ?? ""));
        }

        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }

        /// <summary>A serial that expires at the end of the given day.</summary>
        public string CreateSerial(int id, DateTime expires, string info)
        {
            return Seal(id + "|" + expires.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "|" + (info ?? ""));
        }

        /// <summary>A serial without an expiry date.</summary>
        public string CreateSerial(int id, string info)
        {
            return Seal(id + "||" + (info ?? ""));
        }

        string Seal(string payload)
        {
            string body = Convert.ToBase64String(Encoding.UTF8.GetBytes(payload));
            return body + "." + Sign(body);
        }

        string Sign(string body)
        {
            using (var h = new HMACSHA256(key))
                return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(body)));
        }

        /// <summary>The id, expiry and info fields of a genuine serial; throws for any other text.</summary>
        string[] Open(string serial)
        {
            string[] parts = (serial ?? "").Split('.');
            if (parts.Length != 2 || !CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(Sign(parts[0])), Encoding.UTF8.GetBytes(parts[1])))
                throw new ArgumentException("Invalid serial number");
            string[] fields = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0])).Split(new[] { '|' }, 3);
            if (fields.Length != 3)
                throw new ArgumentException("Invalid serial number");
            return fields;
        }

        public bool IsValid(string serial)
        {
            try
            {
                return !IsSerialExpired(serial);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public string GetInfo(string serial) { return Open(serial)[2]; }

        public bool HasExpirationDate(string serial) { return Open(serial)[1].Length > 0; }

        public DateTime GetExpirationDate(string serial)
        {
            string expiry = Open(serial)[1];
            if (expiry.Length == 0) throw new InvalidOperationException("The serial has no expiry date");
            return DateTime.ParseExact(expiry, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public bool IsSerialExpired(string serial)
        {
            return HasExpirationDate(serial) && GetExpirationDate(serial) < DateTime.Today;
        }
    }
}
