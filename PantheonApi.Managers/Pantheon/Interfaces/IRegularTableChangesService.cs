using System;
using System.Threading.Tasks;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Moves the changed rows of a table between the two databases.
    /// </summary>
    public interface IRegularTableChangesService
    {
        /// <summary>
        /// Moves the rows whose version lies after from and up to to, in the direction, central rows
        /// limited by the table's select query; returns the rows moved.
        /// </summary>
        Task<int> TransferChangesAsync(TableSyncConfiguration table, SyncDirection direction, SelectQueryData selectQueryData, DateTime from, DateTime to);
    }
}
