/*
 * Contract for objects started with LoadWorkParameters.
 */
namespace Common
{
    public interface ILoadWork
    {
        void LoadWork(LoadWorkParameters portalParameter);
    }
}
