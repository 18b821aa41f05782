using System;
using System.Data;

namespace PantheonSync.Common.Helpers
{
    public static class DataTableHelper
    {
        /// <summary>
        ///     This method converts the given column from Base64 strings to byte arrays
        /// </summary>
        /// <param name="table">Table that will be modified</param>
        /// <param name="columnName">Name of the column</param>
        /// <returns>true on success, false if failed</returns>
        public static bool ChangeColumnFromStringToByteArray(DataTable table, string columnName)
        {
            if (!table.Columns.Contains(columnName)) return false;

            if (table.Columns[columnName].DataType == typeof(byte[]))
                return true;

            // The temporary name lets the byte column sit beside the string column until every row
            // converts; it must not already exist in the table.
            var newColumnName = "ttCName_" + columnName;
            var newColumn = new DataColumn(newColumnName, typeof(byte[]));
            try
            {
                table.Columns.Add(newColumn);

                foreach (DataRow dataRow in table.Rows)
                    dataRow[newColumnName] = Convert.FromBase64String(dataRow[columnName].ToString());

                // Removing the original before renaming avoids a duplicate column name.
                table.Columns.Remove(columnName);
                newColumn.ColumnName = columnName;
            }
            catch (Exception)
            {
                // A null cell becomes an empty string and converts to an empty array, but
                // malformed Base64 throws FormatException here. The half-filled temporary
                // column is taken out again, so a later call can add it anew.
                if (newColumn.Table == table)
                    table.Columns.Remove(newColumn);
                return false;
            }

            return true;
        }
    }
}
