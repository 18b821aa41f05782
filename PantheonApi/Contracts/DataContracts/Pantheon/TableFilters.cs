using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The row filters that apply to a till.
    /// </summary>
    public class TableFilters
    {
        public List<ColumnValueFilterData> ColumnValueFilters { get; set; }
        public List<ReferencedTableFilterData> ReferencedTableFilters { get; set; }
    }
}
