/*
 * Plain data for one table node: its name, filter flag, and primary and foreign key definitions.
 */
using PantheonApi.Contracts.DataContracts;
using System.Collections.Generic;

namespace PantheonSync.DependencyGraphGenerator
{
    public class TableDependencyGraphNodeData
	{		
		public bool IsFiltered { get; set; }
		public string TableName { get; set; }
		public PrimaryKeyDefinitionData PrimaryKeyDefinition { get; set; }
		/// <summary>
		/// Nothing here creates this dictionary, so it stays null until a caller assigns it.
		/// </summary>
		public Dictionary<string, ForeignKeyDefinitionData> ForeignKeyDefinitions { get; set; }
	}
}
