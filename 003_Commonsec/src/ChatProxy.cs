#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public partial class ChatProxy : System.ServiceModel.DuplexClientBase<Common.sec.IChatService>, Common.sec.IChatService {
    
    /// <remarks/>
    public ChatProxy(System.ServiceModel.InstanceContext callbackInstance) : 
            base(callbackInstance) {
        WcfUtils.ClientUtils.ChannelProvider.FixChannellFactoryAddress<Common.sec.IChatService>(this.ChannelFactory);
    }
    
    /// <remarks/>
    public ChatProxy(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
            base(callbackInstance, endpointConfigurationName)
    {
        WcfUtils.ClientUtils.ChannelProvider.FixChannellFactoryAddress<Common.sec.IChatService>(this.ChannelFactory);
    }
    
    /// <remarks/>
    public ChatProxy(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
            base(callbackInstance, endpointConfigurationName, remoteAddress)
    {
        WcfUtils.ClientUtils.ChannelProvider.FixChannellFactoryAddress<Common.sec.IChatService>(this.ChannelFactory);
    }
    
    /// <remarks/>
    public ChatProxy(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(callbackInstance, endpointConfigurationName, remoteAddress)
    {
        WcfUtils.ClientUtils.ChannelProvider.FixChannellFactoryAddress<Common.sec.IChatService>(this.ChannelFactory);
    }
    
    /// <remarks/>
    public ChatProxy(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(callbackInstance, binding, remoteAddress)
    {
        WcfUtils.ClientUtils.ChannelProvider.FixChannellFactoryAddress<Common.sec.IChatService>(this.ChannelFactory);
    }
    
    /// <remarks/>
    public Common.sec.DTO.Person[] GetPersonList() {
        return base.Channel.GetPersonList();
    }
    
    /// <remarks/>
    public void Join(Common.sec.DTO.Person name) {
        base.Channel.Join(name);
    }
    
    /// <remarks/>
    public bool existUser(string userName, string addr = "") {
        return base.Channel.existUser(userName, addr);
    }
    
    /// <remarks/>
    public void Leave(Common.sec.DTO.Person person) {
        base.Channel.Leave(person);
    }
    
    /// <remarks/>
    public void Say(Common.sec.DTO.Person person, string msg) {
        base.Channel.Say(person, msg);
    }
    
    /// <remarks/>
    public void Whisper(Common.sec.DTO.Person person, string to, string msg) {
        base.Channel.Whisper(person, to, msg);
    }
    
    public void ExitPerson(Common.sec.DTO.Person person)
    {
        base.Channel.ExitPerson(person);
    }
}
#pragma warning restore 1591
