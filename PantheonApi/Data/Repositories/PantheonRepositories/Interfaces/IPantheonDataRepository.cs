using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PantheonApi.Contracts.DataContracts;

namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// The row reads and writes the synchronization makes on either side, local or central.
    /// </summary>
    public interface IPantheonDataRepository
    {
        /// <summary>
        /// The selected columns of the rows whose version column lies after from and up to to,
        /// ordered by orderByColumnName, skipping skip rows and taking take.
        /// </summary>
        Task<DataTable> GetDataAsync(string tableName, IEnumerable<string> selectColumnNames, string orderByColumnName,
            string versionColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take);

        /// <summary>
        /// The selected columns of the rows with the given keys.
        /// </summary>
        Task<DataTable> GetByPrimaryKeyAsync(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues, IEnumerable<string> selectColumnNames);

        /// <summary>
        /// Inserts every row of data; returns the rows inserted.
        /// </summary>
        Task<int> InsertAsync(int deviceId, string tableName, DataTable data, bool disableTriggerChecks);

        /// <summary>
        /// Updates the rows matched on the key columns of the definition; returns the rows affected.
        /// </summary>
        Task<int> UpdateAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks);
    }
}
