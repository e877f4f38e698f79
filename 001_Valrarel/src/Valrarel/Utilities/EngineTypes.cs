/*
 * Engine-wide option lists and callbacks: where to look something up, which log level to use, and
 * hooks for saving assets and scenes and for filtering or iterating over Unity objects.
 */
using System;
using UnityEngine;

namespace Valrarel.Utilities
{
    /// <summary>
    /// Lista de mecanismos de búsqueda
    /// </summary>
    public enum FindMode
    {
        /// <summary>Busca en la base de datos</summary>
        Database,
        /// <summary>Busca en el resources</summary>
        Resources,
        /// <summary>Archivo</summary>
        File,
    }

    public enum LogTypeEnum
    {
        Log,
        Warning,
        Error
    }

    public delegate void AssetsSavingDelegate(string[] paths);
    /// <summary>
    /// These two delegates share one signature but are separate types, so neither converts to the
    /// other.
    /// </summary>
    public delegate bool FilterPredicateDelegate<T>(T item) where T : UnityEngine.Object;
    public delegate bool ObjectIterationDelegate<T>(T item) where T : UnityEngine.Object;
    public delegate void SavingSceneDelegate(string scene_file_name);
}
