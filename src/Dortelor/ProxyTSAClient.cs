using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

[DebuggerStepThrough()]
[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class ProxyTSAClient : ClientBase<IProxyTSA>, IProxyTSA
{
    public ProxyTSAClient()
    {
    }

    public ProxyTSAClient(string endpointConfigurationName) : 
            base(endpointConfigurationName)
    {
    }

    public ProxyTSAClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public ProxyTSAClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public ProxyTSAClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress)
    {
    }

    public byte[] GetTSA(string username, string client, byte[] timestampRequest)
    {
        return this.Channel.GetTSA(username, client, timestampRequest);
    }
}
