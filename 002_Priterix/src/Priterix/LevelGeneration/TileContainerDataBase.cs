/*
 * Abstract ScriptableObject base for tile container data. Each subclass must report its expiration
 * time through pExpirationTime.
 */
using Valrarel.Data;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	public abstract class TileContainerDataBase : ScriptableObject
	{
		#region Constructors
		protected TileContainerDataBase()
		{

		}
		#endregion

		#region Public Properties
		public abstract TileContainerDataExpirationTimeEnum pExpirationTime { get; }
		#endregion
	} // TileContainerDataBase class
} // Priterix.LevelGeneration namespace
