/*
 * Spreadsheet-style node addresses of a CSV table (Eg, 'B2', 'CD5') to and from the table's data indexes.
 * As the file shows in a spreadsheet, column A holds the row keys and row 1 the column keys,
 * so data column #0 is column 'B' and data row #0 is row 2.
 */
using System.Text;

namespace Valrarel.Utilities
{
    public static class CSVUtility
    {
        #region Constants
        // Spreadsheet columns before the first data column (the row keys column)
        private const int kColumnAddressOffset = 1;
        // Spreadsheet rows before the first data row (the column keys row), plus one since rows are counted from 1
        private const int kRowAddressOffset = 2;
        #endregion

        #region Address to index
        /// <summary>
        /// Tries to get the data column and row indexes of the given node address (Eg, 'B2' => 0, 0)
        /// </summary>
        public static bool TryGetNodeIndex(string node_address, out int column_index, out int row_index)
        {
            column_index = -1;
            row_index = -1;
            if (string.IsNullOrEmpty(node_address))
            {
                return false;
            }

            string address = node_address.Trim().ToUpperInvariant();
            int column_number = 0;
            int position = 0;
            for (; position < address.Length && address[position] >= 'A' && address[position] <= 'Z'; ++position)
            {
                column_number = column_number * 26 + (address[position] - 'A' + 1);
            }

            int row_address;
            if (position == 0 || position == address.Length || !int.TryParse(address.Substring(position), out row_address))
            {
                return false;
            }

            column_index = column_number - 1 - kColumnAddressOffset;
            row_index = row_address - kRowAddressOffset;
            return column_index >= 0 && row_index >= 0;
        }

        /// <summary>
        /// Gets the data column and row indexes of the given column letter and row number (Eg, 'B', 2 => 0, 0)
        /// </summary>
        public static void GetNodeIndex(char column_address, int row_address, out int column_index, out int row_index)
        {
            column_index = char.ToUpperInvariant(column_address) - 'A' - kColumnAddressOffset;
            row_index = row_address - kRowAddressOffset;
        }
        #endregion

        #region Index to address
        /// <summary>
        /// Returns the node address of the given data column and row indexes (Eg, 0, 0 => 'B2')
        /// </summary>
        public static string GetNodeAddress(int column_index, int row_index)
        {
            return GetNodeColumnAddress(column_index) + GetNodeRowAddress(row_index);
        }

        /// <summary>
        /// Returns the spreadsheet row number of the given data row index (Eg, 0 => 2)
        /// </summary>
        public static int GetNodeRowAddress(int row_index)
        {
            return row_index + kRowAddressOffset;
        }

        /// <summary>
        /// Returns the spreadsheet column letters of the given data column index (Eg, 0 => 'B', 25 => 'AA')
        /// </summary>
        public static string GetNodeColumnAddress(int column_index)
        {
            StringBuilder letters = new StringBuilder();
            for (int column_number = column_index + 1 + kColumnAddressOffset; column_number > 0; column_number = (column_number - 1) / 26)
            {
                letters.Insert(0, (char)('A' + (column_number - 1) % 26));
            }

            return letters.ToString();
        }
        #endregion
    }
}
