/*
 * Organises IdentifiableAssets into a tree: each component holds its own asset list plus child
 * collection components. Queries walk the component's own assets first, then each child in order.
 * Generic queries filter by runtime type with an as-cast, so assets of other types are skipped
 * without a message. The GUID dictionary fill reports null entries and duplicate GUIDs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valrarel.Utilities;

namespace Valrarel.Data
{
    public class IdentifiableAssetCollectionComponent : MonoBehaviour
    {
        [SerializeField]
        private List<IdentifiableAsset> assets_;
        [SerializeField]
        private List<IdentifiableAssetCollectionComponent> child_collections_;

        public IdentifiableAsset GetRandomAsset ()
        {
            // Each own asset and each child collection gets an equal chance, and picking a child
            // recurses. For example, 2 assets and 1 child holding 4 assets give each own asset 1/3
            // and each child asset 1/12. With no assets and no children, the child index 0 is out
            // of range.
            int rand = UnityEngine.Random.Range ( 0, assets_.Count + child_collections_.Count );
            if ( rand < assets_.Count )
            {
                return assets_[rand];
            }
            else
            {
                return child_collections_[rand - assets_.Count].GetRandomAsset ( );
            }
        }

        private void FillTheCollection<T> (List<T> result, Predicate<T> predicate) where T : IdentifiableAsset
        {
            for ( int i = 0; i < assets_.Count; i++)
            {
                // A null entry and an asset of another type both fail the cast; only the null
                // entry is logged.
                T ident = assets_[i] as T;
                if (ident == null)
                {
                    if ( assets_[i] == null )
                    {
                        Debug.LogError ( "There's a null asset in '" + LogUtility.GetGameObjectFullName ( gameObject ) + "'");
                    }
                    continue;
                }

                // A null predicate accepts every asset of type T.
                if (predicate != null && predicate ( ident ) == false)
                {
                    continue;
                }

                result.Add ( ident );
            }
            
            // Children are always searched here, so Find and GetAll cover the whole subtree.
            for ( int i = 0; i < child_collections_.Count; i++ )
            {
                child_collections_[i].FillTheCollection ( result, predicate );
            }
        }

        /* This overload is used by IdentifiableAssetCollectionManagerComponent */
        public void FillTheCollection ( Dictionary<string, IdentifiableAsset> collection, bool recursive )
        {
            for ( int i = 0; i < assets_.Count; i++ )
            {
                IdentifiableAsset ident = assets_[i];

                if (ident == null)
                {
                    Debug.LogError ("There's a null asset in '" + LogUtility.GetGameObjectFullName ( gameObject ) + "'");
                    continue;
                }

                // The first asset with a given GUID wins; later ones are logged with both names
                // and skipped, so fill order decides which asset stays.
                if (collection.ContainsKey(ident.pGUID))
                {
                    IdentifiableAsset conflict = collection[ident.pGUID];
                    Debug.LogError ( "An asset with the same key '" + ident.pGUID + "' already exists in the collection! conflict between '" 
                        + ident.name + "' and '" + conflict.name + "'", ident );
                    continue;
                }

                collection.Add ( ident.pGUID, ident );
            }

            if ( recursive == true )
            {
                for ( int i = 0; i < child_collections_.Count; i++ )
                {
                    child_collections_[i].FillTheCollection ( collection, true );
                }
            }
        }

        public void FillTheCollection<T> (List<T> collection,bool recursive) where T : IdentifiableAsset
        {
            for ( int i = 0; i < assets_.Count; i++)
            {
                // Unlike the predicate overload, null entries are skipped here without a log
                // message.
                T ident = assets_[i] as T;
                if ( ident != null )
                {
                    collection.Add ( ident );
                }
            }
            
            if (recursive == true)
            {
                for ( int i = 0; i < child_collections_.Count; i++ )
                {
                    child_collections_[i].FillTheCollection<T> ( collection, true );
                }
            }
        }
        
        public List<T> Find<T> (Predicate<T> predicate) where T : IdentifiableAsset
        {
            List<T> result = new List<T> ( );
            FillTheCollection ( result, predicate );
            return result;
        }
        
        public List<T> GetAll<T> () where T : IdentifiableAsset
        {            
            List<T> result = new List<T> ( );
            FillTheCollection ( result, null );
            return result;
        }

        /// <summary>
        /// Visits own assets of type T, then the children depth-first; returning false from the
        /// delegate stops the whole walk, and false is returned up every level.
        /// </summary>
        public bool TraverseAll<T> (IdentifiableAssetTraverseDelegate<T> traverse_method) where T : IdentifiableAsset
        {
            for ( int i = 0; i < assets_.Count; i++ )
            {
                T ident = assets_[i] as T;

                if (ident == null)
                {
                    continue;
                }

                if (traverse_method ( ident ) == false)
                {
                    return false;
                }
            }

            for ( int i = 0; i < child_collections_.Count; i++ )
            {
                if (child_collections_[i].TraverseAll<T> ( traverse_method ) == false)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
