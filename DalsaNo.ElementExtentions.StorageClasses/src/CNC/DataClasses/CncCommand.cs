/*
 * Lists the kinds of CNC operation that a command record can carry.
 */
namespace DalsaNo.ElementExtentions.StorageClasses.CNC.DataClasses;

public enum CncCommand
{
	SkipToLevel,
	Cut,
	Drill,
	Pipe,
	Topper
}
