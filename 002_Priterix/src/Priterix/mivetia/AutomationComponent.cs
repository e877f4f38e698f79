/*
 * Holds inspector-assigned references: an editable list of objects exposed through pDatas, plus a
 * prefab handle, a transform, a room generator asset, a material and a tag point asset, all public
 * for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Data;
using ZenraRen;
using FMODUnity;
using Valrarel.Utilities;
using Priterix.Stat;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.UI;
using Priterix.Sound;
using Priterix.LevelGeneration.Copenhagen;

namespace Priterix.mivetia {
	public class AutomationComponent : MonoBehaviour {
		[SerializeField] private List<UnityEngine.Object> datas_;
		[SerializeField] public PrefabHandle transition_handle_;
		[SerializeField] public Transform cloning_transform_;
		[SerializeField] public RoomGeneratorAsset normal_;
		[SerializeField] public Material material_;
		[SerializeField] public TagPointAsset enemies_spawning_tag_;

		public List<UnityEngine.Object> pDatas {
			get { return datas_; }
			set { datas_ = value; }
		}
	}
}
