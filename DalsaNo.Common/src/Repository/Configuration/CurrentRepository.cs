namespace DalsaNo.Repository.Configuration
{
    /// <summary>Names the configuration of a settings folder that is in use, by its GUID.</summary>
    public class CurrentRepository
    {
        public string GUID { get; set; }
    }
}
