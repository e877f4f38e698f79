/*
 * A layout point whose availability depends on doors of its room. In Used mode every listed door
 * must be among the room's inner doors; in NotUsed mode none of them may be. The door list is
 * refilled with the chunk's nearest doors whenever the chunk updates.
 */
using System;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class DoorDependentLayoutPoint : LayoutPoint, IChunkUpdate
	{
		/// <summary>
		/// NotUsed is 0, so a newly added component defaults to it.
		/// </summary>
		private enum Mode
		{
			Used = 1,
			NotUsed = 0,
		}

		[SerializeField]
		private int doors_count_;
		[SerializeField]
		private List<Door> doors_;
		[SerializeField]
		private Mode mode_;

		public DoorDependentLayoutPoint()
		{
			doors_count_ = 1;
		}

		public int pDoorsCount
		{
			get
			{
				return doors_count_;
			}
		}
		public List<Door> pDoors
		{
			get
			{
				return doors_;
			}
		}

		public override bool GetIsAvailable()
		{
			if (base.GetIsAvailable())
			{
				RoomComponent room = Architect.GetRoomByParent(this);
				List<string> guids = Matrix.sSinglton.GetRoomInnerDoorsGuid(room);

				// An empty door list passes in either mode, leaving only the base check.
				for (int i = 0; i < doors_.Count; i++)
				{
					Door door = doors_[i];
					// A missing door reference is treated as a setup error and throws rather than
					// being skipped.
					if (door == null)
					{
						throw new Exception("'" + LogUtility.GetGameObjectFullName(gameObject) + "' doors not set!");
					}

					if (mode_ == Mode.Used && !guids.Contains(door.pDoorGUID))
					{
						return false;
					}
					if (mode_ == Mode.NotUsed && guids.Contains(door.pDoorGUID))
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}

		public void OnValidate()
		{
			for (int i = 0; i < doors_.Count; i++)
			{
				if (doors_[i] == null)
				{
					Debug.LogError(LogUtility.GetGameObjectFullName(gameObject) + " doors not set!");
					break;
				}
			}
		}
		public void FindDoors(Chunk chunk)
		{
			if (chunk == null)
			{
				Debug.LogError("No chunk on " + LogUtility.GetGameObjectFullName(gameObject));
				return;
			}

			List<Door> doors_around_me;
			Door[] doors = chunk.GetComponentsInChildren<Door>();
			if (doors == null)
			{
				doors_around_me = new List<Door>();
			}
			else
			{
				doors_around_me = doors.ToList();
				// Sorts nearest first, by the distance from each door's average tile position to
				// this point; the 2D door position is widened to 3D with z = 0.
				doors_around_me.Sort((Door d1, Door d2) =>
				{
					Vector2 d1_pos = d1.GetTilesAveragePosition();
					Vector2 d2_pos = d2.GetTilesAveragePosition();

					return Vector3.Distance(d1_pos, transform.position).CompareTo(Vector3.Distance(d2_pos, transform.position));
				});

				pDoors.Clear();
			}

			// Keeps at most doors_count_ doors; with the default of 1, only the nearest door is
			// kept.
			for (int i = 0; i < pDoorsCount && i < doors_around_me.Count; i++)
			{
				pDoors.Add(doors_around_me[i]);
			}
		}

		public void UpdatingChunk(Chunk chunk)
		{
			FindDoors(chunk);
		}
	}
}
