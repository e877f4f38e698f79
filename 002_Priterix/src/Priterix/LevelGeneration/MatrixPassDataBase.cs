/*
 * Base for pass data objects; Add receives another data object that MatrixPassDataCollection
 * merges into this one.
 */
using UnityEngine;

namespace Priterix.LevelGeneration
{
    public abstract class MatrixPassDataBase
    {

        public abstract void Add(MatrixPassDataBase operand_b);
    }
}
