namespace Drarivan.ULF.LicenseManager.licensing.drarivan.com
{
    /// <summary>
    /// Proxy of the licensing web service. Its address is the ProductServiceUrl setting of the
    /// program's config file, which also registers the SoapHeaderExtension for every call.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ProductServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class ProductService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public ProductService()
        {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["ProductServiceUrl"];
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetContact", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Contact GetContact()
        {
            object[] results = this.Invoke("GetContact", new object[0]);
            return ((Contact)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductLicense GetLicense(string accessKey)
        {
            object[] results = this.Invoke("GetLicense", new object[] { accessKey });
            return ((ProductLicense)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLicenses", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductLicense[] GetLicenses()
        {
            object[] results = this.Invoke("GetLicenses", new object[0]);
            return ((ProductLicense[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateLicenses", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductLicense[] ActivateLicenses(string[] currentAccessKeys, string[] newAccessKeys, short[] platforms, string hardware)
        {
            object[] results = this.Invoke("ActivateLicenses", new object[] { currentAccessKeys, newAccessKeys, platforms, hardware });
            return ((ProductLicense[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductLicense ActivateLicense(string accessKey, short[] platforms, string hardware)
        {
            object[] results = this.Invoke("ActivateLicense", new object[] { accessKey, platforms, hardware });
            return ((ProductLicense)(results[0]));
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class ProductLicense
    {
        public string AccessKey;
        public int ProductId;
        public string ProductName;
        public int Category;
        public string ProductVersionFirst;
        public string ProductVersionLast;
        public string ProductEdition;
        public string ParentProductAccessKey;
        public string ParentProductName;
        public string LicenseKey;
        public string EnvParamType;
        public Hardware[] HardwareList;
        public int[] Features;
        public int Code;
        public int StorageType;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class Hardware
    {
        public short PlatformId;
        public string PlatformName;
        public string[] HardwareIds;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class Contact
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetAccessKeysCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal GetAccessKeysCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
}
