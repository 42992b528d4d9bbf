// Stands in for NetSuite's SOAP web services (endpoint /services/NetSuitePort_2010_2): a small
// service on 127.0.0.1 answering login, logout, search, add and getList as the program's proxy
// sends them. login checks the passport against the account, e-mail, password and role in its
// config file and opens a session (cookie JSESSIONID); the other calls need that session. It keeps
// customers (seeded from the config) and the records added (customers, sales orders with their
// items, ship address and custom fields), gives each a new internal id, finds customers by
// entityId and zip with the operators "is" and "contains", and reports every failure through
// status/statusDetail. Usage: NetSuiteStandIn <port> <config file>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace NetSuiteStandIn
{
    class Record
    {
        public string Type;     // "Customer", "SalesOrder"
        public string Id;
        public XElement Xml;    // the record element as received (or seeded), internalId set
    }

    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace Msg = "urn:messages_2010_2.platform.webservices.netsuite.com";
        static readonly XNamespace Core = "urn:core_2010_2.platform.webservices.netsuite.com";
        static readonly XNamespace Rel = "urn:relationships_2010_2.lists.webservices.netsuite.com";

        static readonly Dictionary<string, string> Config = new Dictionary<string, string>();
        static readonly List<Record> Records = new List<Record>();
        static readonly HashSet<string> Sessions = new HashSet<string>();
        static int NextId = 1001;

        static int Main(string[] args)
        {
            int port = int.Parse(args[0]);
            foreach (string raw in File.ReadAllLines(args[1]))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq < 0)
                    continue;
                string key = line.Substring(0, eq).Trim(), val = line.Substring(eq + 1).Trim();
                if (key == "customer")
                    SeedCustomer(val.Split('|'));
                else
                    Config[key] = val;
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/services/NetSuitePort_2010_2/");
            listener.Start();
            Console.WriteLine("NetSuite stand-in on 127.0.0.1:" + port + ", account " + Config["account"] + ", " + Records.Count + " customers");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex);
                    Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", ex.Message)));
                }
            }
        }

        static void SeedCustomer(string[] f)
        {
            XElement cust = new XElement(Core + "record",
                new XAttribute(XNamespace.Xmlns + "listRel", Rel),
                new XAttribute(Xsi + "type", "listRel:Customer"),
                new XAttribute("internalId", f[0]),
                new XElement(Rel + "entityId", f[1]),
                new XElement(Rel + "companyName", f[2]),
                new XElement(Rel + "addressbookList", new XElement(Rel + "addressbook",
                    new XElement(Rel + "defaultShipping", "true"), new XElement(Rel + "zip", f[3]))));
            Records.Add(new Record { Type = "Customer", Id = f[0], Xml = cust });
        }

        static void Handle(HttpListenerContext ctx)
        {
            XDocument doc;
            using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                doc = XDocument.Parse(sr.ReadToEnd());
            XElement call = doc.Root.Element(Soap + "Body").Elements().First();
            string method = call.Name.LocalName;
            Cookie cookie = ctx.Request.Cookies["JSESSIONID"];
            bool inSession = cookie != null && Sessions.Contains(cookie.Value);
            Console.WriteLine(method + (inSession ? " (session " + cookie.Value + ")" : ""));
            XElement answer;
            // Only login, logout, search, add and getList are answered here; any other call, such
            // as get, update or delete, which NetSuite's service does offer, is thrown out and
            // ends in a SOAP fault written by Main.
            if (method == "login")
                answer = Login(ctx, call);
            else if (!inSession)
                answer = new XElement(Msg + (method + "Response"), WrapStatus(method, Fail("SESSION_TIMED_OUT", "Your connection has timed out. Please log in again.")));
            else if (method == "logout")
            {
                Sessions.Remove(cookie.Value);
                answer = new XElement(Msg + "logoutResponse", new XElement(Msg + "sessionResponse", Ok()));
            }
            else if (method == "search")
                answer = Search(call);
            else if (method == "add")
                answer = Add(call);
            else if (method == "getList")
                answer = GetList(call);
            else
                throw new InvalidOperationException("The operation " + method + " is not supported by this stand-in.");
            Reply(ctx, 200, answer);
        }

        /// <summary>The failure answer of a call made without a session, in its own response shape.</summary>
        static XElement WrapStatus(string method, XElement status)
        {
            switch (method)
            {
                case "search": return new XElement(Core + "searchResult", status);
                case "add": return new XElement(Msg + "writeResponse", status);
                case "getList": return new XElement(Msg + "readResponseList");
                default: return new XElement(Msg + "sessionResponse", status);
            }
        }

        static XElement Login(HttpListenerContext ctx, XElement call)
        {
            XElement passport = Child(call, "passport");
            XElement role = passport == null ? null : Child(passport, "role");
            bool ok = passport != null
                && Text(passport, "account") == Config["account"]
                && string.Equals(Text(passport, "email"), Config["email"], StringComparison.OrdinalIgnoreCase)
                && Text(passport, "password") == Config["password"]
                && role != null && (string)role.Attribute("internalId") == Config["role"];
            XElement status;
            if (ok)
            {
                // A session stays open here until logout and never lapses on its own, unlike
                // NetSuite, which ends idle sessions and then answers SESSION_TIMED_OUT.
                string id = Guid.NewGuid().ToString("N");
                Sessions.Add(id);
                ctx.Response.AppendCookie(new Cookie("JSESSIONID", id, "/"));
                status = Ok();
            }
            else
                status = Fail("INVALID_LOGIN_CREDENTIALS", "You have entered an invalid email address or account number. Please try again.");
            Console.WriteLine("  login " + (passport == null ? "" : Text(passport, "email")) + ": " + (ok ? "accepted" : "refused"));
            return new XElement(Msg + "loginResponse", new XElement(Msg + "sessionResponse", status));
        }

        static XElement Search(XElement call)
        {
            XElement rec = Child(call, "searchRecord");
            string type = TypeName(rec);
            XElement result = new XElement(Core + "searchResult");
            // Only customer searches are answered here, while NetSuite's service also searches
            // other record types such as items, contacts and transactions.
            if (type != "CustomerSearch" && type != "CustomerSearchBasic")
            {
                result.Add(Fail("WS_INVALID_SEARCH_OPERATN", "Searches of " + type + " are not supported by this stand-in."));
                return new XElement(Msg + "searchResponse", result);
            }
            List<Record> found = Records.Where(r => r.Type == "Customer").ToList();
            foreach (XElement field in rec.Descendants().Where(e => e.Name.LocalName == "entityId" || e.Name.LocalName == "zipCode"))
            {
                string op = (string)field.Attribute("operator") ?? "is";
                string value = Text(field, "searchValue") ?? "";
                // Only "is" and "contains" are accepted here, while NetSuite also takes other
                // string operators such as startsWith, isNot and doesNotContain.
                if (op != "is" && op != "contains")
                {
                    result.Add(Fail("WS_INVALID_SEARCH_OPERATN", "The operator " + op + " is not supported by this stand-in."));
                    return new XElement(Msg + "searchResponse", result);
                }
                string path = field.Name.LocalName == "entityId" ? "entityId" : "zip";
                found = found.Where(r => r.Xml.Descendants().Any(e => e.Name.LocalName == path && Matches(e.Value, op, value))).ToList();
            }
            Console.WriteLine("  " + found.Count + " customers found");
            // Every match goes back in a single page here, with pageSize fixed at 1000 and
            // totalPages never above 1, while NetSuite splits large results into pages that are
            // fetched with searchMore.
            result.Add(Ok(), new XElement(Core + "totalRecords", found.Count), new XElement(Core + "pageSize", 1000),
                new XElement(Core + "totalPages", found.Count > 0 ? 1 : 0), new XElement(Core + "pageIndex", 1));
            if (found.Count > 0)
                result.Add(new XElement(Core + "recordList", found.Select(r => Named(r.Xml, Core + "record"))));
            return new XElement(Msg + "searchResponse", result);
        }

        static bool Matches(string actual, string op, string value)
        {
            if (op == "is")
                return string.Equals(actual.Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase);
            return actual.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        static XElement Add(XElement call)
        {
            XElement rec = Child(call, "record");
            string type = TypeName(rec);
            XElement resp = new XElement(Msg + "writeResponse");
            string error = null, code = "USER_ERROR";
            if (type == "Customer")
            {
                if (string.IsNullOrEmpty(Text(rec, "entityId")))
                    error = "Please enter value(s) for: Customer ID";
            }
            else if (type == "SalesOrder")
            {
                XElement entity = Child(rec, "entity");
                string custId = entity == null ? null : (string)entity.Attribute("internalId");
                XElement items = Child(rec, "itemList");
                if (!Records.Any(r => r.Type == "Customer" && r.Id == custId))
                {
                    code = "INVALID_KEY_OR_REF";
                    error = "Invalid entity reference key " + custId + ".";
                }
                else if (items == null || !items.Elements().Any())
                    error = "You must enter at least one line item for this transaction.";
                else
                {
                    foreach (XElement line in items.Elements())
                    {
                        XElement item = Child(line, "item");
                        string itemId = item == null ? null : (string)item.Attribute("internalId");
                        int n;
                        // Any whole number of 1 or more passes as an item reference here, whether
                        // or not such an item exists, while NetSuite refuses a reference to an
                        // item it does not hold.
                        if (!int.TryParse(itemId, out n) || n < 1)
                        {
                            code = "INVALID_KEY_OR_REF";
                            error = "Invalid item reference key " + itemId + ".";
                            break;
                        }
                        if (Text(line, "quantity") == null)
                        {
                            error = "Please enter value(s) for: Quantity";
                            break;
                        }
                    }
                }
            }
            else
            {
                code = "INVALID_RCRD_TYPE";
                error = "The record type " + type + " is not supported by this stand-in.";
            }
            if (error != null)
            {
                Console.WriteLine("  " + type + " refused: " + error);
                resp.Add(Fail(code, error));
                return new XElement(Msg + "addResponse", resp);
            }
            string id = (NextId++).ToString(CultureInfo.InvariantCulture);
            XElement stored = Named(rec, Core + "record");
            stored.SetAttributeValue("internalId", id);
            Records.Add(new Record { Type = type, Id = id, Xml = stored });
            Console.WriteLine("  " + type + " " + id + " added: " + stored.ToString(SaveOptions.DisableFormatting));
            resp.Add(Ok(), new XElement(Msg + "baseRef", new XAttribute(Xsi + "type", "platformCore:RecordRef"),
                new XAttribute(XNamespace.Xmlns + "platformCore", Core), new XAttribute("internalId", id),
                new XAttribute("type", type == "Customer" ? "customer" : "salesOrder")));
            return new XElement(Msg + "addResponse", resp);
        }

        static XElement GetList(XElement call)
        {
            XElement list = new XElement(Msg + "readResponseList");
            foreach (XElement r in call.Elements().Where(e => e.Name.LocalName == "baseRef"))
            {
                string id = (string)r.Attribute("internalId");
                string type = (string)r.Attribute("type");
                Record rec = Records.FirstOrDefault(x => x.Id == id && (type == null || string.Equals(x.Type, type, StringComparison.OrdinalIgnoreCase)));
                if (rec == null)
                    list.Add(new XElement(Msg + "readResponse", Fail("RCRD_DSNT_EXIST", "That record does not exist. " + type + " " + id)));
                else
                    list.Add(new XElement(Msg + "readResponse", Ok(), Named(rec.Xml, Msg + "record")));
            }
            return new XElement(Msg + "getListResponse", list);
        }

        /// <summary>A copy of a record element under another name, its xsi:type prefix declared on it.</summary>
        static XElement Named(XElement rec, XName name)
        {
            XElement copy = new XElement(name, rec.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != Xsi + "type"), rec.Nodes());
            // The prefixes in scope where the record was received, for the xsi:type values inside it.
            foreach (XAttribute decl in rec.AncestorsAndSelf().SelectMany(e => e.Attributes()).Where(a => a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.Xmlns))
                if (decl.Name.LocalName != "rt" && copy.Attribute(decl.Name) == null)
                    copy.Add(new XAttribute(decl.Name, decl.Value));
            string[] qn = ((string)rec.Attribute(Xsi + "type")).Split(':');
            XNamespace ns = qn.Length > 1 ? rec.GetNamespaceOfPrefix(qn[0]) : rec.GetDefaultNamespace();
            copy.Add(new XAttribute(XNamespace.Xmlns + "rt", ns), new XAttribute(Xsi + "type", "rt:" + qn[qn.Length - 1]));
            return copy;
        }

        static string TypeName(XElement rec)
        {
            string t = rec == null ? "" : (string)rec.Attribute(Xsi + "type") ?? "";
            return t.Substring(t.IndexOf(':') + 1);
        }

        static XElement Child(XElement e, string local)
        {
            return e.Elements().FirstOrDefault(c => c.Name.LocalName == local);
        }

        static string Text(XElement e, string local)
        {
            XElement c = Child(e, local);
            return c == null ? null : c.Value;
        }

        static XElement Ok()
        {
            return new XElement(Core + "status", new XAttribute("isSuccess", "true"));
        }

        static XElement Fail(string code, string message)
        {
            return new XElement(Core + "status", new XAttribute("isSuccess", "false"),
                new XElement(Core + "statusDetail", new XAttribute("type", "ERROR"),
                    new XElement(Core + "code", code), new XElement(Core + "message", message)));
        }

        static void Reply(HttpListenerContext ctx, int code, XElement body)
        {
            XDocument doc = new XDocument(new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
                new XAttribute(XNamespace.Xmlns + "platformMsgs", Msg), new XAttribute(XNamespace.Xmlns + "platformCore", Core),
                new XElement(Soap + "Body", body)));
            byte[] bytes = new UTF8Encoding(false).GetBytes(doc.Declaration + doc.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }
    }
}
