// How a shot or a thrown object turns to its direction: only left or right, or fully along it.
namespace Priterix
{
	public enum RangeFaceTypeEnum
	{
		JUST_X,
		COMPLETE
	}
}
