// Stand-in for the central PA web API: data side. Does the work of each route on the central
// database, through PantheonDataRepository where it has the operation and SQL of its own otherwise.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.ApiContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Data;
using PantheonApi.Data.Repositories.PantheonRepositories;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;
using PantheonSync.Common.Helpers;

namespace PaApiStub
{
    /// <summary>
    /// The operations behind the stand-in's routes.
    /// </summary>
    public class CentralData
    {
        /// <summary>
        /// The sample documents table that the ad hoc route reads.
        /// </summary>
        private const string DOCUMENTS_TABLE = "tHE_Move";
        private const string ANQID_COLUMN = "anQId";

        private readonly DbConnectionFactory _connectionFactory;
        private readonly PantheonDataRepository _repository;

        public CentralData(AppConfig config)
        {
            _connectionFactory = new DbConnectionFactory(config);
            _repository = new PantheonDataRepository(config);
        }

        /// <summary>
        /// Every configured table, or those of one schedule.
        /// </summary>
        public async Task<object> GetTablesConfiguration(int? scheduleId)
        {
            var sql = "SELECT acTableName, anOrdinalCode, acPrerequisites, acTransferColumns, acPrimaryKeyDefinition, acSyncDirection" +
                      " FROM tPA_SyncTableConfig" + (scheduleId == null ? "" : " WHERE anScheduleId = @p0") + " ORDER BY anOrdinalCode";
            var rows = await QueryAsync(sql, scheduleId);
            return new TablesSyncConfiguration
            {
                TablesConfiguration = rows.Rows.Cast<DataRow>().Select(row => new TableSyncConfiguration
                {
                    TableName = (string)row[0],
                    OrdinalCode = (int)row[1],
                    Prerequisites = row[2] as string,
                    TransferColumns = (string)row[3],
                    PrimaryKeyDefinition = BuildPrimaryKeyDefinition((string)row[4]),
                    SyncDirection = (SyncDirection)Enum.Parse(typeof(SyncDirection), (string)row[5])
                }).ToList()
            };
        }

        public async Task<object> GetTableFilters(int deviceId)
        {
            var columnValueFilters = await QueryAsync("SELECT acSourceTableName, acSourceColumnName, acValue, acDocType, acCriteria" +
                                                      " FROM tPA_SyncColumnValueFilter WHERE anDeviceId = @p0", deviceId);
            var referencedTableFilters = await QueryAsync("SELECT acSourceTableName, acSourceColumnName, acReferencedTableName, acReferencedTableColumnName, acDocTypeColumnName" +
                                                          " FROM tPA_SyncReferencedTableFilter WHERE anDeviceId = @p0", deviceId);
            return new TableFilters
            {
                ColumnValueFilters = columnValueFilters.Rows.Cast<DataRow>().Select(row => new ColumnValueFilterData
                {
                    SourceTableName = (string)row[0],
                    SourceColumnName = (string)row[1],
                    Value = (string)row[2],
                    DocType = row[3] as string,
                    Criteria = row[4] as string
                }).ToList(),
                ReferencedTableFilters = referencedTableFilters.Rows.Cast<DataRow>().Select(row => new ReferencedTableFilterData
                {
                    SourceTableName = (string)row[0],
                    SourceColumnName = (string)row[1],
                    ReferencedTableName = (string)row[2],
                    ReferencedTableColumnName = (string)row[3],
                    DocTypeColumnName = (string)row[4]
                }).ToList()
            };
        }

