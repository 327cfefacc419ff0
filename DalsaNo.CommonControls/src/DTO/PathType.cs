/*
 * Classifies a path's scope as Personal, Company or Shared.
 */
namespace DalsaNo.CommonControls.DTO
{
    public enum PathType
    {
        Personal,
        Company,
        Shared,
    }
}
