using System.Runtime.Serialization;

namespace Common.Publisher
{
    /// <summary>
    /// A file of the client's list, or of the server's that the client lacks: whether the server
    /// holds it and whether its CRC differs from the client's.
    /// </summary>
    [DataContract]
    public class ChangeFileResult
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public bool ExistsOnServer { get; set; }

        [DataMember]
        public bool Changed { get; set; }

        public ChangeFileResult(string fileName, bool existsOnServer, bool changed)
        {
            FileName = fileName;
            ExistsOnServer = existsOnServer;
            Changed = changed;
        }
    }

    [DataContract]
    public class DownloadFileInfo
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string FileExtention { get; set; }
    }

    /// <summary>
    /// Fault payload sent while the publisher is still loading; it does not derive from Exception.
    /// </summary>
    [DataContract]
    public class OutOfServiceException
    {
        [DataMember]
        public string Message { get; set; }

        public OutOfServiceException(string message)
        {
            Message = message;
        }
    }
}
