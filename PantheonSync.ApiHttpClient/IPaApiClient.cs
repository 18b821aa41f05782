/*
 * Declares the asynchronous operations a caller uses to read, insert, update and delete rows in
 * tables named by string, and to fetch table filters and sync configuration. Reads return rows as
 * a DataTable, or a DataSet for key values, with chosen columns. Ranged reads take a
 * DateTimeOffset window plus skip and take for paging. Writes return an int.
 */
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PantheonSync.ApiHttpClient
{
    public interface IPaApiClient
    {
        Task<int> DeleteAsyncNEW(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues);
        Task<DataTable> GetByAnQIds(string tableName, IEnumerable<int> anQIds, IEnumerable<string> columnNames);
        Task<DataTable> GetByPrimaryKeyAsyncNEW(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues, IEnumerable<string> selectColumnNames);
        /// <summary>
        /// The from/to window is compared against the column named by versionColumnName, and skip
        /// and take page through the ordered result.
        /// </summary>
        Task<DataTable> GetDataAsyncNEW(string tableName, IEnumerable<string> selectColumnNames, string orderByColumnName, string versionColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take);
        /// <summary>
        /// This has the same parameters as GetDataAsyncNEW, plus a SelectQueryData argument.
        /// </summary>
        Task<DataTable> GetDataAsyncNEW_WithSelectQuery(string tableName, IEnumerable<string> columnNames, string orderByColumnName, string dateCompareColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take, SelectQueryData selectQueryData);
        Task<DataSet> GetKeyValues(string tableName, string identityColumnName, string dateCompareColumnName, PrimaryKeyDefinitionData primaryKeyDefinition, DateTimeOffset from, DateTimeOffset to);
        Task<TableFilters> GetTableFiltersAsync();
        Task<TablesSyncConfiguration> GetTablesConfigurationAsync();
        Task<int> InsertAsyncNEW(string tableName, DataTable data, bool disableTriggerChecks);
        /// <summary>
        /// Unlike InsertAsyncNEW, the update methods take a deviceId and a primary-key definition.
        /// </summary>
        Task<int> UpdateAsyncNEW(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks);
        Task<int> UpdateByAnqidAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks);
        /// <summary>
        /// The from parameter here is a DateTime, not the DateTimeOffset that the read methods
        /// take.
        /// </summary>
        Task<int> UpdatePrimaryKeysAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, DateTime from);
        Task<int> UpdatePrimaryKeysByAnqidAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, DateTime from);
    }
}
