// Stand-in for the GalnoTra web service (RSService.php), for running GalnoTra on this machine.
// It answers the two SOAP calls the program makes, GetServiceStatus and GetRecommended, from a
// catalog file, and serves the files of the folder "files" beside the catalog to GET requests so
// that the catalog's download links can point here.
//   mono GalnoTraService.exe http://127.0.0.1:8750/ catalog.xml
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace GalnoTraService
{
    public static class StandInServer
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "urn:RSService";

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: GalnoTraService.exe <listen prefix, e.g. http://127.0.0.1:8750/> <catalog.xml>");
                return 2;
            }
            Start(args[0], args[1]);
            Console.WriteLine("GalnoTra service stand-in listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Listens on prefix and answers from the catalog on a background thread until the
        /// returned listener is closed.
        /// </summary>
        public static HttpListener Start(string prefix, string catalogPath)
        {
            XmlDocument catalog = new XmlDocument();
            catalog.Load(catalogPath);
            string files = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(catalogPath)), "files");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // closed
                    }
                    ThreadPool.QueueUserWorkItem(delegate { Handle(context, catalog, files); });
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private static void Handle(HttpListenerContext context, XmlDocument catalog, string files)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                if (context.Request.HttpMethod == "GET")
                    ServeFile(context, files);
                else
                    Answer(response, Call(context.Request, catalog));
            }
            catch (Exception e)
            {
                response.StatusCode = 500;
                Write(response, "text/plain", e.Message);
            }
        }

        private static void ServeFile(HttpListenerContext context, string files)
        {
            string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
            string path = Path.Combine(files, name);
            if (name.Length == 0 || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                Write(context.Response, "text/plain", "not found");
                return;
            }
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = new FileInfo(path).Length;
            using (FileStream file = File.OpenRead(path))
                file.CopyTo(context.Response.OutputStream);
            context.Response.Close();
        }

        /// <summary>
        /// The called method's name and its answer, read from the request's SOAP body.
        /// </summary>
        private static string[] Call(HttpListenerRequest request, XmlDocument catalog)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.Load(request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            ns.AddNamespace("rs", ServiceNamespace);
            XmlElement call = (XmlElement)envelope.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);

            switch (call.LocalName)
            {
                case "GetServiceStatus":
                    return new string[] { call.LocalName, "ok" };
                case "GetRecommended":
                    return new string[] { call.LocalName, Recommend(call.SelectSingleNode("rs:report", ns).InnerText, catalog) };
                default:
                    throw new InvalidOperationException("unknown method " + call.LocalName);
            }
        }

        /// <summary>
        /// The catalog entries for which the report holds an item of the same engine and name at
        /// an older version: hardware first, then software, each inside an "items" element.
        /// </summary>
        public static string Recommend(string report, XmlDocument catalog)
        {
            XmlDocument scan = new XmlDocument();
            scan.LoadXml(report);

            XmlDocument answer = new XmlDocument();
            answer.AppendChild(answer.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = answer.CreateElement("recommended");
            answer.AppendChild(root);

            foreach (string engine in new string[] { "hardware", "software" })
            {
                XmlElement items = answer.CreateElement("items");
                root.AppendChild(answer.CreateElement(engine)).AppendChild(items);

                foreach (XmlElement entry in catalog.DocumentElement.SelectNodes("entry"))
                {
                    if (entry.GetAttribute("engine") == engine && HasOlder(scan, entry))
                    {
                        XmlElement item = answer.CreateElement("item");
                        foreach (string attribute in new string[] { "name", "locationid", "downloadlink", "itemid" })
                            item.SetAttribute(attribute, entry.GetAttribute(attribute));
                        items.AppendChild(item);
                    }
                }
            }
            return answer.OuterXml;
        }

        private static bool HasOlder(XmlDocument scan, XmlElement entry)
        {
            foreach (XmlNode engine in scan.DocumentElement.ChildNodes)
            {
                if (engine.Name != entry.GetAttribute("engine"))
                    continue;
                foreach (XmlElement item in engine.SelectNodes("item"))
                {
                    if (item.GetAttribute("name") == entry.GetAttribute("name")
                        && IsOlder(item.GetAttribute("version"), entry.GetAttribute("version")))
                        return true;
                }
            }
            return false;
        }

        private static bool IsOlder(string installed, string latest)
        {
            Version a, b;
            if (Version.TryParse(installed, out a) && Version.TryParse(latest, out b))
                return a < b;
            return String.CompareOrdinal(installed, latest) < 0;
        }

        private static void Answer(HttpListenerResponse response, string[] call)
        {
            StringBuilder xml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                writer.WriteStartElement(call[0] + "Response", ServiceNamespace);
                writer.WriteElementString(call[0] + "Result", ServiceNamespace, call[1]);
                writer.WriteEndDocument();
            }
            Write(response, "text/xml; charset=utf-8", xml.ToString());
        }

        private static void Write(HttpListenerResponse response, string contentType, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
