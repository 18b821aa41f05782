using Dapper;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PantheonSync.DependencyGraphGenerator
{
    /// <summary>
    /// A graph contains all table sync metadata along with the releationship of the metadata within the graph.
    /// Table metadata is stored within a directed acyclic graph structure with each node on the graph
    /// representing a table that needs to be synced.  Edges between the tables represent the sequence in which 
    /// the tables need to be synced.  As an example, tPA_Client can be synced without prerequisite so it is
    /// stored as a root node.  Its data attribute will be set to the table sync metadata.  tSA_Client depends upon
    /// tPA_Client so tPA_Client and tSA_Client will be linked by a single edge and its data attribute will be set
    /// to the table sync metadata.  This pattern will continue for all tables where tiers of tables are built out
    /// based on the tables' dependencies.
    /// 
    /// Although not noted within the code, each node has "parents" which are the prerequiste nodes and "children"
    /// which are nodes dependant upon the node.
    /// </summary>
    public class DependencyGraph
    {
        /// <summary>
        /// A dictionary of all nodes within the graph with the key being the node key and the value being 
        /// the node itself.
        /// </summary>
        private Dictionary<string, GraphNode<DependencyGraphNodeData>> Nodes { get; set; }

        /// <summary>
        /// A list of node keys that represent the root nodes within the graph; that is, nodes without prerequisites.
        /// Root nodes represent tables that may be synced without a dependency on any other table as they have
        /// no foreign keys to resolve first.
        /// </summary>
        private List<string> RootNodeKeys { get; set; }

        /// <summary>
        /// Constructor for the DependencyGraph class
        /// </summary>
        public DependencyGraph()
        {
            Nodes = new Dictionary<string, GraphNode<DependencyGraphNodeData>>();
            RootNodeKeys = new List<string>();
            FilteredDependencyLists = new Dictionary<string, List<string>>();
            FilteredDependencyPairs = new HashSet<string>();
            DependencyPairs = new HashSet<string>();
            ColumnValueFilters = new Dictionary<string, List<ColumnValueFilterData>>();
            ReferenceTableFilters = new Dictionary<string, List<ReferencedTableFilterData>>();
            SelectQueries = new Dictionary<string, string>();
            FilteredSelectQueryParameters = new Dictionary<string, DynamicParameters>();
            SelectQueriesData = new Dictionary<string, SelectQueryData>();
        }

        /// <summary>
        /// Retrieves all node keys within the dependency graph
        /// </summary>
        /// <returns>Node keys within the dependency graph as an enumeration</returns>
        public IEnumerable<string> GetAllNodeKeys()
        {
            // Get a copy of the keys
            return Nodes.Keys.ToArray();
        }

        /// <summary>
        /// Adds a dependency graph node.  If the added node depends upon another dependency graph tablenode, add the
        /// parents and children attributes so a relationship may be formed between the nodes.
        /// </summary>
        /// <param name="nodeKey">The node key which is also the table name</param>
        /// <param name="tableConfiguration">The table sync configuration for the table</param>
        public void AddNodeData(string nodeKey, TableSyncConfiguration tableConfiguration)
        {
            // A null or whitespace-only prerequisite string is treated as empty, which makes the
            // node a root.
            var prerequisites = "";
            if (!string.IsNullOrWhiteSpace(tableConfiguration.Prerequisites))
            {
                prerequisites = tableConfiguration.Prerequisites;
            }
            // Line breaks are stripped before splitting so a prerequisite list spread over several
            // lines joins into one comma list. Entries are trimmed, so "tPA_Client, tSA_Client"
            // names tSA_Client. Empty entries from ",," or a trailing comma are dropped.
            var parents = prerequisites.Replace(Environment.NewLine, "").Replace("\r", "").Replace("\n", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(parent => parent.Trim()).ToArray();

            // The duplicate check runs before anything is added, so a rejected key leaves the
            // graph unchanged.
            if (Nodes.ContainsKey(nodeKey))
            {
                throw new ArgumentException("Duplicate node key!");
            }

            var node = new GraphNode<DependencyGraphNodeData>(nodeKey, new DependencyGraphNodeData(tableConfiguration));

            if (!parents.Any())
            {
                RootNodeKeys.Add(nodeKey);
            }

            // Create and add new node
            Nodes.Add(nodeKey, node);

            // Bind the new node with all of its prerequisites
            foreach (var parent in parents)
            {
                // Prerequisites must already be in the graph, so tables have to be added in
                // dependency order, parents first. That order also rules out cycles, because a
                // node can never name a table added after it.
                if (!Nodes.ContainsKey(parent))
                {
                    throw new ArgumentException($"Invalid prerequisite {parent} for the node {nodeKey}!");
                }

                GraphNode<DependencyGraphNodeData> parentNode = Nodes[parent];

                // Validate parent isn't already a parent of the node
                if (parentNode.HasChildKey(nodeKey))
                {
                    throw new ArgumentException($"Node {parentNode.Key} already has a child node {nodeKey}");
                }

                // Add the node to the list of prequisite nodes
                parentNode.AddChildKey(nodeKey);

                if (node.HasParentKey(parent))
                {
                    throw new ArgumentException($"Node {node.Key} alreday has a parent node {parent}");
                }

                node.AddParentKey(parent);
            }
        }

        /// <summary>
        /// Add a <see cref="GraphNode{DependencyGraphNodeData}"/> to the dependency graph.
        /// </summary>
        /// <param name="node">Dependency graph node to add to the graph</param>
        private void AddNode(GraphNode<DependencyGraphNodeData> node)
        {
            // Create and add new node
            Nodes.Add(node.Key, node);
        }

        /// <summary>
        /// Retrieves node data by node key
        /// </summary>
        /// <param name="nodeKey">Node key</param>
        /// <returns>Node data</returns>
        public DependencyGraphNodeData GetNodeData(string nodeKey)
        {
            return Nodes[nodeKey].Data;
        }

        /// <summary>
        /// Dictionary of column value filters indexed by the filter's source table name
        /// </summary>
        public Dictionary<string, List<ColumnValueFilterData>> ColumnValueFilters { get; private set; }

        /// <summary>
        /// Dictionary of reference table filter indexed by the source table name
        /// </summary>
        public Dictionary<string, List<ReferencedTableFilterData>> ReferenceTableFilters { get; private set; }

        /// <summary>
        /// Dictionary of select queries indexed by the node keys
        /// </summary>
        public Dictionary<string, string> SelectQueries { get; set; }

        /// <summary>
        /// Dictionary of SQL statement parameters indexed by the node key
        /// </summary>
        public Dictionary<string, DynamicParameters> FilteredSelectQueryParameters { get; set; }

        /// <summary>
        /// Dictionary of select query data indexed by node key
        /// </summary>
        public Dictionary<string, SelectQueryData> SelectQueriesData { get; set; }

        /// <summary>
        /// Dictionary of filtered dependencies logically organized as a tree.
        /// Keys represent the starting node key and the value for each keys represent
        /// a chain of dependencies relative to the key.
        /// </summary>
        public Dictionary<string, List<string>> FilteredDependencyLists { get; private set; }

        /// <summary>
        /// A HashSet with containing entries of each dependency relationship known between
        /// filtered nodes within the graph
        /// </summary>
        public HashSet<string> FilteredDependencyPairs { get; private set; }

        /// <summary>
        /// A HashSet with containing entries of each dependency relationship known between all nodes within the graph
        /// </summary>
        public HashSet<string> DependencyPairs { get; private set; }

        /// <summary>
        /// Loads all dependencies found within the dependency graph
        /// </summary>
        public void LoadDependencies()
        {
            // Pair strings read "child -> parent". Duplicates are ignored because the set keeps
            // each pair once.
            foreach (KeyValuePair<string, GraphNode<DependencyGraphNodeData>> node in Nodes)
            {
                _loadAllNodeDependencyLinks(node.Key);
            }

            // This pass reads HasFilteredAncestors, so SetHasFilteredAncestorStatuses must run
            // first. Otherwise only directly filtered nodes get chains.
            foreach (KeyValuePair<string, GraphNode<DependencyGraphNodeData>> node in Nodes)
            {
                if (node.Value.Data.IsFiltered || node.Value.Data.HasFilteredAncestors)
                {
                    _loadNodeDependencies(node.Key, node.Key, new StringBuilder());
                }
            }
        }

        /// <summary>
        /// Analyzes all node dependencies within the graph and updates the HasFilteredAncestor attribute
        /// in the node's metadata with true or false based on whether or not any of the parents are filtered.
        /// </summary>
        public void SetHasFilteredAncestorStatuses()
        {
            // The walk starts only from roots. Every node is reachable from a root because
            // prerequisites must exist when a node is added.
            foreach (string key in RootNodeKeys)
            {
                _setHasFilteredAncestorStatuses(key, false);
            }
        }

        /// <summary>
        /// Loads all dependencies for a given node within the graph
        /// </summary>
        /// <param name="nodeKey">Node key for the starting node that will serve as the point for the next dependencies</param>
        private void _loadAllNodeDependencyLinks(string nodeKey)
        {
            var parentKeys = Nodes[nodeKey].GetParentKeys();

            if (parentKeys == null || !parentKeys.Any())
            {
                return;
            }

            foreach (var parentKey in parentKeys)
            {
                var dependencyPair = $"{nodeKey} -> {parentKey}";
                if (!DependencyPairs.Contains(dependencyPair))
                {
                    DependencyPairs.Add(dependencyPair);
                }

                // The walk recurses into every ancestor without remembering visited nodes. In a
                // diamond-shaped graph shared ancestors are walked once per path. The HashSet
                // keeps the output free of duplicates, but the work grows with the number of
                // paths.
                _loadAllNodeDependencyLinks(parentKey);
            }
        }

        /// <summary>
        /// Identifies, organizes and stores all dependencies found within the graph for nodes that are filtered or have a parent that is filtered.
        /// </summary>
        /// <param name="nodeKey">The node key of the node to start with when building the dependency chains</param>
        /// <param name="rootKey">The node key for the root of the dependency chain of a filtered node to the most remote ancestor</param>
        /// <param name="dependencyChainBuilder">A StringBuilder object used to build the dependency chain for filtered relationships</param>
        private void _loadNodeDependencies(string nodeKey, string rootKey, StringBuilder dependencyChainBuilder)
        {
            var parents = Nodes[nodeKey].GetParentKeys();

            // Only parents that are filtered or have filtered ancestors extend the chain. A node
            // with none of these ends the chain, and the chain is recorded under rootKey.
            if (parents.Any(pk => Nodes[pk].Data.IsFiltered || Nodes[pk].Data.HasFilteredAncestors))
            {
                foreach (var parentKey in parents.Where(pk => Nodes[pk].Data.IsFiltered || Nodes[pk].Data.HasFilteredAncestors).ToList())
                {
                    var dependencyPair = $"{rootKey} -> {parentKey}";
                    if (!FilteredDependencyPairs.Contains(dependencyPair))
                    {
                        FilteredDependencyPairs.Add(dependencyPair);
                    }

                    // Each chain step adds "key -> " and cuts just that text off the end again
                    // after recursion, so sibling branches start from the same prefix.
                    dependencyChainBuilder.Append(parentKey + " -> ");
                    _loadNodeDependencies(parentKey, rootKey, dependencyChainBuilder);                    
                    dependencyChainBuilder.Length -= (parentKey + " -> ").Length;
                }
            }
            else
            {
                // Four characters is the length of the trailing " -> " separator. A shorter
                // builder means the root itself had no filtered parents, so nothing is recorded.
                // For example, "P -> G -> " becomes "P -> G".
                if (dependencyChainBuilder.Length >= 4)
                {
                    var dependencyChain = dependencyChainBuilder.ToString();
                    dependencyChain = dependencyChain.Remove(dependencyChainBuilder.Length - 4, 4);

                    if (!FilteredDependencyLists.ContainsKey(rootKey))
                    {
                        FilteredDependencyLists[rootKey] = new List<string>();
                    }
                    FilteredDependencyLists[rootKey].Add(dependencyChain);
                }

                // This only rebinds the local parameter. The caller's builder is unchanged, so the
                // state that matters is kept by the Append and Length pair in the caller.
                dependencyChainBuilder = new StringBuilder();
            }
        }

        /// <summary>
        /// Updates the node metadata for HasFilteredAncestors to be true if the node has any ancestor that are filtered.
        /// </summary>
        /// <param name="nodeKey">The node key of the node to start analysis</param>
        /// <param name="isAncestorFiltered">
        /// Indicates if the ancestor of the node is filtered, can be set to false as a default when called from
        /// an initial root node.
        /// </param>
        private void _setHasFilteredAncestorStatuses(string nodeKey, bool isAncestorFiltered)
        {
            var node = Nodes[nodeKey];
            var children = node.GetChildKeys();
            var nodeIsFiltered = node.Data.IsFiltered;
            // The flag is ORed, so a node reached by several paths stays true once any path set
            // it. Nodes reached through several parents are visited once per path.
            node.Data.HasFilteredAncestors = node.Data.HasFilteredAncestors || isAncestorFiltered;

            foreach (string child in children)
            {
                // A child inherits the flag when this node is filtered itself or already has
                // filtered ancestors.
                var isDescendantFiltered = node.Data.HasFilteredAncestors || nodeIsFiltered;
                _setHasFilteredAncestorStatuses(child, isDescendantFiltered);
            }
        }

        /// <summary>
        /// Adds filters to the graph nodes based on the filter data provided and marks the nodes as filtered.
        /// </summary>
        /// <param name="columnValueFilters">Column value filters</param>
        /// <param name="referenceTableFilters">Reference table filters</param>
        internal void InitializeFilters(IEnumerable<ColumnValueFilterData> columnValueFilters, IEnumerable<ReferencedTableFilterData> referenceTableFilters)
        {
            foreach (var node in Nodes)
            {
                // Filters are matched to nodes by exact table name. Filters whose source table is
                // not in the graph are silently ignored.
                var cvf = columnValueFilters.Where(f => f.SourceTableName == node.Key).ToList();
                var rtf = referenceTableFilters.Where(f => f.SourceTableName == node.Key).ToList();

                // A node is marked filtered if it has a column value filter, a reference table
                // filter, or both. The filter lists are replaced, not merged, on each call.
                if (cvf.Any())
                {
                    node.Value.Data.IsFiltered = true;
                    node.Value.Data.ColumnValueFilters = cvf;
                }

                if (rtf.Any())
                {
                    node.Value.Data.IsFiltered = true;
                    node.Value.Data.ReferenceTableFilters = rtf;
                }
            }
        }

        /// <summary>
        /// Stores all foreign keys within the graph along with the foreign key constraint metadata in the graph node for
        /// future use if the node is a part of a filtered relationship chain.
        /// </summary>
        /// <param name="foreignKeys">Foreign key constraint metadata</param>
        internal void SetForeignKeys(IEnumerable<ForeignKeyData> foreignKeys)
        {
            foreach (var foreignKey in foreignKeys)
            {
                var nodeKey = foreignKey.ForeignKeyTableName;
                // Every foreign key's table must be a node in the graph, or the dictionary indexer
                // throws KeyNotFoundException.
                Nodes[nodeKey].Data.ForeignKeys.Add(foreignKey);
            }
        }

        /// <summary>
        /// Generates select queries for filtered nodes and nodes that need them
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="docType">document type</param>
        internal void GenerateSelectQueries(int deviceId, string docType)
        {
            foreach (string nodeKey in Nodes.Keys)
            {
                var node = Nodes[nodeKey];
                // Column names are trimmed and empty entries are dropped. For example, "a, b,,"
                // gives a and b.
                string[] transferColumns = node.Data.TableConfiguration.TransferColumns
                    .Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(columnName => columnName.Trim()).ToArray();
                var tableName = node.Data.TableConfiguration.TableName;

                var selectQueryData = new SelectQueryData();

                var tableAliasCounter = 1;
                // The base table always gets alias t1. Joins added for ancestors continue from t2
                // using the same counter.
                var tableAlias = $"t{tableAliasCounter++}";
                selectQueryData.TableAlias = tableAlias;

                var referencedTableAliasCounter = 1;

                var selectQueryBuilder = new StringBuilder()
                    .AppendLine("SELECT ")
                    .Append(string.Join(",", transferColumns.Select(columnName => tableAlias + "." + columnName).ToArray()));
                selectQueryData.SelectColumns.AddRange(transferColumns);

                var preSelectQueryBuilder = new StringBuilder();
                var queryExistsBuilder = new StringBuilder();
                var referenceJoinStart = 0;
                var referenceJoinLength = 0;
                var fromClauseBuilder = new StringBuilder()
                    .Append("FROM " + tableName + " " + tableAlias);
                var whereClauseBuilder = new StringBuilder();
                string whereClauseOperator = "WHERE ";

                var columnValueFilters = new Dictionary<string, List<string>>();
                var columnValueFilterClauses = new List<string>();

                var parameters = new DynamicParameters();
                var parameterCounter = 1;
                var foreignKeyTableAliases = new List<string>() { tableAlias };

                // @docType is added both as a Dapper parameter and as a char(4) SqlParameter. The
                // generated SQL references it by that name in the subqueries and in the warehouse
                // condition.
                parameters.Add("@docType", docType);
                selectQueryData.SqlParameters.Add(new SqlParameter("@docType", System.Data.SqlDbType.Char, 4) { Value = docType });

                if (node.Data.IsFiltered)
                {
                    // Create column value filters 
                    foreach (var columnValueFilterData in node.Data.ColumnValueFilters)
                    {                        
                        // Only column filters for the requested docType are used here, as on
                        // the ancestor path in _AddParentFilteredQuery.
                        if (columnValueFilterData.DocType == docType)  // only add filter clauses if the filter type matches the document type parameter
                        {
                            if (!columnValueFilters.ContainsKey(columnValueFilterData.SourceColumnName))
                            {
                                columnValueFilters.Add(columnValueFilterData.SourceColumnName, new List<string>());
                            }
                            // When the filter value is "accriteria", matched case-insensitively,
                            // the values of the Criteria list are bound as parameters inside
                            // IN (...). Any other value is bound as one parameter.
                            if(columnValueFilterData.Value.ToLower() == "accriteria")
                            {
                                columnValueFilters[columnValueFilterData.SourceColumnName].Add(tableAlias + "." + columnValueFilterData.SourceColumnName + " in (" + _AddFilterParameters(_CriteriaValues(columnValueFilterData.Criteria), ref parameterCounter, parameters, selectQueryData.SqlParameters) + ")");
                            }
                            else
                            {
                                columnValueFilters[columnValueFilterData.SourceColumnName].Add(string.Format("{0}.{1} = {2}",
                                tableAlias, columnValueFilterData.SourceColumnName, _AddFilterParameters(new[] { columnValueFilterData.Value }, ref parameterCounter, parameters, selectQueryData.SqlParameters)));
                            }
                        }
                    }

                    // Create dictionary of refenced filters, grouped by the referenced table name
                    var groupedReferenceTableFilters = new Dictionary<string, List<ReferencedTableFilterData>>();
                    foreach (var referenceTableFilter in node.Data.ReferenceTableFilters)
                    {
                        if (!groupedReferenceTableFilters.ContainsKey(referenceTableFilter.ReferencedTableName))
                        {
                            groupedReferenceTableFilters.Add(referenceTableFilter.ReferencedTableName, new List<ReferencedTableFilterData>());
                        }
                        groupedReferenceTableFilters[referenceTableFilter.ReferencedTableName].Add(referenceTableFilter);
                    }

                    // Add reference table filters (this will get appended to the generated select statement)
                    if (groupedReferenceTableFilters.Any())
                    {
                        var primaryKeyColumnNames = from kvp in node.Data.TableConfiguration.PrimaryKeyDefinition.Definition select kvp.Key;

                        var referencedTableAlias = $"ref{referencedTableAliasCounter++}";

                        var referenceTableFiltersUnions = new string[groupedReferenceTableFilters.Count];
                        var j = 0;

                        // Add each grouped filter as a union to build the resulting table join
                        foreach (var filters in groupedReferenceTableFilters)
                        {
                            // Determine if we need to join on a resultset or simply query a single table for the key matches, depending
                            // on whether or not all join keys are included in the select statement
                            bool isSimpleQuery = true;
                            // A group is "simple" only when it has fewer filters than primary key
                            // columns and every filter's source column is a primary key column.
                            // Otherwise it joins the source and referenced tables to resolve the
                            // keys. For a primary key (a,b), one filter on column a is simple,
                            // while filters on both a and b are not.
                            if (filters.Value.Count == primaryKeyColumnNames.Count())
                            {
                                isSimpleQuery = false;
                            }
                            else
                            {
                                foreach (var filter in filters.Value)
                                {
                                    if (!primaryKeyColumnNames.Contains(filter.SourceColumnName))
                                    {
                                        isSimpleQuery = false;
                                        break;
                                    }
                                }
                            }

                            if (isSimpleQuery)
                            {
                                // Just return the primary key limitation since each row needs to be returned
                                referenceTableFiltersUnions[j++] = "SELECT " + String.Join(",", primaryKeyColumnNames) + " FROM "
                                    + filters.Value.First().ReferencedTableName + " WHERE " + filters.Value.First().DocTypeColumnName + " = @docType";
                            }
                            else
                            {
                                // Return the entire set joining to do a resolution
                                var joinClauses = new string[filters.Value.Count];
                                var i = 0;
                                foreach (var filter in filters.Value)
                                {
                                    joinClauses[i++] = "S." + filter.SourceColumnName + " = R." + filter.ReferencedTableColumnName;
                                }

                                referenceTableFiltersUnions[j++] = "SELECT S." + String.Join(", S.", primaryKeyColumnNames) + " FROM "
                                    + filters.Value.First().SourceTableName + " S JOIN " +
                                    filters.Value.First().ReferencedTableName + " R ON " + String.Join(" AND ", joinClauses) + " WHERE " + filters.Value.First().DocTypeColumnName + " = @docType";
                            }
                        }

                        // The IF EXISTS wrapper produces T-SQL shaped like this: IF EXISTS(unions)
                        // BEGIN SELECT ... FROM ... JOIN (unions) WHERE ... END ELSE SELECT ...
                        // FROM ... WHERE .... The ELSE branch is the select without this join: its
                        // from clause and the where clause are added once both are complete.
                        preSelectQueryBuilder
                            .AppendLine("IF EXISTS(")
                            .AppendLine(string.Join(" UNION ALL ", referenceTableFiltersUnions))
                            .AppendLine(")")
                            .AppendLine("BEGIN");
                        queryExistsBuilder
                            .AppendLine("END")
                            .AppendLine("ELSE")
                            .AppendLine(selectQueryBuilder.ToString());
                        // The same union text is reused as a derived table joined on every primary
                        // key column, so base rows are limited to the keys the union returns.
                        referenceJoinStart = fromClauseBuilder.Length;
                        fromClauseBuilder.AppendLine().Append("JOIN (");
                        fromClauseBuilder.AppendLine(string.Join(" UNION ALL ", referenceTableFiltersUnions));

                        {
                            var primaryKeyJoinClauses = new string[primaryKeyColumnNames.Count()];
                            for (var i = 0; i < primaryKeyColumnNames.Count(); i++)
                            {
                                primaryKeyJoinClauses[i] = tableAlias + "." + primaryKeyColumnNames.ElementAt(i) + " = " + referencedTableAlias + "." + primaryKeyColumnNames.ElementAt(i);
                            }

                            fromClauseBuilder.AppendLine().Append(") " + referencedTableAlias + " ON " + string.Join(" AND ", primaryKeyJoinClauses));
                        }
                        referenceJoinLength = fromClauseBuilder.Length - referenceJoinStart;
                    }

                    if (columnValueFilters.Any())
                    {
                        foreach (var filters in columnValueFilters.Values)
                        {
                            columnValueFilterClauses.Add(string.Join(" OR ", filters));
                        }
                        // Values for the same column are joined with OR and different columns are
                        // joined with AND. For example, col1 values x and y plus col2 value z give
                        // ((t1.col1 = @p1 OR t1.col1 = @p2) AND (t1.col2 = @p3)).
                        whereClauseBuilder.Append(whereClauseOperator).Append("((")
                            .Append(string.Join(") AND (", columnValueFilterClauses)).Append("))");
                        whereClauseOperator = " AND ";
                    }
                }

                // These two tables are always limited to the warehouse issuing the docType,
                // whether or not the table is filtered. The column is unqualified, so it must
                // resolve without ambiguity against the joined tables.
                if(tableName.Equals("tHE_SetItemPriceForWrh") || tableName.Equals("tHE_Stock"))
                {
                    whereClauseBuilder.Append(whereClauseOperator).Append(" acWarehouse = (select acIssuer from tPA_SetDocType where acDocType = @docType)");
                    whereClauseOperator = " AND ";
                }

                // Each parent goes in the callee's nodeKey slot, with this node as its child.
                if (node.Data.HasFilteredAncestors)
                {
                    foreach (var parentKey in node.GetParentKeys())
                    {
                        _AddParentFilteredQuery(ref tableAliasCounter, ref parameterCounter, ref referencedTableAliasCounter,
                            ref parameters, selectQueryData.SqlParameters, ref whereClauseOperator, nodeKey, parentKey, foreignKeyTableAliases,
                            fromClauseBuilder, whereClauseBuilder, docType);
                    }
                }

                // Both branches of an IF EXISTS take the where clause. The ELSE branch keeps every
                // join but the reference filter's, as the where clause may name the ancestors' aliases.
                if (queryExistsBuilder.Length > 0)
                {
                    queryExistsBuilder.AppendLine(fromClauseBuilder.ToString().Remove(referenceJoinStart, referenceJoinLength)).Append(whereClauseBuilder);
                }

                // Each node key is added once. A second call on the same graph throws because the
                // keys already exist.
                SelectQueries.Add(nodeKey, $"{preSelectQueryBuilder}\n{selectQueryBuilder}\n{fromClauseBuilder}\n{whereClauseBuilder}\n{queryExistsBuilder}");
                selectQueryData.FromClause = fromClauseBuilder.ToString();
                selectQueryData.WhereClause = whereClauseBuilder.ToString();
                FilteredSelectQueryParameters.Add(nodeKey, parameters);
                selectQueryData.Parameters = parameters;
                SelectQueriesData.Add(nodeKey, selectQueryData);
            }
        }

        /// <summary>
        /// Adds joins, where clauses and parameter data to the to the DML to be executed for data synchronization for a table based on any filters for that 
        /// table or any of its ancestors.
        /// </summary>
        /// <param name="tableAliasCounter">A running counter to alias tables properly and prevent duplication.</param>
        /// <param name="parameterCounter">A running counter used to create parameter keys.</param>
        /// <param name="parameters">Dynamic parameter object used to hold Dapper SQL execution parameters.</param>
        /// <param name="sqlParameters">The same parameters as sent to the API.</param>
        /// <param name="whereClauseOperator">An operator to use when joining where clauses for criteria/filters.</param>
        /// <param name="childKey">Node key for the child node.</param>
        /// <param name="nodeKey">Node key for the parent node.</param>
        /// <param name="foreignKeyTableAliases">Table aliases.</param>
        /// <param name="fromClauseBuilder">From clause builder object to add joins on to.</param>
        /// <param name="whereClauseBuilder">Where clause builder object.</param>
        private void _AddParentFilteredQuery(ref int tableAliasCounter, ref int parameterCounter, ref int referencedTableAliasCounter,
            ref DynamicParameters parameters, List<SqlParameter> sqlParameters, ref string whereClauseOperator, string childKey,
            string nodeKey, IEnumerable<string> foreignKeyTableAliases, StringBuilder fromClauseBuilder,
            StringBuilder whereClauseBuilder, string docType)
        {
            // Parents that are neither filtered nor have filtered ancestors add no joins, and
            // their own ancestors are not walked.
            var node = Nodes[nodeKey];
            if (!node.Data.IsFiltered && !node.Data.HasFilteredAncestors)
            {
                return;
            }

            // Group the child's foreign keys referencing the node by constraint name
            var foreignKeys = Nodes[childKey].Data.ForeignKeys.Where(fk => fk.PrimaryKeyTableName == nodeKey).ToArray();
            var foreignKeyConsolidated = new Dictionary<string, List<ForeignKeyData>>();
            foreach (var foreignKey in foreignKeys)
            {
                if (!foreignKeyConsolidated.ContainsKey(foreignKey.ForeignKeyConstraintName))
                {
                    foreignKeyConsolidated[foreignKey.ForeignKeyConstraintName] = new List<ForeignKeyData>();
                }
                foreignKeyConsolidated[foreignKey.ForeignKeyConstraintName].Add(foreignKey);
            }

            var tableAliases = new List<string>();

            // Generate join queries that use groups of referential integrity cosntraints
            foreach (var foreignKey in foreignKeyConsolidated)
            {
                // One join to this table is added for each alias of the child table. A child that
                // was joined several times multiplies the joins at each further level.
                foreach (var foreignKeyTableAlias in foreignKeyTableAliases)
                {
                    // Aliases continue from the shared counter, so they stay unique across the
                    // whole query, such as t2, t3 and so on.
                    var tableAlias = $"t{tableAliasCounter++}";
                    tableAliases.Add(tableAlias);
                    fromClauseBuilder.AppendLine().Append($"JOIN " + node.Data.TableConfiguration.TableName + $" {tableAlias} ON ");

                    var joins = new List<string>();
                    foreach (var foreignKeyJoin in foreignKey.Value)
                    {
                        joins.Add($"{foreignKeyTableAlias}.{foreignKeyJoin.ForeignKeyColumnName} = {tableAlias}.{foreignKeyJoin.PrimaryKeyColumnName}");
                    }
                    fromClauseBuilder.Append(string.Join(" AND ", joins));

                    var columnValueFilters = new Dictionary<string, List<string>>();
                    var columnValueFilterClauses = new List<string>();
                    var referenceTableFilters = new Dictionary<string, List<ReferencedTableFilterData>>();

                    if (node.Data.IsFiltered)
                    {
                        // Add column value constraints of the requested docType, bound as on the base table
                        foreach (var columnValueFilter in node.Data.ColumnValueFilters.Where(filter => filter.DocType == docType))
                        {
                            if (!columnValueFilters.ContainsKey(columnValueFilter.SourceColumnName))
                            {
                                columnValueFilters.Add(columnValueFilter.SourceColumnName, new List<string>());
                            }

                            if (columnValueFilter.Value.ToLower() == "accriteria")
                            {
                                columnValueFilters[columnValueFilter.SourceColumnName].Add(tableAlias + "." + columnValueFilter.SourceColumnName + " in (" + _AddFilterParameters(_CriteriaValues(columnValueFilter.Criteria), ref parameterCounter, parameters, sqlParameters) + ")");
                            }
                            else
                            {
                                columnValueFilters[columnValueFilter.SourceColumnName].Add(string.Format("{0}.{1} = {2}",
                                    tableAlias, columnValueFilter.SourceColumnName, _AddFilterParameters(new[] { columnValueFilter.Value }, ref parameterCounter, parameters, sqlParameters)));
                            }
                        }

                        if (columnValueFilters.Any())
                        {
                            foreach (var filters in columnValueFilters.Values)
                            {
                                columnValueFilterClauses.Add(string.Join(" OR ", filters));
                            }
                            whereClauseBuilder.Append(whereClauseOperator).Append("((")
                                .Append(string.Join(") AND (", columnValueFilterClauses)).Append("))");
                            whereClauseOperator = " AND ";
                        }

                        // Add reference table filters and create join resultset on the identified source IDs
                        foreach (var referenceTableFilter in node.Data.ReferenceTableFilters)
                        {
                            if (!referenceTableFilters.ContainsKey(referenceTableFilter.ReferencedTableName))
                            {
                                referenceTableFilters.Add(referenceTableFilter.ReferencedTableName, new List<ReferencedTableFilterData>());
                            }
                            referenceTableFilters[referenceTableFilter.ReferencedTableName].Add(referenceTableFilter);
                        }

                        if (referenceTableFilters.Any())
                        {
                            var primaryKeyColumnNames = from kvp in node.Data.TableConfiguration.PrimaryKeyDefinition.Definition select kvp.Key;

                            var referencedTableAlias = $"ref{referencedTableAliasCounter++}";

                            // Unlike the base-table path, no IF EXISTS fallback is added here. If
                            // the union returns no rows, the inner join removes every row.
                            fromClauseBuilder.AppendLine().Append("JOIN (");

                            var referenceTableFiltersUnions = new string[referenceTableFilters.Count];
                            var j = 0;

                            // Add each grouped filter as a union to build the resulting table join
                            foreach (var filters in referenceTableFilters)
                            {
                                // Determine if we need to join on a resultset or simply query a single table for the key matches, depending
                                // on whether or not all join keys are included in the select statement
                                bool isSimpleQuery = true;
                                if (filters.Value.Count == primaryKeyColumnNames.Count())
                                {
                                    isSimpleQuery = false;
                                }
                                else
                                {
                                    foreach (var filter in filters.Value)
                                    {
                                        if (!primaryKeyColumnNames.Contains(filter.SourceColumnName))
                                        {
                                            isSimpleQuery = false;
                                            break;
                                        }
                                    }
                                }

                                if (isSimpleQuery)
                                {
                                    // Just return the primary key limitation since each row needs to be returned
                                    referenceTableFiltersUnions[j++] = "SELECT " + String.Join(",", primaryKeyColumnNames) + " FROM "
                                        + filters.Value.First().ReferencedTableName + " WHERE " + filters.Value.First().DocTypeColumnName + " = @docType";
                                }
                                else
                                {
                                    // Return the entire set joining to do a resolution
                                    var joinClauses = new string[filters.Value.Count];
                                    var i = 0;
                                    foreach (var filter in filters.Value)
                                    {
                                        joinClauses[i++] = "S." + filter.SourceColumnName + " = R." + filter.ReferencedTableColumnName;
                                    }

                                    referenceTableFiltersUnions[j++] = "SELECT S." + String.Join(", S.", primaryKeyColumnNames) + " FROM "
                                        + filters.Value.First().SourceTableName + " S JOIN " +
                                        filters.Value.First().ReferencedTableName + " R ON " + String.Join(" AND ", joinClauses) +
                                        " WHERE " + filters.Value.First().DocTypeColumnName + " = @docType";
                                }
                            }

                            fromClauseBuilder.AppendLine(string.Join(" UNION ALL ", referenceTableFiltersUnions));

                            {
                                var primaryKeyJoinClauses = new string[primaryKeyColumnNames.Count()];
                                for (var i = 0; i < primaryKeyColumnNames.Count(); i++)
                                {
                                    primaryKeyJoinClauses[i] = tableAlias + "." + primaryKeyColumnNames.ElementAt(i) + " = " + referencedTableAlias + "." + primaryKeyColumnNames.ElementAt(i);
                                }

                                fromClauseBuilder.AppendLine().Append(") " + referencedTableAlias + " ON " + string.Join(" AND ", primaryKeyJoinClauses));
                            }
                        }
                    }
                }
            }

            // Process any prerequisites of the node in question
            foreach (var key in node.GetParentKeys())
            {
                _AddParentFilteredQuery(ref tableAliasCounter, ref parameterCounter, ref referencedTableAliasCounter,
                    ref parameters, sqlParameters, ref whereClauseOperator, nodeKey, key, tableAliases,
                    fromClauseBuilder, whereClauseBuilder, docType);
            }
        }

        /// <summary>
        /// Binds each filter value to the next parameter, for Dapper and for the API.
        /// </summary>
        /// <returns>The parameter names, joined by commas.</returns>
        private static string _AddFilterParameters(IEnumerable<string> values, ref int parameterCounter,
            DynamicParameters parameters, List<SqlParameter> sqlParameters)
        {
            var names = new List<string>();
            foreach (var value in values)
            {
                var name = $"@p{parameterCounter++}";
                parameters.Add(name, value);
                sqlParameters.Add(new SqlParameter(name, SqlDbType.NVarChar, value.Length) { Value = value });
                names.Add(name);
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// The values of a criteria list such as 'I1','I2': quoted values without their quotes
        /// (a doubled quote stands for one), others as written.
        /// </summary>
        private static IEnumerable<string> _CriteriaValues(string criteria)
        {
            return Regex.Matches(criteria ?? "", @"'((?:[^']|'')*)'|[^,\s]+").Cast<Match>()
                .Select(match => match.Groups[1].Success ? match.Groups[1].Value.Replace("''", "'") : match.Value);
        }
    }
}