        /// <summary>
        /// A page of the rows in the window; with a select query, only the rows it selects;
        /// without a version column, every row of the table.
        /// </summary>
        public async Task<object> GetData(GetDataRequest request)
        {
            if (string.IsNullOrEmpty(request.VersionColumnName))
                return InDataSet(await QueryAsync($"SELECT {string.Join(", ", request.SelectColumnNames)} FROM {request.TableName}"));

            if (request.SelectQueryData == null)
            {
                return InDataSet(await _repository.GetDataAsync(request.TableName, request.SelectColumnNames, request.OrderByColumnName,
                    request.VersionColumnName, request.From, request.To, request.Skip, request.Take));
            }

            var query = request.SelectQueryData;
            var alias = query.TableAlias + ".";
            var where = string.IsNullOrWhiteSpace(query.WhereClause) ? "WHERE " : query.WhereClause + " AND ";
            var orderBy = request.OrderByColumnName.Split(',').Select(column => alias + column.Trim());
            var sql = $"SELECT {string.Join(", ", query.SelectColumns.Select(column => alias + column))} {query.FromClause}" +
                      $" {where}{alias}{request.VersionColumnName} > @from AND {alias}{request.VersionColumnName} <= @to" +
                      $" ORDER BY {string.Join(", ", orderBy)} OFFSET @skip ROWS FETCH NEXT @take ROWS ONLY";
            var parameters = query.SqlParameters.ToDictionary(p => p.ParameterName, p => p.Value);
            parameters["@from"] = request.From;
            parameters["@to"] = request.To;
            parameters["@skip"] = request.Skip;
            parameters["@take"] = request.Take;
            return InDataSet(await QueryAsync(sql, parameters));
        }

        public async Task<object> GetDataByPrimaryKeys(GetDataByPrimaryKeyRequest request)
        {
            return InDataSet(await _repository.GetByPrimaryKeyAsync(request.TableName, request.PrimaryKeyValues, request.SelectColumnNames));
        }

        public async Task<object> GetDataByAnQIds(GetDataByAnQIdsRequest request)
        {
            var ids = request.AnQIds.Cast<object>().ToArray();
            var condition = ids.Any() ? $"{ANQID_COLUMN} IN ({string.Join(", ", ids.Select((id, i) => "@p" + i))})" : "1 = 0";
            return InDataSet(await QueryAsync($"SELECT {string.Join(", ", request.SelectColumnNames)} FROM {request.TableName} WHERE {condition}", ids));
        }

        /// <summary>
        /// The identity and key columns of the rows whose compared column lies in the window.
        /// </summary>
        public async Task<object> GetPrimaryKeyValues(GetPrimaryKeysRequest request)
        {
            var columns = request.PrimaryKeyDefinition.Definition.Keys.ToList();
            if (!string.IsNullOrEmpty(request.IdentityColumnName))
                columns.Insert(0, request.IdentityColumnName);
            var sql = $"SELECT {string.Join(", ", columns)} FROM {request.TableName}" +
                      $" WHERE {request.DateCompareColumnName} > @p0 AND {request.DateCompareColumnName} <= @p1";
            return InDataSet(await QueryAsync(sql, request.From.LocalDateTime, request.To.LocalDateTime));
        }

        public async Task<object> GetAdHocData(string docType)
        {
            return InDataSet(await QueryAsync($"SELECT * FROM {DOCUMENTS_TABLE} WHERE acDocType = @p0", docType));
        }

        public async Task<object> Insert(InsertRequest request)
        {
            var table = request.Data.Tables.Contains(request.TableName) ? request.Data.Tables[request.TableName] : request.Data.Tables[0];
            return Processed(await _repository.InsertAsync(request.DeviceId, request.TableName, table, request.DisableTriggerChecks));
        }

        /// <summary>
        /// Inserts the DataSet's table of each named table.
        /// </summary>
        public async Task<object> InsertDocument(DocumentKeyRequest request)
        {
            var affected = 0;
            foreach (var tableName in request.TableNames.Split(',').Select(name => name.Trim()))
                affected += await _repository.InsertAsync(request.DeviceId, tableName, request.DataSet.Tables[tableName], false);
            return Processed(affected);
        }

        public async Task<object> Update(UpdateRequestContract request)
        {
            return Processed(await _repository.UpdateAsync(request.DeviceId, request.TableName, ToDefinition(request.PrimaryKeyDefinition),
                request.Data.Tables[0], request.DisableTriggerChecks));
        }

