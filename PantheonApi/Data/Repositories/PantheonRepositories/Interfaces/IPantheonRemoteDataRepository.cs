using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;

namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// The central side: its data, plus the synchronization configuration and filters it holds for
    /// the till.
    /// </summary>
    public interface IPantheonRemoteDataRepository : IPantheonDataRepository
    {
        Task<TablesSyncConfiguration> GetTablesConfigurationAsync();

        Task<TableFilters> GetTableFiltersAsync();

        /// <summary>
        /// As GetDataAsync, limited further by the table's filtered select query.
        /// </summary>
        Task<DataTable> GetDataAsync_WithSelectQuery(string tableName, IEnumerable<string> columnNames, string orderByColumnName,
            string dateCompareColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take, SelectQueryData selectQueryData);
    }
}
