using System;
using System.Collections.Generic;
using System.Linq;
using PantheonSync.Common.Enumerations;

namespace PantheonSync.Common.Helpers
{
    public static class PrimaryKeyHelper
    {
        public static PrimaryKeyType GetPrimaryKeyType(List<PrimaryKeyDefinitionJsonData> primaryKeyData)
        {
            // Fetch the types of all primary key columns and store them sorted in a list
            var primaryKeyDataTypes = primaryKeyData
                .Select(d => d.type.ToLower())
                .OrderBy(d => d)
                .ToList();

            // Count all char/varchar occurences
            var varCharCount = primaryKeyDataTypes.Count(t => t == "char" || t == "varchar");

            // Count all int occurences
            var intCount = primaryKeyDataTypes.Count(t => t == "int");

            // Count all datetime occurences
            var dateTimeCount = primaryKeyDataTypes.Count(t => t == "datetime");

            // Create a list of key type names
            var primaryKeySqlType = new List<string>();

            // Add types to list based on the number of occurences found
            for (var i = 0; i < varCharCount; i++) primaryKeySqlType.Add("CHAR");

            // Types are always emitted in CHAR, INT, DATETIME order whatever the column order, so
            // char, int and varchar give CHAR_CHAR_INT.
            for (var i = 0; i < intCount; i++) primaryKeySqlType.Add("INT");

            for (var i = 0; i < dateTimeCount; i++) primaryKeySqlType.Add("DATETIME");

            // Create a concatinated string with all types i.e. CHAR_CHAR_INT etc.
            var primaryKeyType = string.Join("_", primaryKeySqlType);

            // Convert the type string to equalevant enum
            // Types other than char, varchar, int and datetime are dropped, so an enum name must
            // exist for each count combination; an empty list gives an empty string, which fails
            // parsing.
            if (!Enum.TryParse(primaryKeyType, out PrimaryKeyType parsedKeyType))
                throw new ArgumentException($"PrimaryKeyHelper.GetPrimaryKeyType: Unsupported primary key type");

            return parsedKeyType;
        }
    }
}
