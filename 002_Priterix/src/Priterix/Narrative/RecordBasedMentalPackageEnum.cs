/*
 * Names the kinds of record-based mental package.
 */
using Priterix.GameManager;

namespace Priterix.Narrative {
	public enum RecordBasedMentalPackageEnum {
		JohnBeingDepp,
		JoeyLucyPlaying,
		KevinBeingDepp,
		NoharSeen
	}
}
