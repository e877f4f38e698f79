/*
 * Base for generators that produce pass data. GetRequiredTypes and GetDependentTypes default to
 * null, MatrixGenerationStarted is an optional hook, and GenerateData returns data built from the
 * rooms and from earlier data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Valrarel;

namespace Priterix.LevelGeneration
{
    public abstract class MatrixPassDataGeneratorBase : MonoBehaviour, IDependency
    {
        public virtual List<Type> GetRequiredTypes()
        {
            return null;
        }

        public virtual List<Type> GetDependentTypes()
        {
            return null;
        }

        public virtual void MatrixGenerationStarted() { }

        public abstract MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection);
    }
}
