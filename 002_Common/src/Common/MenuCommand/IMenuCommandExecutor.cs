/*
 * Contract for a menu command that runs through Execute.
 */
namespace Common.MenuCommand
{
    public interface IMenuCommandExecutor
    {
        void Execute();
    }
}
