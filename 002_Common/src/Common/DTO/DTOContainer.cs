using System.Runtime.Serialization;



namespace Common.DTO
{
    [DataContract]
    public class DTOContainer 
    {

    }
}
