using System.Collections.Generic;
using System.ServiceModel;

namespace Common.Publisher
{
    /// <summary>
    /// Duplex contract of the publisher: the client sends its files' CRCs, learns which files
    /// changed, and receives the zipped files through its callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IPublisherServiceCallback), SessionMode = SessionMode.Required)]
    public interface IPublisherService
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        List<string> GetClickOnesApplication();

        [OperationContract]
        // Mono's duplex client takes as the reply only a message of the operation's reply action.
        [FaultContract(typeof(OutOfServiceException), Action = "http://tempuri.org/IPublisherService/GetDownloadableFilesNamesResponse")]
        List<ChangeFileResult> GetDownloadableFilesNames(Dictionary<string, string> fileWithCRC);

        [OperationContract]
        void GetLastDownloadableStream(List<string> fileList);
    }

    public interface IPublisherServiceCallback
    {
        [OperationContract]
        void WriteFile(DownloadFileInfo fileInfo, byte[] zippedStream);

        [OperationContract]
        void DownloadCompleted();
    }
}
