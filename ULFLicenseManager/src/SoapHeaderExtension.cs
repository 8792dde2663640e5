/*
 * Injects authentication values into every outgoing SOAP request and turns incoming SOAP faults
 * into AccuResException. As a SoapExtension, ChainStream hands the framework an in-memory stream
 * while keeping the real wire stream, and ProcessMessage acts at each stage. After serialization
 * AddSoapHeader loads the request from memory, prepends a soap:Header holding UserName, UserPass
 * and AppId and writes the result to the wire stream. Before deserialization the response is
 * copied into memory and rewound; after deserialization CheckFault reads the fault details and
 * throws. The three credential properties are static, so one set of values is shared by all calls
 * and must be assigned before a request.
 */
using System;
using System.Web.Services.Protocols;
using System.IO;
using System.Xml;
using DrariVan.Lic;

namespace Drarivan.ULF.LicenseManager
{
    /// <summary>
    /// Adds the SOAP Header containing UserName and UserPass values for authentication.
    /// </summary>
    public class SoapHeaderExtension : SoapExtension
    {
        /// <summary>
        /// soapNamespace qualifies the created Header element and both serve as XPath prefixes when
        /// reading fault details.
        /// </summary>
        const string soapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ulfNamespace = "http://schemas.datacontract.org/2004/07/Drarivan.ULF";

        /// <summary>
        /// oldStream is the framework's wire stream and newStream the memory buffer returned from
        /// ChainStream; both are replaced on each ChainStream call.
        /// </summary>
        private Stream oldStream;
        private Stream newStream;

        public static string UserName { get; set; }

        public static string UserPass { get; set; }

        public static string AppId { get; set; }

        public override void Initialize(object initializer)
        {
        }
        public override object GetInitializer(Type serviceType)
        {
            return null;
        }
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return null;
        }

        public override Stream ChainStream(Stream stream)
        {
            oldStream = stream;
            newStream = new MemoryStream();

            return newStream;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            switch (message.Stage)
            {
                case SoapMessageStage.AfterSerialize:
                    AddSoapHeader();
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    TextWriter writer = new StreamWriter(newStream);
                    // Copies the whole response so the framework deserializes from newStream
                    // instead of the wire.
                    writer.WriteLine(new StreamReader(oldStream).ReadToEnd());
                    writer.Flush();

                    // Rewinds so deserialization starts at the beginning rather than after the
                    // copied text.
                    newStream.Position = 0;
                    break;
                case SoapMessageStage.AfterDeserialize:
                    CheckFault(message.Exception);
                    break;
                case SoapMessageStage.BeforeSerialize:
                    break;
                default:
                    return;
            }
        }

        private void AddSoapHeader()
        {
            // Serialization leaves the buffer positioned at its end, so it is rewound before
            // loading.
            newStream.Position = 0;

            XmlDocument requestSoapDoc = new XmlDocument();

            requestSoapDoc.Load(newStream);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(requestSoapDoc.NameTable);
            nsmgr.AddNamespace("soap", soapNamespace);

            XmlNode headerNode = requestSoapDoc.CreateNode(XmlNodeType.Element, "soap", "Header", soapNamespace);
            // Prepending places the Header ahead of Body, the order SOAP envelopes require.
            requestSoapDoc.DocumentElement.PrependChild(headerNode);

            // Add new node for username
            XmlNode userNode = requestSoapDoc.CreateNode(XmlNodeType.Element, "UserName", "");
            userNode.InnerText = UserName;
            headerNode.AppendChild(userNode);

            // Add new node for password
            XmlNode passNode = requestSoapDoc.CreateNode(XmlNodeType.Element, "UserPass", "");
            passNode.InnerText = UserPass;
            headerNode.AppendChild(passNode);

            // Add new node for application id hash
            XmlNode appIdNode = requestSoapDoc.CreateNode(XmlNodeType.Element, "AppId", "");
            appIdNode.InnerText = AppId;
            headerNode.AppendChild(appIdNode);

            // Write request
            requestSoapDoc.Save(oldStream);
        }

        private void CheckFault(SoapException ex)
        {
            if (ex != null)
            {
                string className = "";
                // Defaults used when Detail or a node is missing: empty class name, code -1, extra
                // code 0.
                int code = -1;
                int extraCode = 0;

                if (ex.Detail != null)
                {
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(ex.Detail.OwnerDocument.NameTable);
                    nsmgr.AddNamespace("soap", soapNamespace);
                    nsmgr.AddNamespace("ulf", ulfNamespace);

                    XmlNode faultClassNode = ex.Detail.SelectSingleNode("./ulf:LicenseFaultException/ulf:ClassName", nsmgr);

                    if (faultClassNode != null)
                    {
                        className = faultClassNode.InnerText;
                    }

                    XmlNode codeNode = ex.Detail.SelectSingleNode("./ulf:LicenseFaultException/ulf:Code", nsmgr);

                    if (codeNode != null)
                    {
                        // int.Parse throws FormatException on non-numeric text, and that exception
                        // then replaces the fault.
                        code = int.Parse(codeNode.InnerText);
                    }

                    XmlNode extraCodeNode = ex.Detail.SelectSingleNode("./ulf:LicenseFaultException/ulf:ExtraCode", nsmgr);

                    if (extraCodeNode != null)
                    {
                        extraCode = int.Parse(extraCodeNode.InnerText);
                    }
                }

                // Thrown for every SoapException, even one without detail, so callers see
                // AccuResException instead.
                throw new AccuResException(new AccuResult(className, code, extraCode));
            }
        }
    }
}
