/*
 * When notified, registers a high-priority layout job with the Architect. The first delegate picks
 * a random layout point in this spawner's room that carries the sanctuary tag and marks it used.
 * The second delegate spawns a sanctuary instance under the room at that point. Both delegates
 * share the captured point variable.
 */
using UnityEngine;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.Sanctuary
{
	public class SanctuarySpawner : MonoBehaviour
	{
		#region Serialize Private Variables
		[SerializeField]
		private TagPointAsset sanctuaryTag;

		[SerializeField]
		private Valrarel.Handle.PrefabHandle sanctuaryPrefabHandle;
		#endregion

		#region Interface Functions
		public void NotifyCreateSanctuary(object sender, object paramters)
		{
			RoomComponent tile_container = Architect.GetRoomByParent(this);

			LayoutPointNode point = null;

            Architect.RegisterLayoutJob(
				LayoutChoosePriority.High,
				delegate (CopenhagenMatrixPassData data)
				{
					point = data.GetRandomPoint(
					delegate (LayoutPointNode p) {
						// Matches on the room's tile container ID and the sanctuary tag.
						return p.pTileContainerID == tile_container.pTileContainerID && p.pTag == sanctuaryTag;
					}
					);

					point.Used();
				},
				delegate () {
					// Reads the point chosen by the first delegate, so it needs that delegate to
					// have run first.
					GameObject sanctuery_gem_ = sanctuaryPrefabHandle.AcquireInstance();
					sanctuery_gem_.transform.parent = tile_container.transform;
					sanctuery_gem_.transform.position = point.pPosition;
				}
			);
        }
		#endregion
	}
}
