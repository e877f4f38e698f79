/*
 * Holds at most one data object per type family and merges any newly added data into it. It also
 * records which loader and generator types have finished, so callers can check whether their
 * dependencies are done. Lookups match by assignability, so asking for a base type returns a
 * derived instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valrarel;
namespace Priterix.LevelGeneration
{
    public class MatrixPassDataCollection
    {
        private List<MatrixPassDataBase> datas_;
        private List<Type> done_loader_types_;
        private List<Type> done_generator_types_;

        public MatrixPassDataCollection()
        {
            datas_ = new List<MatrixPassDataBase>();
            done_loader_types_ = new List<Type>();
            done_generator_types_ = new List<Type>();
        }

        /// <summary>
        /// Finds the first stored data whose type is related, in either direction, to the new
        /// data's type. The more derived of the two is kept, and the other is merged into it with
        /// Add. With Derived stored and Base added, Derived.Add(Base) is called. With Base stored
        /// and Derived added, Derived.Add(Base) is called and Derived replaces Base at the end of
        /// the list.
        /// </summary>
        public void AddData(MatrixPassDataBase matrix_pass_data)
        {
            MatrixPassDataBase data = datas_.Find((MatrixPassDataBase item) =>
            {
                Type data_type = item.GetType();
                Type new_data = matrix_pass_data.GetType();
                return data_type.IsAssignableFrom(new_data) || new_data.IsAssignableFrom(data_type);
            });
            //if container doesnt alreasy exists than add new data
            if (data == null)
            {
                datas_.Add(matrix_pass_data);
                //else if old data in container have equal or higher hierarchy than new
            }
            else
            {
                Type old_data_type = data.GetType();
                Type new_data_type = matrix_pass_data.GetType();
                // Equal types, or a new type that is a base of the old, merge into the existing
                // object, which stays in place.
                if (old_data_type == new_data_type || new_data_type.IsAssignableFrom(old_data_type))
                {
                    data.Add(matrix_pass_data);
                    //else replace old data with new
                }
                else
                {
                    // The new data first absorbs the old, then takes its place; the order of the
                    // list changes because the new data is appended.
                    matrix_pass_data.Add(data);
                    datas_.Remove(data);
                    datas_.Add(matrix_pass_data);
                }
            }
        }

        public void AddData(MatrixPassDataCollection matrix_pass_data_collection)
        {
            for (int i = 0; i < matrix_pass_data_collection.datas_.Count; i++)
            {
                AddData(matrix_pass_data_collection.datas_[i]);
            }
        }

        /// <summary>
        /// Returns false at the first required type that no stored data satisfies. Each type takes
        /// the first assignable data, and a data object shared by two types appears only once, so
        /// result can be shorter than the list of required types. A null list gives true with an
        /// empty result.
        /// </summary>
        public bool GetApplicableDatas(List<Type> required_data_types, out List<MatrixPassDataBase> result)
        {
            result = new List<MatrixPassDataBase>();
            if (required_data_types != null)
            {
                for (int i = 0; i < required_data_types.Count; i++)
                {
                    bool is_type_loaded = false;
                    for (int j = 0; j < datas_.Count; j++)
                    {
                        if (required_data_types[i].IsAssignableFrom(datas_[j].GetType()))
                        {
                            if (!result.Contains(datas_[j]))
                            {
                                result.Add(datas_[j]);
                            }
                            is_type_loaded = true;
                            break;
                        }
                    }
                    if (!is_type_loaded)
                    {
                        // can`t find required type to be loaded
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the first stored data assignable to type, or null.
        /// </summary>
        public MatrixPassDataBase GetData(Type type)
        {
            for (int i = 0; i < datas_.Count; i++)
            {
                if (type.IsAssignableFrom(datas_[i].GetType()))
                {
                    return datas_[i];
                }
            }
            return null;
        }
        static private void Loaded(List<Type> list, Type item)
        {
            list.Add(item);
        }

        /// <summary>
        /// An empty items list counts as loaded; a null one throws.
        /// </summary>
        static private bool IsLoaded(List<Type> list, List<Type> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (!list.Contains(items[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Types are appended without a duplicate check.
        /// </summary>
        public void LoaderDone(Type loader_type)
        {
            Loaded(done_loader_types_, loader_type);
        }

        public bool IsLoadersDone(List<Type> dependent_loader_types)
        {
            return IsLoaded(done_loader_types_, dependent_loader_types);
        }

        public void GeneratorDone(Type generator_type)
        {
            Loaded(done_generator_types_, generator_type);
        }

        public bool IsGeneratorsDone(List<Type> dependent_generator_types)
        {
            return IsLoaded(done_generator_types_, dependent_generator_types);
        }
    }
}
