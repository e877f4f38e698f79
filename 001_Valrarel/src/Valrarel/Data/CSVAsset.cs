/*
 * Wraps an imported CSV text asset as a lazily parsed CSVTable of floats, with lookups by key, by
 * index and by address. Each public query first calls CheckCache, which parses the asset on
 * demand, and throws "No table loaded!" when no asset is assigned. Editor validation drops the
 * cache so the next query reparses. ResetCache does the same and also notifies OnTableInvalidate
 * listeners.
 */
using System;
using UnityEngine;
using Valrarel.Inspector;
using Valrarel.Utilities;

namespace Valrarel.Data
{
    public class CSVAsset : ScriptableObject
    {
        [SerializeField]
        private TextAsset csv_file_asset_;

        /// <summary>
        /// Parsed table; null until the first query or after invalidation, then rebuilt from
        /// csv_file_asset_ by UpdateCache.
        /// </summary>
        private CSVTable cached_table_;

        public event CSVAssetDelegate OnTableInvalidate;

        private void UpdateCache ()
        {
            if (csv_file_asset_ != null)
            {
                if (cached_table_ == null)
                {
                    cached_table_ = new CSVTable ( );
                }

                // An existing table instance is reused, since FetchFromAsset clears its own lists
                // before reparsing.
                cached_table_.FetchFromAsset ( csv_file_asset_ );
            }
            else
            {
                cached_table_ = null;
            }
        }

        /// <summary>
        /// True only when a table exists after an on-demand parse attempt; a parse error is logged
        /// inside FetchFromAsset and still leaves a non-null, possibly partial table.
        /// </summary>
        private bool CheckCache ()
        {
            if (cached_table_ == null)
            {
                UpdateCache ( );
            }

            return cached_table_ != null;
        }

        public void ResetCache ()
        {            
            cached_table_ = null;
            RaiseOnTableInvalidate ( );
        }

        private void RaiseOnTableInvalidate ()
        {
            if (OnTableInvalidate != null)
            {
                OnTableInvalidate ( this );
            }
        }

        /// <summary>
        /// Unity calls this when the asset's serialized fields change in the editor; clearing the
        /// cache makes the next query reparse, but unlike ResetCache it raises no OnTableInvalidate
        /// event.
        /// </summary>
        private void OnValidate ()
        {
            cached_table_ = null;
        }

        public float GetItemByKey ( int column_key, int row_key )
        {
            if (CheckCache ( ))
            {
                return cached_table_.GetItemByKey ( column_key, row_key );
            }

            throw new Exception ( "No table loaded!" );
        }

        public float GetItemByIndex ( int column_index, int row_index )
        {
            if (CheckCache ( ))
            {
                return cached_table_.GetItemByIndex ( column_index, row_index );
            }

            throw new Exception ( "No table loaded!" );
        }

        public float GetItemByAddress ( char column_address, int row_address )
        {
            if (CheckCache ( ))
            {
                return cached_table_.GetItemByAddress ( column_address, row_address );
            }

            throw new Exception ( "No table loaded!" );
        }

        /// <summary>
        /// Turns an address string into row and column keys through indices from
        /// CSVUtility.TryGetNodeIndex. Both keys are -1 and the result is false when no table is
        /// loaded or the address is not recognised. It is also false when an index lies past the
        /// end, because the index-to-key lookups then return -1.
        /// </summary>
        public bool TryGetNodeKey(string node_address, out int node_row_key, out int node_column_key)
	    {
            int node_row_index, node_column_index;            
            if (CheckCache() && CSVUtility.TryGetNodeIndex ( node_address, out node_column_index, out node_row_index ) )
            {
                node_row_key = cached_table_.RowIndexToKey ( node_row_index );
                node_column_key = cached_table_.ColumnIndexToKey ( node_column_index );
                return node_row_key >= 0 && node_column_key >= 0;
            }

            node_column_key = -1;
            node_row_key = -1;
            return false;
        }
        

	    /// <summary>
	    /// Reverse direction of TryGetNodeKey: keys are mapped to indices with IndexOf, so an
	    /// unknown key reaches CSVUtility as -1.
	    /// </summary>
	    public string GetNodeAddress ( int node_row_key,int node_column_key)
	    {
            if (!CheckCache ( ))
            {
                throw new Exception ( "No table loaded!" );
            }
	        return CSVUtility.GetNodeAddress ( cached_table_.ColumnKeyToIndex ( node_column_key ), cached_table_.RowKeyToIndex ( node_row_key ) );
	    }

	    public int GetNodeRowAddress ( int node_row_key )
	    {
            if (!CheckCache ( ))
            {
                throw new Exception ( "No table loaded!" );
            }
	        return CSVUtility.GetNodeRowAddress ( cached_table_.RowKeyToIndex ( node_row_key ) );
	    }

	    public string GetNodeColumnAddress ( int node_column_key )
	    {
            if (!CheckCache ( ))
            {
                throw new Exception ( "No table loaded!" );
            }
	        return CSVUtility.GetNodeColumnAddress ( cached_table_.ColumnKeyToIndex ( node_column_key ) );
	    }
    }
}
