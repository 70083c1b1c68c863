/*
 * Kinds of log entries, which separate exceptions by stage from logged service messages.
 */
namespace WcfUtils.Log
{    
    public enum LogTypeEnum
    {
        DeploymentException,//部署异常
        RuntimeException,//运行异常        
        ServiceInputMessage,//服务输入消息
        ServiceOutputMessage,//服务输出消息
        ServiceException        
    }
}
