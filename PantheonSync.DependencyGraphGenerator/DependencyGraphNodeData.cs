/*
 * Carries the data for one table in the dependency graph: two filter flags, lists of column value
 * filters, referenced-table filters and foreign keys, and the table's sync configuration, which is
 * supplied at construction.
 */
using System.Collections.Generic;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;

namespace PantheonSync.DependencyGraphGenerator
{
    public class DependencyGraphNodeData
	{
		public DependencyGraphNodeData(TableSyncConfiguration tableConfiguration)
		{
			// The three lists start empty, so callers can add to them without first checking for
			// null.
			ColumnValueFilters = new List<ColumnValueFilterData>();
			ReferenceTableFilters = new List<ReferencedTableFilterData>();
			ForeignKeys = new List<ForeignKeyData>();
			TableConfiguration = tableConfiguration;
		}

	    public bool IsFiltered { get; set; }
	    public bool HasFilteredAncestors { get; set; }
		public List<ColumnValueFilterData> ColumnValueFilters { get; set; }
		public List<ReferencedTableFilterData> ReferenceTableFilters { get; set; }
		public List<ForeignKeyData> ForeignKeys { get; set; }
		public TableSyncConfiguration TableConfiguration { get; set; }
	}
}