        /// <summary>
        /// Updates every other column of the row with the same anQId.
        /// </summary>
        public async Task<object> UpdateByAnQId(UpdateRequestContract request)
        {
            var table = request.Data.Tables[0];
            var columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                .Where(c => !c.Equals(ANQID_COLUMN, StringComparison.OrdinalIgnoreCase)).ToList();
            var sql = $"UPDATE {request.TableName} SET {string.Join(", ", columns.Select((c, i) => $"{c} = @p{i}"))} WHERE {ANQID_COLUMN} = @p{columns.Count}";
            var affected = 0;
            foreach (DataRow row in table.Rows)
                affected += await ExecuteAsync(sql, columns.Select(c => row[c]).Concat(new[] { row[ANQID_COLUMN] }).ToArray());
            return Processed(affected);
        }

        /// <summary>
        /// Gives each row's key the values of its key columns, finding the row by the old key values
        /// (the prefixed columns) or by its anQId, and logs each change.
        /// </summary>
        public async Task<object> UpdatePrimaryKeys(UpdatePrimaryKeysRequestContract request, bool byAnQId)
        {
            var keyColumns = request.PrimaryKeyDefinition.Definition.Keys.ToList();
            var set = string.Join(", ", keyColumns.Select((c, i) => $"{c} = @p{i}"));
            var where = byAnQId
                ? $"{ANQID_COLUMN} = @p{keyColumns.Count}"
                : string.Join(" AND ", keyColumns.Select((c, i) => $"{c} = @p{keyColumns.Count + i}"));
            var affected = 0;
            foreach (DataRow row in request.Data.Tables[0].Rows)
            {
                var newKey = keyColumns.Select(c => row[c]).ToArray();
                var oldKey = keyColumns.Select(c => row[DefaultSynchronizationValues.OLD_PRIMARY_KEY_COLUMN_PREFIX + c]).ToArray();
                var changed = await ExecuteAsync($"UPDATE {request.TableName} SET {set} WHERE {where}",
                    newKey.Concat(byAnQId ? new[] { row[ANQID_COLUMN] } : oldKey).ToArray());
                if (changed > 0)
                    await ExecuteAsync("INSERT INTO tPA_SyncKeyChangeLog (acTableName, acOldKey, acNewKey, adTimeChg) VALUES (@p0, @p1, @p2, @p3)",
                        request.TableName, KeyJson(oldKey), KeyJson(newKey), DateTime.Now);
                affected += changed;
            }
            return Processed(affected);
        }

        /// <summary>
        /// Deletes the rows with the given keys and logs each deleted key.
        /// </summary>
        public async Task<object> Delete(DeleteRequest request)
        {
            var affected = 0;
            foreach (var key in request.PrimaryKeyValues)
            {
                var columns = key.Keys.ToList();
                var deleted = await ExecuteAsync($"DELETE FROM {request.TableName} WHERE {string.Join(" AND ", columns.Select((c, i) => $"{c} = @p{i}"))}",
                    columns.Select(c => key[c]).ToArray());
                if (deleted > 0)
                    await ExecuteAsync("INSERT INTO tPA_SyncDeleteLog (acTableName, acKey, adTimeChg) VALUES (@p0, @p1, @p2)",
                        request.TableName, KeyJson(columns.Select(c => key[c])), DateTime.Now);
                affected += deleted;
            }
            return Processed(affected);
        }

        /// <summary>
        /// The key changes of the table logged within the window, as OldKey1..n and NewKey1..n.
        /// </summary>
        public async Task<object> GetKeyChanges<T>(GetPrimaryKeyModificationsRequest request) where T : new()
        {
            var rows = await QueryAsync("SELECT acOldKey, acNewKey FROM tPA_SyncKeyChangeLog WHERE UPPER(acTableName) = UPPER(@p0)" +
                                        " AND adTimeChg > @p1 AND adTimeChg <= @p2 ORDER BY adTimeChg", request.TableName, request.From, request.To);
            return rows.Rows.Cast<DataRow>().Select(row => FillKey(FillKey(new T(), "OldKey", (string)row[0]), "NewKey", (string)row[1])).ToList();
        }

