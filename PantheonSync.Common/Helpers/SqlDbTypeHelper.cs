/*
 * Maps a SqlDbType to the .NET type for its values by lookup in one fixed static table; any type
 * outside it throws ArgumentException rather than falling back.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PantheonSync.Common.Helpers
{
    public static class SqlDbTypeHelper
    {
        /// <summary>
        /// The four character kinds all give string, and DateTime and DateTime2 both give DateTime,
        /// so the map cannot be reversed.
        /// </summary>
        private static readonly Dictionary<SqlDbType, Type> SqlTypeToTypeMap = new Dictionary<SqlDbType, Type>
        {
            { SqlDbType.Char, typeof(string) },
            { SqlDbType.VarChar, typeof(string) },
            { SqlDbType.NChar, typeof(string) },
            { SqlDbType.NVarChar, typeof(string) },
            { SqlDbType.Int, typeof(int) },
            { SqlDbType.DateTime, typeof(DateTime) },
            { SqlDbType.DateTime2, typeof(DateTime) },
            { SqlDbType.DateTimeOffset, typeof(DateTimeOffset) },
            { SqlDbType.Decimal, typeof(decimal) }
        };

        /// <summary>
        ///     This method translates SqlDbType into suitable .Net data type
        /// </summary>
        public static Type SqlDbTypeToType(SqlDbType type)
        {
            if (SqlTypeToTypeMap.ContainsKey(type))
                return SqlTypeToTypeMap[type];

            // Bit, for example, reaches here.
            throw new ArgumentException($"_sqlDbTypeToType: Unknown SqlDbType {type}");
        }
    }
}
