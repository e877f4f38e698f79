// How many directions an animation or a face direction distinguishes.
namespace Priterix
{
	public enum FaceDirectionMode
	{
		None,           // no direction: the state is played as it is named
		ComponentMode,  // the mode set on the FaceDirectionComponent
		DefaultMode,    // the default mode set on the DirectionalAnimationComponent
		TwoDirection,
		FourDirection,
		EightDirection
	}

	public delegate void FaceDirectionDelegate(FaceDirectionComponent face_direction);
}
