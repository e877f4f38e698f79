/*
 * Lets an object declare, as lists of Type, which types it requires and which types depend on it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Stat;
using Valrarel;
using Priterix.Loot;
using Priterix.LevelGeneration.Exploration;

namespace Priterix.LevelGeneration {
	public interface IDependency {
		List<Type> GetRequiredTypes();
		List<Type> GetDependentTypes();
	}
}
