/*
 * Collapses an eight-way DirectionEnum into the smaller set of animation directions.
 */
using System;

namespace Valrarel
{
	public static class AnimationDirectionEnumExtensions
	{
		public static AnimationDirectionEnum GetAnimationDirection(this DirectionEnum direction)
		{
			switch (direction)
			{
				case DirectionEnum.Left:
				case DirectionEnum.Right:	return AnimationDirectionEnum.Side;
				case DirectionEnum.Up:		return AnimationDirectionEnum.Up;
				case DirectionEnum.Down:	return AnimationDirectionEnum.Down;
				case DirectionEnum.UpLeft:
				case DirectionEnum.UpRight: return AnimationDirectionEnum.SideUp;
				case DirectionEnum.DownLeft:
				case DirectionEnum.DownRight: return AnimationDirectionEnum.SideDown;
				// Any other value throws NotImplementedException.
				default:
					throw new NotImplementedException();
			}

		}
	}
}
