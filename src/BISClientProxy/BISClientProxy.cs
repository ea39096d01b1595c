#pragma warning disable 1591

namespace BISClientProxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BisServerStatus", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces.Authentication")]
    public enum BisServerStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reloaded = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectionState", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces.Authentication")]
    public enum ConnectionState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WcfOpened = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Connected = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttemptingWcfReconnect = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AttemptingBisReconnect = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ELogonResult", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces.Authentication")]
    public enum ELogonResult : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="Successfull")]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessfullButSecondUserRequired = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Timeout = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TooManyUsers = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IpAddressNotAllowed = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongUsernameOrPassword = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StatupNotReady = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BISComputerConnectionFailed = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnauthorizedUser = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CPOldPasswordFalse = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CPParaServerDenied = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CPWrongUser = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidAccessToken = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalError = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChangePasswordRequired = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidIpAddrOrHostName = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PasswordPolicyCheckFailed = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ADUserCannotChangePW = 17,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ESubscriptionState", Namespace="http://schemas.datacontract.org/2004/07/Ixdalin.BIS.SystemInterfaceDataObjects")]
    public enum ESubscriptionState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        essUnknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        essUnautorized = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        essSubscribed = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://BisClientProxyInterfaces", ConfigurationName="BISClientProxy.IClientProxyContracts", CallbackContract=typeof(BISClientProxy.IClientProxyContractsCallback))]
    public interface IClientProxyContracts {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/Ping", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/PingResponse")]
        System.Threading.Tasks.Task<bool> PingAsync(int pingNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/SynchronLogon", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/SynchronLogonResponse")]
        System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> SynchronLogonAsync(string myComputer, string username, string password, int timeoutSeconds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/Logoff", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/LogoffResponse")]
        System.Threading.Tasks.Task LogoffAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/CheckUserAuthentication", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/CheckUserAuthenticationResponse")]
        System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> CheckUserAuthenticationAsync(string myComputer, string username, string password, int timeoutSeconds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/ChangePassword", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/ChangePasswordResponse")]
        System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> ChangePasswordAsync(string myComputer, string username, string oldPassword, string newPassword, int timeoutSeconds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/SubscribeDetectorQualifiedNames", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/SubscribeDetectorQualifiedNamesResponse" +
            "")]
        System.Threading.Tasks.Task<BISClientProxy.Detector[]> SubscribeDetectorQualifiedNamesAsync(string[] displaynames);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/IsMultiBisFeatureLicensed", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/IsMultiBisFeatureLicensedResponse")]
        System.Threading.Tasks.Task<bool> IsMultiBisFeatureLicensedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/ExecuteCommand", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/ExecuteCommandResponse")]
        System.Threading.Tasks.Task<bool> ExecuteCommandAsync(BISClientProxy.Detector[] detectors, string commandXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/ExecuteCommandForAddressIds", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/ExecuteCommandForAddressIdsResponse")]
        System.Threading.Tasks.Task<bool> ExecuteCommandForAddressIdsAsync(string[] addressIds, string commandXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/SaveFileAsync", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/SaveFileAsyncResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(string), Action="http://BisClientProxyInterfaces/IClientProxyContracts/SaveFileAsyncStringFault", Name="string", Namespace="http://schemas.microsoft.com/2003/10/Serialization/")]
        System.Threading.Tasks.Task SaveFileAsyncAsync(uint transactionId, string fileName, byte[] fileContent, uint identifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/ReadLogonData", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/ReadLogonDataResponse")]
        System.Threading.Tasks.Task<BISClientProxy.LogonData> ReadLogonDataAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/SetSessionId", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/SetSessionIdResponse")]
        System.Threading.Tasks.Task SetSessionIdAsync(string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/UpdateSessionInfo", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/UpdateSessionInfoResponse")]
        System.Threading.Tasks.Task UpdateSessionInfoAsync(string sessionId, int Expirationtime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/LogoffInternalClient", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/LogoffInternalClientResponse")]
        System.Threading.Tasks.Task LogoffInternalClientAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetVAPIDKey", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetVAPIDKeyResponse")]
        System.Threading.Tasks.Task<string> GetVAPIDKeyAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/EnablePushNotification", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/EnablePushNotificationResponse")]
        System.Threading.Tasks.Task<bool> EnablePushNotificationAsync(string subscription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/DisablePushNotification", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/DisablePushNotificationResponse")]
        System.Threading.Tasks.Task<bool> DisablePushNotificationAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetPushNotificationStatus", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetPushNotificationStatusResponse" +
            "")]
        System.Threading.Tasks.Task<bool> GetPushNotificationStatusAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetSystemInfo", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetSystemInfoResponse")]
        System.Threading.Tasks.Task<BISClientProxy.SystemInfo> GetSystemInfoAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetFile", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetFileResponse")]
        System.Threading.Tasks.Task<byte[]> GetFileAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetLocationsForOperator", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetLocationsForOperatorResponse" +
            "")]
        System.Threading.Tasks.Task<BISClientProxy.LocationDetails[]> GetLocationsForOperatorAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetDetectorsByLinks", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetDetectorsByLinksResponse")]
        System.Threading.Tasks.Task<BISClientProxy.Detector[]> GetDetectorsByLinksAsync(string[] links);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetDetectorsByAddresses", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetDetectorsByAddressesResponse" +
            "")]
        System.Threading.Tasks.Task<BISClientProxy.Detector[]> GetDetectorsByAddressesAsync(string[] addresses);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllDetectorTypesAsXml", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllDetectorTypesAsXmlResponse" +
            "")]
        System.Threading.Tasks.Task<string> GetAllDetectorTypesAsXmlAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllStateListAsXml", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllStateListAsXmlResponse")]
        System.Threading.Tasks.Task<string> GetAllStateListAsXmlAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllStatesAsXml", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetAllStatesAsXmlResponse")]
        System.Threading.Tasks.Task<string> GetAllStatesAsXmlAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/GetCommandsXMLForAddressIds", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/GetCommandsXMLForAddressIdsResponse" +
            "")]
        System.Threading.Tasks.Task<string> GetCommandsXMLForAddressIdsAsync(string[] addressIds);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public interface IClientProxyContractsCallback {
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnLineConditionChanges", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnLineConditionChangesResponse")]
        void OnLineConditionChanges(BISClientProxy.LineConditionChangeNotification[] notifications, int notificationNb);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnConnectionState", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnConnectionStateResponse")]
        void OnConnectionState(BISClientProxy.ConnectionState state);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnSaveFileConfirmed", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnSaveFileConfirmedResponse")]
        void OnSaveFileConfirmed(uint transactionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnPing", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnPingResponse")]
        bool OnPing(int pingNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnServiceShutdown", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnServiceShutdownResponse")]
        void OnServiceShutdown();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://BisClientProxyInterfaces/IClientProxyContracts/OnBisServerStatusChanged", ReplyAction="http://BisClientProxyInterfaces/IClientProxyContracts/OnBisServerStatusChangedResponse")]
        void OnBisServerStatusChanged(BISClientProxy.BisServerStatus bisServerStatus);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthenticationResult", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces.Authentication")]
    public partial class AuthenticationResult : object
    {
        
        private BISClientProxy.ELogonResult ELogonResultField;
        
        private string WcfSessionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BISClientProxy.ELogonResult ELogonResult
        {
            get
            {
                return this.ELogonResultField;
            }
            set
            {
                this.ELogonResultField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WcfSession
        {
            get
            {
                return this.WcfSessionField;
            }
            set
            {
                this.WcfSessionField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Detector", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces")]
    public partial class Detector : object
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogonData", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces")]
    public partial class LogonData : object
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemInfo", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces")]
    public partial class SystemInfo : object
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LocationDetails", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces")]
    public partial class LocationDetails : object
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LineConditionChangeNotification", Namespace="http://schemas.datacontract.org/2004/07/BisClientProxyInterfaces")]
    public partial class LineConditionChangeNotification : object
    {
    }
    
    /// <summary>
    /// Answers the service's callbacks: OnPing answers true; the notifications are not used and are ignored.
    /// </summary>
    public class ClientProxyContractsCallback : BISClientProxy.IClientProxyContractsCallback
    {
        public void OnLineConditionChanges(BISClientProxy.LineConditionChangeNotification[] notifications, int notificationNb)
        {
        }
        
        public void OnConnectionState(BISClientProxy.ConnectionState state)
        {
        }
        
        public void OnSaveFileConfirmed(uint transactionId)
        {
        }
        
        public bool OnPing(int pingNumber)
        {
            return true;
        }
        
        public void OnServiceShutdown()
        {
        }
        
        public void OnBisServerStatusChanged(BISClientProxy.BisServerStatus bisServerStatus)
        {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public partial class ClientProxyContractsClient : System.ServiceModel.DuplexClientBase<BISClientProxy.IClientProxyContracts>, BISClientProxy.IClientProxyContracts
    {
        
        public ClientProxyContractsClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(new System.ServiceModel.InstanceContext(new BISClientProxy.ClientProxyContractsCallback()), binding, remoteAddress)
        {
        }        
        public System.Threading.Tasks.Task<bool> PingAsync(int pingNumber)
        {
            return base.Channel.PingAsync(pingNumber);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> SynchronLogonAsync(string myComputer, string username, string password, int timeoutSeconds)
        {
            return base.Channel.SynchronLogonAsync(myComputer, username, password, timeoutSeconds);
        }        
        public System.Threading.Tasks.Task LogoffAsync()
        {
            return base.Channel.LogoffAsync();
        }        
        public System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> CheckUserAuthenticationAsync(string myComputer, string username, string password, int timeoutSeconds)
        {
            return base.Channel.CheckUserAuthenticationAsync(myComputer, username, password, timeoutSeconds);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.AuthenticationResult> ChangePasswordAsync(string myComputer, string username, string oldPassword, string newPassword, int timeoutSeconds)
        {
            return base.Channel.ChangePasswordAsync(myComputer, username, oldPassword, newPassword, timeoutSeconds);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.Detector[]> SubscribeDetectorQualifiedNamesAsync(string[] displaynames)
        {
            return base.Channel.SubscribeDetectorQualifiedNamesAsync(displaynames);
        }        
        public System.Threading.Tasks.Task<bool> IsMultiBisFeatureLicensedAsync()
        {
            return base.Channel.IsMultiBisFeatureLicensedAsync();
        }        
        public System.Threading.Tasks.Task<bool> ExecuteCommandAsync(BISClientProxy.Detector[] detectors, string commandXml)
        {
            return base.Channel.ExecuteCommandAsync(detectors, commandXml);
        }        
        public System.Threading.Tasks.Task<bool> ExecuteCommandForAddressIdsAsync(string[] addressIds, string commandXml)
        {
            return base.Channel.ExecuteCommandForAddressIdsAsync(addressIds, commandXml);
        }        
        public System.Threading.Tasks.Task SaveFileAsyncAsync(uint transactionId, string fileName, byte[] fileContent, uint identifier)
        {
            return base.Channel.SaveFileAsyncAsync(transactionId, fileName, fileContent, identifier);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.LogonData> ReadLogonDataAsync()
        {
            return base.Channel.ReadLogonDataAsync();
        }        
        public System.Threading.Tasks.Task SetSessionIdAsync(string sessionId)
        {
            return base.Channel.SetSessionIdAsync(sessionId);
        }        
        public System.Threading.Tasks.Task UpdateSessionInfoAsync(string sessionId, int Expirationtime)
        {
            return base.Channel.UpdateSessionInfoAsync(sessionId, Expirationtime);
        }        
        public System.Threading.Tasks.Task LogoffInternalClientAsync()
        {
            return base.Channel.LogoffInternalClientAsync();
        }        
        public System.Threading.Tasks.Task<string> GetVAPIDKeyAsync()
        {
            return base.Channel.GetVAPIDKeyAsync();
        }        
        public System.Threading.Tasks.Task<bool> EnablePushNotificationAsync(string subscription)
        {
            return base.Channel.EnablePushNotificationAsync(subscription);
        }        
        public System.Threading.Tasks.Task<bool> DisablePushNotificationAsync()
        {
            return base.Channel.DisablePushNotificationAsync();
        }        
        public System.Threading.Tasks.Task<bool> GetPushNotificationStatusAsync()
        {
            return base.Channel.GetPushNotificationStatusAsync();
        }        
        public System.Threading.Tasks.Task<BISClientProxy.SystemInfo> GetSystemInfoAsync()
        {
            return base.Channel.GetSystemInfoAsync();
        }        
        public System.Threading.Tasks.Task<byte[]> GetFileAsync(string filePath)
        {
            return base.Channel.GetFileAsync(filePath);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.LocationDetails[]> GetLocationsForOperatorAsync()
        {
            return base.Channel.GetLocationsForOperatorAsync();
        }        
        public System.Threading.Tasks.Task<BISClientProxy.Detector[]> GetDetectorsByLinksAsync(string[] links)
        {
            return base.Channel.GetDetectorsByLinksAsync(links);
        }        
        public System.Threading.Tasks.Task<BISClientProxy.Detector[]> GetDetectorsByAddressesAsync(string[] addresses)
        {
            return base.Channel.GetDetectorsByAddressesAsync(addresses);
        }        
        public System.Threading.Tasks.Task<string> GetAllDetectorTypesAsXmlAsync()
        {
            return base.Channel.GetAllDetectorTypesAsXmlAsync();
        }        
        public System.Threading.Tasks.Task<string> GetAllStateListAsXmlAsync()
        {
            return base.Channel.GetAllStateListAsXmlAsync();
        }        
        public System.Threading.Tasks.Task<string> GetAllStatesAsXmlAsync()
        {
            return base.Channel.GetAllStatesAsXmlAsync();
        }        
        public System.Threading.Tasks.Task<string> GetCommandsXMLForAddressIdsAsync(string[] addressIds)
        {
            return base.Channel.GetCommandsXMLForAddressIdsAsync(addressIds);
        }
    }
}

#pragma warning restore 1591
