/*
 * Switches camera shots along the timeline and reports each switch through ShotBegins and
 * ShotEnds. Initialize resets time to zero, initializes every shot, ends every shot that does not
 * fire at zero and triggers the one that does. UpdateTrack compares the previous and new time
 * against each shot's interval [CutTime, CutTime + Duration) to detect entry or exit in either
 * direction. SetTime handles jumps by finding the shot active before and after the jump and
 * swapping them only when they differ.
 */
using System;
using UnityEngine;
using System.Linq;

namespace CinemaDirector
{
	/// <summary>
	/// Carries the shot whose begin or end is being reported.
	/// </summary>
	public class ShotEventArgs : EventArgs
	{
		public CinemaShot shot;
		public ShotEventArgs( CinemaShot shot )
			: base()
		{
			this.shot = shot;
		}
	}

	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);
	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
	
	/// <summary>
	/// A Cinema Director Track where shots can be added and removed, for categorizing cameras in a single track.
	/// </summary>
	[TimelineTrack("Shot Track", TimelineTrackGenre.GlobalTrack, CutsceneItemGenre.CameraShot)]
	public class ShotTrack : TimelineTrack
	{
		public ShotTrack()
		{
		}

		#region Public Events
		public event ShotEndsEventHandler ShotEnds;
		public event ShotBeginsEventHandler ShotBegins;
		#endregion

		#region TimelineTrack Implementation

		/// <summary>
		/// Initializes all shots, ensuring all cameras are in a proper starting state, and firing off starting event.
		/// </summary>
		public override void Initialize()
		{
			elapsedTime = 0;
			CinemaShot firstShot = null;
			
			foreach( CinemaShot shot in GetTimelineItems() )
			{
				shot.Initialize();
			}
			
			// If several shots have Firetime 0, the last one iterated is triggered, and none of
			// them are ended.
			foreach( CinemaShot shot in GetTimelineItems() )
			{
				if( shot.Firetime == 0 )
				{
					firstShot = shot;
				}
				else
				{
					shot.End();
				}
			}

			if( firstShot != null )
			{
				firstShot.Trigger();
				if( ShotBegins != null )
				{
					ShotBegins( this, new ShotEventArgs(firstShot) );
				}
			}
		}

		/// <summary>
		/// Iterates through all shots looking for any that are triggered, firing off begin and end events when necessary.
		/// </summary>
		/// <param name="time">The time to update to.</param>
		/// <param name="deltaTime">The update steps taken since the last update.</param>
		public override void UpdateTrack( float time, float deltaTime )
		{
			// This is the time of the previous update, so it must be read before elapsedTime is
			// overwritten.
			float oldTime = elapsedTime;

			elapsedTime = time;

			foreach( CinemaShot shot in GetTimelineItems() )
			{
				// Example: a shot with CutTime 2 and Duration 3 spans [2, 5). Going from 1.9 to
				// 2.1 triggers it, and going from 5.2 back to 4.9 also triggers it. Going from 4.9
				// to 5.1 ends it, and going from 2.1 back to 1.9 ends it.
				float endTime = shot.CutTime + shot.Duration;

				// play forward from out of range
				if( oldTime <= shot.CutTime && elapsedTime >= shot.CutTime && elapsedTime < endTime )
				{
					shot.Trigger();
					if( ShotBegins != null )
					{
						ShotBegins( this, new ShotEventArgs(shot) );
					}
				}
				// play backwards from out of range
				else if( oldTime >= endTime && elapsedTime < endTime && elapsedTime >= shot.CutTime )
				{
					shot.Trigger();
					if( ShotBegins != null )
					{
						ShotBegins( this, new ShotEventArgs(shot) );
					}
				}
				// play forward end event
				else if( oldTime >= shot.CutTime && oldTime < endTime && elapsedTime >= endTime )
				{
					shot.End();
					if( ShotEnds != null )
					{
						ShotEnds( this, new ShotEventArgs(shot) );
					}
				}
				// play backwards end event
				else if( oldTime > shot.CutTime && oldTime < endTime && elapsedTime < shot.CutTime )
				{
					shot.End();
					if( ShotEnds != null )
					{
						ShotEnds( this, new ShotEventArgs(shot) );
					}
				}
			}
		}

		/// <summary>
		/// Handles the triggering of any shot during a jump.
		/// </summary>
		/// <param name="time">Time.</param>
		public override void SetTime( float time )
		{
			CinemaShot oldShot = null;
			CinemaShot newShot = null;
			foreach( CinemaShot shot in GetTimelineItems() )
			{
				float endTime = shot.CutTime + shot.Duration;

				// elapsedTime still holds the pre-jump time here. So oldShot is the shot that was
				// showing, and newShot is the one covering the target time. If shots overlap, the
				// last match wins.
				if( elapsedTime >= shot.CutTime && elapsedTime < endTime )
				{
					oldShot = shot;
				}
				if( time >= shot.CutTime && time < endTime )
				{
					newShot = shot;
				}
			}

			// In the event a jump happens that contains a transition between shots, fire off the proper end and begin events.
			if( newShot != oldShot )
			{
				if( oldShot != null )
				{
					oldShot.End();
					if( ShotEnds != null )
					{
						ShotEnds( this, new ShotEventArgs(oldShot) );
					}
				}
				
				if( newShot != null )
				{
					newShot.Trigger();
					if( ShotBegins != null )
					{
						ShotBegins( this, new ShotEventArgs(newShot) );
					}
				}
			}
			elapsedTime = time;
		}
		#endregion
	}
}
