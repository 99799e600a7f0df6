namespace Valvinix.DL2.Management.Services.Client.UpgradeService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpgradeServiceSoap", Namespace="http://valvinix.com/Valvinix.DL2.Management.Services/")]
    public partial class UpgradeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public UpgradeService() {
            this.Url = "http://127.0.0.1:91/Valvinix.DL2.Management.Services/Services/UpgradeService.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valvinix.com/Valvinix.DL2.Management.Services/StartUpgrade", RequestNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", ResponseNamespace="http://valvinix.com/Valvinix.DL2.Management.Services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool StartUpgrade(string upgradeZip) {
            object[] results = this.Invoke("StartUpgrade", new object[] {
                        upgradeZip});
            return ((bool)(results[0]));
        }
    }
}
