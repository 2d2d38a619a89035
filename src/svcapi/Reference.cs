namespace SoldaNia.svcapi {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="svcapi.Isvcapi")]
    public interface Isvcapi {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/svcinfo", ReplyAction="http://tempuri.org/Isvcapi/svcinfoResponse")]
        string svcinfo(string svc_key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/session_insert", ReplyAction="http://tempuri.org/Isvcapi/session_insertResponse")]
        string session_insert(string svcno, string id, string domain, string ip, System.DateTime date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/session_delete", ReplyAction="http://tempuri.org/Isvcapi/session_deleteResponse")]
        string session_delete(string svcno, string id, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/session_select", ReplyAction="http://tempuri.org/Isvcapi/session_selectResponse")]
        string session_select(string svcno, string id, string domain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/homedir", ReplyAction="http://tempuri.org/Isvcapi/homedirResponse")]
        string homedir(string svcno, string server);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Isvcapi/insert_file_data", ReplyAction="http://tempuri.org/Isvcapi/insert_file_dataResponse")]
        string insert_file_data(string cid, string domain, string id, string sid, string file_path, string file_charset, string file_name, string file_type, string file_subtype, long file_size, double unixtime, string server);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class IsvcapiClient : System.ServiceModel.ClientBase<Isvcapi>, Isvcapi {
        
        public IsvcapiClient() {
        }
        
        public IsvcapiClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IsvcapiClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IsvcapiClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IsvcapiClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string svcinfo(string svc_key) {
            return base.Channel.svcinfo(svc_key);
        }
        
        public string session_insert(string svcno, string id, string domain, string ip, System.DateTime date) {
            return base.Channel.session_insert(svcno, id, domain, ip, date);
        }
        
        public string session_delete(string svcno, string id, string domain) {
            return base.Channel.session_delete(svcno, id, domain);
        }
        
        public string session_select(string svcno, string id, string domain) {
            return base.Channel.session_select(svcno, id, domain);
        }
        
        public string homedir(string svcno, string server) {
            return base.Channel.homedir(svcno, server);
        }
        
        public string insert_file_data(string cid, string domain, string id, string sid, string file_path, string file_charset, string file_name, string file_type, string file_subtype, long file_size, double unixtime, string server) {
            return base.Channel.insert_file_data(cid, domain, id, sid, file_path, file_charset, file_name, file_type, file_subtype, file_size, unixtime, server);
        }
    }
}

namespace SoldaNia.ZalvirenWcf {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ZalvirenWcf.IAddinWcf")]
    public interface IAddinWcf {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/GetAuth", ReplyAction="http://tempuri.org/IAddinWcf/GetAuthResponse")]
        string[] GetAuth(string domain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/GetIM", ReplyAction="http://tempuri.org/IAddinWcf/GetIMResponse")]
        string[] GetIM(string domain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/session_insert", ReplyAction="http://tempuri.org/IAddinWcf/session_insertResponse")]
        string session_insert(string svcno, string id, string domain, string ip, System.DateTime date);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/session_delete", ReplyAction="http://tempuri.org/IAddinWcf/session_deleteResponse")]
        string session_delete(string svcno, string id, string domain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/session_select", ReplyAction="http://tempuri.org/IAddinWcf/session_selectResponse")]
        string session_select(string svcno, string id, string domain);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/homedir", ReplyAction="http://tempuri.org/IAddinWcf/homedirResponse")]
        string homedir(string svcno, string server);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAddinWcf/insert_file_data", ReplyAction="http://tempuri.org/IAddinWcf/insert_file_dataResponse")]
        string insert_file_data(string cid, string domain, string id, string sid, string file_path, string file_charset, string file_name, string file_type, string file_subtype, long file_size, double unixtime, string server);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AddinWcfClient : System.ServiceModel.ClientBase<IAddinWcf>, IAddinWcf {

        public AddinWcfClient() {
        }

        public AddinWcfClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public AddinWcfClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AddinWcfClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public AddinWcfClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public string[] GetAuth(string domain) {
            return base.Channel.GetAuth(domain);
        }

        public string[] GetIM(string domain) {
            return base.Channel.GetIM(domain);
        }

        public string session_insert(string svcno, string id, string domain, string ip, System.DateTime date) {
            return base.Channel.session_insert(svcno, id, domain, ip, date);
        }

        public string session_delete(string svcno, string id, string domain) {
            return base.Channel.session_delete(svcno, id, domain);
        }

        public string session_select(string svcno, string id, string domain) {
            return base.Channel.session_select(svcno, id, domain);
        }

        public string homedir(string svcno, string server) {
            return base.Channel.homedir(svcno, server);
        }

        public string insert_file_data(string cid, string domain, string id, string sid, string file_path, string file_charset, string file_name, string file_type, string file_subtype, long file_size, double unixtime, string server) {
            return base.Channel.insert_file_data(cid, domain, id, sid, file_path, file_charset, file_name, file_type, file_subtype, file_size, unixtime, server);
        }
    }
}
