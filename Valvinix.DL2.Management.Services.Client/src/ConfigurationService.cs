namespace Valvinix.DL2.Management.Services.Client.ConfigurationService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ConfigurationServiceSoap", Namespace="http://valvinix.com/Valvinix.DL2.Management.Services/")]
    public partial class ConfigurationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ConfigurationService() {
            this.Url = "http://127.0.0.1:91/Valvinix.DL2.Management.Services/Services/ConfigurationService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetConfigurationDataList", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ConfigurationData[] GetConfigurationDataList() {
            object[] results = this.Invoke("GetConfigurationDataList", new object[0]);
            return ((ConfigurationData[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/GetConfigurationData", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ConfigurationData GetConfigurationData(string path) {
            object[] results = this.Invoke("GetConfigurationData", new object[] {
                        path});
            return ((ConfigurationData)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/SetConfiguration", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetConfiguration(string path, string value) {
            this.Invoke("SetConfiguration", new object[] {
                        path,
                        value});
        }
    }
}
