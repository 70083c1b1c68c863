/*
 * Hands out IOutput instances; CreateConsole returns a new ConsoleOutput on each call.
 */
namespace MelroVan
{
    public static class OutputFactory
    {
        public static IOutput CreateConsole()
        {
            return new ConsoleOutput();
        }
    }
}
