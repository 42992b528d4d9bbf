// Stands in for the carriers' shipping programs that the UPS Scan form hands orders to: UPS WorldShip
// (XML Auto Import: OpenShipments in, the processed shipment out), UPS Connect's OrderPro (an H/I/P
// CSV in, a CSV of tracking numbers out) and FedEx Ship Manager (a CSV in, a CSV of tracking numbers
// out). A test/dev stand-in, not the real products: it watches the export files, takes each one
// (deleting it, as the program waits for), ships every package with a new tracking number (UPS 1Z
// numbers and FedEx 12-digit numbers, with their check digits), rates it by weight, and writes the
// return file in the layout the form reads back. Voids are answered "Voided" for a tracking number it
// shipped and has not voided yet, else "Fail To Void". What it has shipped is kept in a ledger file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace CarriersStandIn
{
    static class Program
    {
        static readonly Dictionary<string, string> s_Args = new Dictionary<string, string>();
        static readonly Dictionary<string, string> s_Shipped = new Dictionary<string, string>();
        static string s_Ledger;
        static int s_NextRef = 1000001;

        static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
                s_Args[args[i].TrimStart('-')] = args[i + 1];
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            foreach (string key in new[] { "ups-export", "ups-xml-out", "ups-track-out", "fedex-export", "fedex-out", "ready" })
                Directory.CreateDirectory(Path.GetDirectoryName(Arg(key)));
            s_Ledger = Path.Combine(Path.GetDirectoryName(Arg("ready")), "shipped.txt");
            if (File.Exists(s_Ledger))
            {
                foreach (string line in File.ReadAllLines(s_Ledger))
                {
                    string[] f = line.Split(' ');
                    s_Shipped[f[0]] = f[1];
                    s_NextRef++;
                }
            }
            File.WriteAllText(Arg("ready"), Environment.ProcessId.ToString());
            Console.WriteLine("carriers' stand-in watching " + Arg("ups-export") + " and " + Arg("fedex-export"));
            while (true)
            {
                try
                {
                    string text = Take(Arg("ups-export"));
                    if (text != null)
                    {
                        if (text.TrimStart().StartsWith("<"))
                            WriteReturn(Arg("ups-xml-out"), WorldShip(text));
                        else
                            WriteReturn(Arg("ups-track-out"), OrderPro(text));
                    }
                    text = Take(Arg("fedex-export"));
                    if (text != null)
                        WriteReturn(Arg("fedex-out"), FedEx(text));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                Thread.Sleep(100);
            }
        }

        static string Arg(string key)
        {
            return s_Args[key];
        }

        /// <summary>
        /// The text of an export file once its writer has finished with it; the file is deleted.
        /// </summary>
        static string Take(string path)
        {
            if (!File.Exists(path))
                return null;
            try
            {
                long size = new FileInfo(path).Length;
                Thread.Sleep(150);
                if (new FileInfo(path).Length != size)
                    return null;
                string text = File.ReadAllText(path);
                File.Delete(path);
                Console.WriteLine("took " + path);
                return text;
            }
            catch (IOException)
            {
                return null;
            }
        }

        static void WriteReturn(string path, byte[] content)
        {
            if (content == null)
                return;
            string tmp = path + ".tmp";
            File.WriteAllBytes(tmp, content);
            File.Move(tmp, path, true);
            Console.WriteLine("wrote " + path);
        }

        static void Record(string trackingNo, string state)
        {
            s_Shipped[trackingNo] = state;
            File.AppendAllText(s_Ledger, trackingNo + " " + state + "\n");
        }

        /// <summary>
        /// A UPS tracking number: 1Z, the shipper's account (6), the service (2), a package reference
        /// (7) and the check digit.
        /// </summary>
        static string UpsTrackingNo(string account, string service)
        {
            string acct = (account ?? "").ToUpperInvariant().Replace(" ", "");
            acct = (acct + "000000").Substring(0, 6);
            string body = acct + service + (s_NextRef++).ToString("0000000");
            int sum = 0;
            for (int i = 0; i < body.Length; i++)
            {
                char c = body[i];
                int v = char.IsDigit(c) ? c - '0' : (c - 63) % 10;
                sum += (i % 2 == 1) ? 2 * v : v;
            }
            return "1Z" + body + ((10 - sum % 10) % 10).ToString();
        }

        /// <summary>
        /// A FedEx Express tracking number: 11 digits and a check digit (weights 1, 3, 7 from the right,
        /// modulo 11).
        /// </summary>
        static string FedExTrackingNo()
        {
            string body = "7" + (s_NextRef++).ToString("0000000000");
            int[] weights = { 1, 3, 7 };
            int sum = 0;
            for (int i = 0; i < body.Length; i++)
                sum += (body[body.Length - 1 - i] - '0') * weights[i % 3];
            return body + (sum % 11 % 10).ToString();
        }

        /// <summary>
        /// UPS's published rate of a package: a base charge and a charge per pound (at least 1 lb).
        /// </summary>
        static decimal Rate(string weight)
        {
            decimal w;
            decimal.TryParse(weight, NumberStyles.Number, CultureInfo.InvariantCulture, out w);
            return Math.Round(8.50m + 1.15m * Math.Max(1m, Math.Ceiling(w)), 2);
        }

        static string ServiceCode(string service)
        {
            switch ((service ?? "").Trim().ToUpperInvariant())
            {
                case "1DA": return "01";
                case "2DA": return "02";
                case "GND": return "03";
                case "EX": return "07";
                case "EXPD": return "08";
                case "ST": return "11";
                case "3DS": return "12";
                case "ES": return "65";
            }
            int code;
            return int.TryParse(service, out code) && code > 0 && code < 100 ? code.ToString("00") : "03";
        }

        static string Text(XmlNode parent, string path, XmlNamespaceManager ns)
        {
            XmlNode node = parent.SelectSingleNode(path, ns);
            return node == null ? "" : node.InnerText.Trim();
        }

        /// <summary>
        /// WorldShip XML Auto Import: each OpenShipment is shipped (ProcessStatus "Processed", a
        /// tracking number in every Package, a ProcessMessage with the package rates and tracking
        /// numbers) or refused ("Error" with the reason); a ProcessAction="Void" shipment is voided.
        /// The answer is the shipments as WorldShip writes them to its XML out file.
        /// </summary>
        static byte[] WorldShip(string text)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(text);
            }
            catch (XmlException ex)
            {
                Console.WriteLine("WorldShip: not XML: " + ex.Message);
                doc.LoadXml("<OpenShipments><OpenShipment ProcessStatus=\"Error\"><ProcessMessage><Error><ErrorDescription /></Error></ProcessMessage></OpenShipment></OpenShipments>");
                doc.SelectSingleNode("//ErrorDescription").InnerText = ex.Message;
                return Save(doc);
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("x", doc.DocumentElement.NamespaceURI);
            string p = doc.DocumentElement.NamespaceURI == "" ? "" : "x:";
            foreach (XmlElement shipment in doc.DocumentElement.SelectNodes(p + "OpenShipment", ns))
            {
                XmlElement message = doc.CreateElement("ProcessMessage", doc.DocumentElement.NamespaceURI);
                if (shipment.GetAttribute("ProcessAction") == "Void")
                {
                    string status = "Voided";
                    foreach (XmlNode trk in shipment.SelectNodes(p + "Package/" + p + "TrackingNumber", ns))
                    {
                        string state;
                        if (!s_Shipped.TryGetValue(trk.InnerText.Trim(), out state) || state != "shipped")
                            status = "Fail To Void";
                    }
                    if (status == "Voided")
                    {
                        foreach (XmlNode trk in shipment.SelectNodes(p + "Package/" + p + "TrackingNumber", ns))
                            Record(trk.InnerText.Trim(), "voided");
                    }
                    shipment.SetAttribute("ProcessStatus", status);
                    continue;
                }
                XmlNodeList packages = shipment.SelectNodes(p + "Package", ns);
                string error = "";
                foreach (string required in new[] { "CompanyOrName", "Address1", "CityOrTown", "CountryTerritory" })
                {
                    if (Text(shipment, p + "ShipTo/" + p + required, ns).Length == 0)
                        error += "ShipTo " + required + " is missing. ";
                }
                string country = Text(shipment, p + "ShipTo/" + p + "CountryTerritory", ns);
                if ((country == "US" || country == "CA") && Text(shipment, p + "ShipTo/" + p + "PostalCode", ns).Length == 0)
                    error += "ShipTo PostalCode is missing. ";
                string shipper = Text(shipment, p + "ShipmentInformation/" + p + "ShipperNumber", ns);
                if (shipper.Length == 0)
                    error += "ShipperNumber is missing. ";
                if (packages.Count == 0)
                    error += "The shipment has no packages. ";
                if (error.Length > 0)
                {
                    shipment.SetAttribute("ProcessStatus", "Error");
                    XmlElement err = doc.CreateElement("Error", message.NamespaceURI);
                    err.AppendChild(doc.CreateElement("ErrorDescription", message.NamespaceURI)).InnerText = error.Trim();
                    message.AppendChild(err);
                    shipment.AppendChild(message);
                    continue;
                }
                string service = ServiceCode(Text(shipment, p + "ShipmentInformation/" + p + "ServiceType", ns));
                XmlElement rates = doc.CreateElement("ShipmentRates", message.NamespaceURI);
                XmlElement packageRates = doc.CreateElement("PackageRates", message.NamespaceURI);
                XmlElement trackingNumbers = doc.CreateElement("TrackingNumbers", message.NamespaceURI);
                decimal total = 0;
                foreach (XmlElement package in packages)
                {
                    string trackingNo = UpsTrackingNo(shipper, service);
                    Record(trackingNo, "shipped");
                    XmlNode trk = package.SelectSingleNode(p + "TrackingNumber", ns);
                    if (trk != null)
                        trk.InnerText = trackingNo;
                    decimal rate = Rate(Text(package, p + "Weight", ns));
                    total += rate;
                    XmlElement packageRate = doc.CreateElement("PackageRate", message.NamespaceURI);
                    packageRate.AppendChild(doc.CreateElement("TrackingNumber", message.NamespaceURI)).InnerText = trackingNo;
                    packageRate.AppendChild(doc.CreateElement("PackageCharges", message.NamespaceURI))
                        .AppendChild(doc.CreateElement("Published", message.NamespaceURI)).InnerText = rate.ToString("0.00", CultureInfo.InvariantCulture);
                    packageRate.AppendChild(doc.CreateElement("Delivery_AreaSurcharge", message.NamespaceURI))
                        .AppendChild(doc.CreateElement("Published", message.NamespaceURI)).InnerText = "0.00";
                    packageRates.AppendChild(packageRate);
                    trackingNumbers.AppendChild(doc.CreateElement("TrackingNumber", message.NamespaceURI)).InnerText = trackingNo;
                }
                rates.AppendChild(doc.CreateElement("ShipmentCharges", message.NamespaceURI))
                    .AppendChild(doc.CreateElement("Published", message.NamespaceURI)).InnerText = total.ToString("0.00", CultureInfo.InvariantCulture);
                rates.AppendChild(packageRates);
                message.AppendChild(rates);
                message.AppendChild(trackingNumbers);
                shipment.AppendChild(message);
                shipment.SetAttribute("ProcessStatus", "Processed");
            }
            return Save(doc);
        }

        static byte[] Save(XmlDocument doc)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.GetEncoding(1252);
            settings.Indent = true;
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter w = XmlWriter.Create(ms, settings))
                {
                    foreach (XmlNode node in doc.ChildNodes)
                    {
                        if (node.NodeType != XmlNodeType.XmlDeclaration)
                            node.WriteTo(w);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// One CSV line split on the commas outside double quotes, the quotes dropped.
        /// </summary>
        static List<string> SplitCsv(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                    quoted = !quoted;
                else if (c == ',' && !quoted)
                {
                    fields.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                    sb.Append(c);
            }
            fields.Add(sb.ToString());
            return fields;
        }

        static string Field(List<string> f, int i)
        {
            return i < f.Count ? f[i].Trim() : "";
        }

        static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "'") + "\"";
        }

        /// <summary>
        /// OrderPro: an H record (the shipment and its first package) with I records (more invoice
        /// lines) and P records (more packages). Each package of a complete H record gets a tracking
        /// number; the return lines are OrderID, TrackingNo, PackageNo, Weight, ShipDate, Service,
        /// Company, PostalCode, PublishedCharge.
        /// </summary>
        static byte[] OrderPro(string text)
        {
            StringBuilder sb = new StringBuilder();
            List<string> h = null;
            int packageNo = 0;
            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                List<string> f = SplitCsv(line);
                string weight;
                if (Field(f, 0) == "H")
                {
                    h = f;
                    packageNo = 0;
                    if (Field(h, 2).Length == 0 || Field(h, 4).Length == 0 || Field(h, 7).Length == 0 || Field(h, 11).Length == 0 || Field(h, 10).Length == 0)
                    {
                        Console.WriteLine("OrderPro: incomplete H record refused: " + line);
                        h = null;
                        continue;
                    }
                    weight = Field(h, 17);
                }
                else if (Field(f, 0) == "P" && h != null)
                    weight = Field(f, 2);
                else
                    continue;
                string service = ServiceCode(Field(h, 14));
                string trackingNo = UpsTrackingNo(Field(h, 23), service);
                Record(trackingNo, "shipped");
                packageNo++;
                sb.Append(Quote(Field(h, 2)) + "," + Quote(trackingNo) + "," + packageNo + "," + weight + "," +
                    DateTime.Today.ToString("yyyyMMdd") + "," + service + "," + Quote(Field(h, 4)) + "," + Quote(Field(h, 12)) + "," +
                    Rate(weight).ToString("0.00", CultureInfo.InvariantCulture) + "\r\n");
            }
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        /// <summary>
        /// FedEx Ship Manager's CSV import: a header line, then one line per package (OrderNo, Company,
        /// Contact, Address1, Address2, City, State, Zip, Country, Phone, Service, Bill2, BillAccount,
        /// CustRef, PO No, RecpEmail, Length, Width, Height, Weight). The return lines are OrderNo,
        /// CustRef, TrackingNo, NetCharge, Service, Weight.
        /// </summary>
        static byte[] FedEx(string text)
        {
            StringBuilder sb = new StringBuilder();
            string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < lines.Length; i++)
            {
                List<string> f = SplitCsv(lines[i]);
                if (Field(f, 0).Length == 0 || Field(f, 3).Length == 0 || Field(f, 5).Length == 0 || Field(f, 8).Length == 0)
                {
                    Console.WriteLine("FedEx: incomplete package refused: " + lines[i]);
                    continue;
                }
                string trackingNo = FedExTrackingNo();
                Record(trackingNo, "shipped");
                sb.Append(Field(f, 0) + "," + Quote(Field(f, 13)) + "," + trackingNo + "," +
                    (Rate(Field(f, 19)) + 2.25m).ToString("0.00", CultureInfo.InvariantCulture) + "," + Quote(Field(f, 10)) + "," + Field(f, 19) + "\r\n");
            }
            return Encoding.ASCII.GetBytes(sb.ToString());
        }
    }
}
