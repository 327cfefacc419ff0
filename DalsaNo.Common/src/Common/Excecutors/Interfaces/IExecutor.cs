namespace DalsaNo.Common.Excecutors.Interfaces
{
    /// <summary>
    /// Runs a task where it may run, for example in the host's API context.
    /// </summary>
    public interface IExecutor<in T>
    {
        void Execute(T task);
    }
}
