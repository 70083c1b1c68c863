// Stand-in for LiquidEngine.Tools.MemoryTributary, outside code that no package serves: a seekable
// stream held in memory that grows as it is written (002 SerializeHelper writes a container into
// it to take its CRC).
using System.IO;

namespace LiquidEngine.Tools
{
    public class MemoryTributary : MemoryStream
    {
    }
}
