namespace DalsaNo.Repository.Data.Factory.Interfaces
{
    /// <summary>Makes a new object.</summary>
    public interface IFactory<out T>
    {
        T Construct();
    }

    /// <summary>Makes a new object from one argument.</summary>
    public interface IFactory<out T, in TArg>
    {
        T Construct(TArg arg);
    }
}
