/*
 * Lists screen bar modes, camera shake kinds and camera-or-video-player render output choices.
 */
using System;
using UnityEngine;
using Valrarel;

namespace Priterix.CameraManager {
	public enum ScreenBoxMode {
		None,
		LetterBox,
		PillarBox
	}
	public enum CameraShakeTypeEnum {
		Perlin = 0x01,
		Random = 0x02
	}
	public enum RenderOutputMode {
		Camera,
		VideoPlayer,
	}
}
