/*
 * Kinds of CNC element; the zero default is none.
 */
namespace DalsaNo.ElementUtils.StorageClasses
{
	public enum CNCElementType
	{
		none,
		chord,
		web,
		plate,
		hole,
		stud,
		log,
		frameBeam,
		detail,
		panel
	}
}
