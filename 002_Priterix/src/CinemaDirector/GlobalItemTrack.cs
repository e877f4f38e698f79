/*
 * Gathers the global events and actions placed under this track as its timeline items. Both arrays
 * are fetched from child components on every property read, and TimelineItems joins them into one
 * new array.
 */
using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A script that holds all the global events and actions which must be fired at a specified time. 
	/// </summary>
	[TimelineTrack("Global Track", TimelineTrackGenre.GlobalTrack, CutsceneItemGenre.GlobalItem)]
	public class GlobalItemTrack : TimelineTrack
	{
		#region Public Properties			
		public CinemaGlobalEvent[] Events
		{
			get
			{
				return GetComponentsInChildren<CinemaGlobalEvent>();
			}
		}

		public CinemaGlobalAction[] Actions
		{
			get
			{
				return GetComponentsInChildren<CinemaGlobalAction>();
			}
		}
		#endregion

		#region TimelineTrack Implementation

		public override TimelineItem[] TimelineItems
		{
			get
			{
				CinemaGlobalEvent[] events = Events;
				CinemaGlobalAction[] actions = Actions;
				// Events fill the front of the array and actions follow from offset events.Length.
				// For example, 2 events and 3 actions place the events at 0–1 and the actions at
				// 2–4.
				TimelineItem[] items = new TimelineItem[events.Length + actions.Length];

				for( int i = 0; i < events.Length; i++ )
				{
					items[i] = events[i];
				}

				for( int i = 0; i < actions.Length; i++ )
				{
					items[i + events.Length] = actions[i];
				}

				return items;
			}
		}
		#endregion
	}
}