        /// <summary>
        /// The keys of the table's rows deleted within the window, as Key1..n.
        /// </summary>
        public async Task<object> GetKeyDeletes<T>(GetPrimaryKeyModificationsRequest request) where T : new()
        {
            var rows = await QueryAsync("SELECT acKey FROM tPA_SyncDeleteLog WHERE UPPER(acTableName) = UPPER(@p0)" +
                                        " AND adTimeChg > @p1 AND adTimeChg <= @p2 ORDER BY adTimeChg", request.TableName, request.From, request.To);
            return rows.Rows.Cast<DataRow>().Select(row => FillKey(new T(), "Key", (string)row[0])).ToList();
        }

        /// <summary>
        /// The key definition from its JSON list of columns, typed with the helpers of Common.
        /// </summary>
        private static PrimaryKeyDefinitionData BuildPrimaryKeyDefinition(string json)
        {
            var columns = JsonConvert.DeserializeObject<List<PrimaryKeyDefinitionJsonData>>(json);
            return new PrimaryKeyDefinitionData
            {
                Definition = columns.ToDictionary(c => c.column, c =>
                {
                    var sqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), c.type, true);
                    return new PrimaryKeyColumnDefinitionData
                    {
                        ColumnName = c.column,
                        Length = int.TryParse(c.length, out var length) ? length : 0,
                        SqlDbType = sqlDbType,
                        Type = SqlDbTypeHelper.SqlDbTypeToType(sqlDbType)
                    };
                }),
                PrimaryKeyType = PrimaryKeyHelper.GetPrimaryKeyType(columns)
            };
        }

        private static PrimaryKeyDefinitionData ToDefinition(PrimaryKeyDefinitionDataContract contract)
        {
            return new PrimaryKeyDefinitionData
            {
                Definition = contract.Definition.ToDictionary(d => d.Key, d => new PrimaryKeyColumnDefinitionData
                {
                    ColumnName = d.Value.ColumnName,
                    Length = d.Value.Length,
                    SqlDbType = d.Value.SqlDbType,
                    Type = Type.GetType(d.Value.TypeName)
                }),
                PrimaryKeyType = contract.PrimaryKeyType
            };
        }

        /// <summary>
        /// A key's values as a JSON list in the order of the key types' properties: text, then
        /// whole numbers, then times.
        /// </summary>
        private static string KeyJson(IEnumerable<object> values)
        {
            return JsonConvert.SerializeObject(values.OrderBy(v => v is DateTime ? 2 : v is string ? 0 : 1));
        }

        /// <summary>
        /// Sets the properties prefix1..n of the key object from a JSON list of values.
        /// </summary>
        private static T FillKey<T>(T key, string prefix, string json)
        {
            var values = JArray.Parse(json);
            for (var i = 0; i < values.Count; i++)
            {
                var property = typeof(T).GetProperty(prefix + (i + 1));
                property?.SetValue(key, values[i].ToObject(property.PropertyType));
            }
            return key;
        }

        private static DataSet InDataSet(DataTable table)
        {
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        private static PantheonProcessingResponse Processed(int rows)
        {
            return new PantheonProcessingResponse { NumberOfRowsAffected = rows };
        }

        private Task<DataTable> QueryAsync(string sql, params object[] values)
        {
            return QueryAsync(sql, values.Select((v, i) => new { Name = "@p" + i, Value = v }).ToDictionary(p => p.Name, p => p.Value));
        }

        private async Task<DataTable> QueryAsync(string sql, IDictionary<string, object> parameters)
        {
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var command = DbConnectionFactory.CreateCommand(connection, sql))
            {
                foreach (var parameter in parameters)
                    DbConnectionFactory.AddParameter(command, parameter.Key, parameter.Value);
                var table = new DataTable("Table");
                using (var reader = await command.ExecuteReaderAsync())
                    table.Load(reader);
                return table;
            }
        }

        private async Task<int> ExecuteAsync(string sql, params object[] values)
        {
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var command = DbConnectionFactory.CreateCommand(connection, sql, values))
                return await command.ExecuteNonQueryAsync();
        }
    }
}
