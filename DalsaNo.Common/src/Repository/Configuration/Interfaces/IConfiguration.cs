namespace DalsaNo.Repository.Configuration.Interfaces
{
    /// <summary>A stored configuration: a name shown to the user and a GUID that identifies it.</summary>
    public interface IConfiguration
    {
        string ConfigurationName { get; set; }
        string GUID { get; set; }
    }
}
