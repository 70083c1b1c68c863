/*
 * Log targets: text file, XML file or database.
 */
namespace Common
{
    internal enum RendanixLogType
    {
        TextFile = 0,
        XmlFile = 1,
        DataBase = 2
    }
}
