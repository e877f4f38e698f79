/*
 * Parses CSV bytes into a grid of floats addressed by integer row and column keys. The first line
 * supplies the column keys in its cells after the first. Every later line starts with its row key,
 * followed by one value per column. Key lookups map keys to positions with IndexOf before reading
 * the grid, while address lookups go through CSVUtility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Valrarel.Utilities;

namespace Valrarel.Data
{

    public class CSVTable
    {
        /// <summary>
        /// Row keys in file order; position i matches the data row table_[i].
        /// </summary>
        private List<int> rows_key_;
        private List<int> columns_key_;
        /// <summary>
        /// Data rows only, without the leading key cell; after a clean load each inner list has
        /// pColumnsCount entries.
        /// </summary>
        private List<List<float>> table_;

        public int pRowsCount { get { return rows_key_.Count; } }
        public int pColumnsCount { get { return columns_key_.Count; } }

        public CSVTable ()
        {            
            rows_key_ = new List<int> ( );
            columns_key_ = new List<int> ( );
            table_ = new List<List<float>> ( );
        }

        public void FetchFromAsset ( TextAsset csv_file_asset )
        {
            table_.Clear ( );
            rows_key_.Clear ( );
            columns_key_.Clear ( );

            try
            {
                System.IO.Stream stream = new System.IO.MemoryStream ( csv_file_asset.bytes );
                using ( System.IO.StreamReader reader = new System.IO.StreamReader ( stream ) )
                {
                    // -1 while reading the header line, then the zero-based data row number, which
                    // is also used in the mismatch error message.
                    int row = -1;
                    while (reader.EndOfStream == false)
                    {
                        string line = reader.ReadLine ( );

                        string[] values = line.Split ( ',' );
                        List<float> processed_line = new List<float> ( values.Length - 1);

                        int row_key = -1;
                        for ( int i = 0; i < values.Length; i++ )
                        {
                            string raw = values[i].Trim ( );
                            if ( i == 0 )
                            {
                                // The first cell is the row key; on the header line it is parsed
                                // too but then discarded. A non-integer here throws, and the outer
                                // catch ends the whole load.
                                row_key = int.Parse ( raw );
                            }
                            else
                            {
                                float value;
                                // Unparseable value cells become 0 with a warning instead of
                                // failing the load, and this applies to header cells as well, so a
                                // bad header cell yields column key 0.
                                try
                                {
                                    value = float.Parse ( raw, CultureInfo.InvariantCulture );
                                }
                                catch
                                {
                                    Debug.LogWarning ( "Value '" + raw + "' in '" + csv_file_asset.name + "' is not a number, using 0" );
                                    value = 0;
                                }

                                processed_line.Add ( value );
                            }
                        }

                        // Every data row must have as many values as the header has column keys; a
                        // mismatch throws, and the outer catch stops loading while keeping the
                        // rows already added.
                        if (row >= 0 && processed_line.Count != columns_key_.Count)
                        {
                            string error_text = "Row #" + row + " columns doesn't match!";
                            throw new Exception ( error_text );
                        }

                        if ( row == -1 )
                        {
                            for ( int i = 0; i < processed_line.Count; i++ )
                            {
                                // Header cells are parsed as floats and truncated to int keys,
                                // e.g. 2.7 becomes key 2.
                                columns_key_.Add ( (int)processed_line[i] );
                            }
                        }
                        else
                        {
                            rows_key_.Add ( row_key );
                            table_.Add ( processed_line );
                        }

                        row++;
                    }
                }
            }
            catch 
            {             
                // The error is logged and swallowed, so callers see no exception and get whatever
                // keys and rows were added before the failure.
                Debug.LogError ( "There was a problem loading from '" + csv_file_asset.name + "'");
            }
        }

        /// <summary>
        /// Returns -1 for an unknown key; if keys repeat, the first match wins.
        /// </summary>
        public int RowKeyToIndex ( int row_key )
        {
            return rows_key_.IndexOf ( row_key );
        }

        /// <summary>
        /// Returns -1 for an index at or past the end of the key list.
        /// </summary>
        public int RowIndexToKey ( int row_index )
        {
            if (row_index < rows_key_.Count)
            {
                return rows_key_[row_index];
            }

            return -1;
        }

        public int ColumnKeyToIndex ( int column_key )
        {
            return columns_key_.IndexOf(column_key);
        }

        public int ColumnIndexToKey ( int column_index )
        {
            if (column_index < columns_key_.Count)
            {
                return columns_key_[column_index];
            }

            return -1;
        }

        public float GetItemByKey ( int column_key, int row_key )
        {            
            int row_index = RowKeyToIndex ( row_key );
            int column_index = ColumnKeyToIndex ( column_key );
            // Either key missing makes the address invalid; the message prints the row key first
            // even though the parameters take the column first.
            if ( row_index == -1 || column_index == -1 )
            {
                throw new Exception ( "Incorrect csv node address: [" + row_key + ", " + column_key + "]" );
            }

            return GetItemByIndex ( column_index, row_index );
        }

        /// <summary>
        /// Takes the column first although the grid is stored row first; there is no bounds check,
        /// so out-of-range indices throw from the list indexer.
        /// </summary>
        public float GetItemByIndex ( int column_index, int row_index )
        {
            return table_[row_index][column_index];
        }

        public float GetItemByAddress ( char column_address, int row_address )
        {
            int row_index, column_index;
            CSVUtility.GetNodeIndex ( column_address, row_address, out column_index, out row_index );
            return GetItemByIndex ( column_index, row_index );
        }
    }
}
