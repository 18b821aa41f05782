using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using Newtonsoft.Json;

namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// The parts of a filtered select of one table, which the central API runs within the
    /// requested window.
    /// </summary>
    public class SelectQueryData
    {
        public SelectQueryData()
        {
            SelectColumns = new List<string>();
            SqlParameters = new List<SqlParameter>();
        }

        public string TableAlias { get; set; }
        public List<string> SelectColumns { get; set; }
        /// <summary>
        /// Written with name, type, size and value, so the parameters reach the API whole.
        /// </summary>
        [JsonConverter(typeof(SqlParameterListJsonConverter))]
        public List<SqlParameter> SqlParameters { get; set; }
        /// <summary>
        /// Begins with FROM and the aliased table, followed by the filter joins.
        /// </summary>
        public string FromClause { get; set; }
        /// <summary>
        /// Begins with WHERE when there are conditions, otherwise empty.
        /// </summary>
        public string WhereClause { get; set; }
        /// <summary>
        /// The same parameters for Dapper; they stay with the caller.
        /// </summary>
        [JsonIgnore]
        public DynamicParameters Parameters { get; set; }
    }
}
