// Stands in for UPS's online address validation (the XML AV and XAV services that
// VelroVo.Classes.UPSAddressValidator posts to): a small HTTP service on 127.0.0.1 that checks the
// posted address against the postal code, city and state rows of addresses.csv. Not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace UPSStandIn
{
    class Place
    {
        public string PostalCode, City, State, Country;
    }

    static class Program
    {
        static List<Place> s_places = new List<Place>();

        static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("VELROVO_UPS_PORT") ?? "18081";
            string data = Path.Combine(AppContext.BaseDirectory, "addresses.csv");
            foreach (string line in File.ReadAllLines(data))
            {
                string[] f = line.Split(',');
                if (line.StartsWith("#") || f.Length < 4 || f[0] == "PostalCode")
                    continue;
                s_places.Add(new Place { PostalCode = f[0].Trim(), City = f[1].Trim(), State = f[2].Trim(), Country = f[3].Trim() });
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("UPS stand-in listening on 127.0.0.1:" + port + " with " + s_places.Count + " places");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                    try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            string body;
            using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = sr.ReadToEnd();

            XElement reply;
            if (ctx.Request.HttpMethod != "POST" || !(path.EndsWith("/AV") || path.EndsWith("/XAV")))
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            bool street = path.EndsWith("/XAV");
            // The body is two XML documents one after the other: AccessRequest, then the request.
            List<XDocument> docs = new List<XDocument>();
            foreach (string part in body.Split(new[] { "<?xml" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part.Trim().Length > 0)
                    docs.Add(XDocument.Parse("<?xml" + part));
            }
            XElement access = docs.Select(d => d.Root).FirstOrDefault(r => r.Name.LocalName == "AccessRequest");
            XElement request = docs.Select(d => d.Root).FirstOrDefault(r => r.Name.LocalName == "AddressValidationRequest");
            string root = "AddressValidationResponse";
            // Any non-empty license number, user ID and password pass here. The UPS service, by
            // contrast, rejects credentials it does not know.
            if (access == null || Val(access, "AccessLicenseNumber") == "" || Val(access, "UserId") == "" || Val(access, "Password") == "")
                reply = Error(root, "250002", "Invalid Authentication Information.");
            else if (request == null)
                reply = Error(root, "10002", "The XML document is well formed but the document is not valid.");
            else if (street)
                reply = StreetLevel(request);
            else
                reply = CityLevel(request);

            Console.WriteLine((street ? "XAV " : "AV ") + reply.ToString(SaveOptions.DisableFormatting));
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>" + reply.ToString(SaveOptions.DisableFormatting));
            ctx.Response.ContentType = "text/xml";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static string Val(XElement e, string name)
        {
            XElement c = e.Descendants(name).FirstOrDefault();
            return c == null ? "" : c.Value.Trim();
        }

        static string PCode(string s)
        {
            string p = new string((s ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            // A US ZIP+4 is compared by its first five digits.
            return p.Length == 9 && p.All(char.IsDigit) ? p.Substring(0, 5) : p;
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// How many of the given parts (postal code, city, state) the place matches, and how many
        /// were given; a place of another country than the one given never matches.
        /// </summary>
        static int Score(Place p, string country, string city, string state, string pcode, out int given)
        {
            given = 0;
            int hits = 0;
            if (country != "" && !Same(country, p.Country))
                return 0;
            if (pcode != "") { given++; if (PCode(pcode) == PCode(p.PostalCode)) hits++; }
            if (city != "") { given++; if (Same(city, p.City)) hits++; }
            if (state != "") { given++; if (Same(state, p.State)) hits++; }
            return hits;
        }

        static XElement Response(string root, string code, string desc)
        {
            return new XElement(root, new XElement("Response",
                new XElement("TransactionReference"),
                new XElement("ResponseStatusCode", code),
                new XElement("ResponseStatusDescription", desc)));
        }

        static XElement Error(string root, string errorCode, string text)
        {
            XElement r = Response(root, "0", "Failure");
            r.Element("Response").Add(new XElement("Error",
                new XElement("ErrorSeverity", "Hard"),
                new XElement("ErrorCode", errorCode),
                new XElement("ErrorDescription", text)));
            return r;
        }

        /// <summary>
        /// AV: every place matching any given part is a result, ranked by its share of matching
        /// parts (Quality 1.0 = all given parts match).
        /// </summary>
        static XElement CityLevel(XElement req)
        {
            XElement adr = req.Element("Address") ?? new XElement("Address");
            string country = Val(adr, "CountryCode"), city = Val(adr, "City"), state = Val(adr, "StateProvinceCode"), pcode = Val(adr, "PostalCode");
            if (city == "" && state == "" && pcode == "")
                return Error("AddressValidationResponse", "20002", "Missing or invalid city, state and postal code.");
            var ranked = s_places.Select(p => { int given; int hits = Score(p, country, city, state, pcode, out given); return new { p, q = (double)hits / given, hits }; })
                .Where(x => x.hits > 0).OrderByDescending(x => x.q).ToList();
            if (ranked.Count == 0)
                return Error("AddressValidationResponse", "20008", "No address candidates were found for the city, state and postal code given.");
            XElement r = Response("AddressValidationResponse", "1", "Success");
            int rank = 1;
            foreach (var x in ranked)
            {
                r.Add(new XElement("AddressValidationResult",
                    new XElement("Rank", rank++),
                    new XElement("Quality", x.q.ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture)),
                    new XElement("Address", new XElement("City", x.p.City.ToUpperInvariant()), new XElement("StateProvinceCode", x.p.State)),
                    new XElement("PostalCodeLowEnd", x.p.PostalCode),
                    new XElement("PostalCodeHighEnd", x.p.PostalCode)));
            }
            return r;
        }

        /// <summary>
        /// XAV: a place matching every given part makes the address valid (ValidAddressIndicator);
        /// otherwise the places matching some part come back as AddressKeyFormat candidates
        /// (AmbiguousAddressIndicator), or NoCandidatesIndicator when none does.
        /// </summary>
        static XElement StreetLevel(XElement req)
        {
            XElement adr = req.Element("AddressKeyFormat") ?? new XElement("AddressKeyFormat");
            string country = Val(adr, "CountryCode"), city = Val(adr, "PoliticalDivision2"), state = Val(adr, "PoliticalDivision1"), pcode = Val(adr, "PostcodePrimaryLow");
            string line = Val(adr, "AddressLine");
            // The address line must be present but is never compared with anything; only postal
            // code, city and state are matched. The UPS street-level service also checks the
            // street.
            if (line == "" || (city == "" && state == "" && pcode == ""))
                return Error("AddressValidationResponse", "20002", "Missing or invalid address line, city, state or postal code.");
            XElement r = Response("AddressValidationResponse", "1", "Success");
            var scored = s_places.Select(p => { int given; int hits = Score(p, country, city, state, pcode, out given); return new { p, hits, given }; }).Where(x => x.hits > 0).ToList();
            if (scored.Any(x => x.hits == x.given))
            {
                r.Add(new XElement("ValidAddressIndicator"));
                return r;
            }
            if (scored.Count == 0)
            {
                r.Add(new XElement("NoCandidatesIndicator"));
                return r;
            }
            r.Add(new XElement("AmbiguousAddressIndicator"));
            foreach (var x in scored.OrderByDescending(x => x.hits))
            {
                r.Add(new XElement("AddressKeyFormat",
                    new XElement("AddressLine", line.ToUpperInvariant()),
                    new XElement("PoliticalDivision2", x.p.City.ToUpperInvariant()),
                    new XElement("PoliticalDivision1", x.p.State),
                    new XElement("PostcodePrimaryLow", x.p.PostalCode),
                    new XElement("CountryCode", x.p.Country)));
            }
            return r;
        }
    }
}
