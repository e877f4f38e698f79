/*
 * Light attenuation modes and a light priority setting.
 */
namespace Priterix.Lighting {
	public enum ValrarelLightAttenuationModeEnum {
		Ambient,
		QuadraticRange,
		LinearRange,
		Custom,
	}
	public enum ValrarelLightPriorityModeEnum {
		NotImportant,
		Important,
	}
}
