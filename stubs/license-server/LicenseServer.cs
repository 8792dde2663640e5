// Stand-in for the licensing web service (ProductService) that the licence manager calls. It is a
// small HTTP server on 127.0.0.1 that answers every SOAP call with a SOAP fault whose detail is a
// LicenseFaultException: it always refuses and never returns a licence. For each call it prints
// one line with the operation and the SOAP header it received (UserName, UserPass, AppId).
//
//   mono LicenseServer.exe [PORT]      (PORT defaults to 8731, the port of the licence manager's config)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace LicenseServer
{
    internal static class Program
    {
        private const string Fault =
            "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
            "<faultcode>soap:Client</faultcode><faultstring>The license server refused the request.</faultstring>" +
            "<detail><LicenseFaultException xmlns=\"http://schemas.datacontract.org/2004/07/Drarivan.ULF\">" +
            "<ClassName>LicenseService</ClassName><Code>1</Code><ExtraCode>0</ExtraCode></LicenseFaultException></detail>" +
            "</soap:Fault></soap:Body></soap:Envelope>";

        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:{0}/", port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                string call = Describe(request);
                Console.WriteLine(call);
                byte[] response = Encoding.UTF8.GetBytes(Fault);
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(response, 0, response.Length);
                context.Response.Close();
            }
        }

        /// <summary>"OPERATION UserName=... UserPass=... AppId=...", from the request's body and header.</summary>
        private static string Describe(string request)
        {
            try
            {
                XElement envelope = XElement.Parse(request);
                XElement header = envelope.Elements().FirstOrDefault(e => e.Name.LocalName == "Header") ?? new XElement("Header");
                XElement body = envelope.Elements().First(e => e.Name.LocalName == "Body");
                return string.Join(" ", new[] { body.Elements().First().Name.LocalName }
                    .Concat(new[] { "UserName", "UserPass", "AppId" }.Select(n => n + "=" + (string)header.Element(n))));
            }
            catch (Exception)
            {
                return "not a SOAP request";
            }
        }
    }
}
