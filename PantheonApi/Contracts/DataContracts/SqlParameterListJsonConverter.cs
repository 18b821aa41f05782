/*
 * Carries a list of SqlParameter through JSON, which cannot serialize the parameters themselves:
 * each is written as an object with Name, SqlDbType, Size and Value, and read back into a new
 * SqlParameter with the same fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// Writes each SqlParameter as its name, type, size and value, and reads it back.
    /// </summary>
    public class SqlParameterListJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<SqlParameter>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var array = new JArray();
            foreach (var parameter in (List<SqlParameter>)value)
            {
                // Null and DBNull both become JSON null, so the reader can restore DBNull for
                // either.
                array.Add(new JObject
                {
                    ["Name"] = parameter.ParameterName,
                    ["SqlDbType"] = parameter.SqlDbType.ToString(),
                    ["Size"] = parameter.Size,
                    ["Value"] = parameter.Value == null || parameter.Value == DBNull.Value ? null : JToken.FromObject(parameter.Value)
                });
            }
            array.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var parameters = new List<SqlParameter>();
            // A JSON null gives an empty list, not null, so callers can iterate at once.
            if (reader.TokenType == JsonToken.Null)
                return parameters;

            foreach (JObject item in JArray.Load(reader))
            {
                // Parses the enum name that WriteJson wrote with ToString.
                var sqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), (string)item["SqlDbType"]);
                var value = item["Value"];
                // Values come back as their JSON primitive, so an int written as 5 returns as
                // Int64 5, while the SqlDbType and Size stay as written.
                parameters.Add(new SqlParameter((string)item["Name"], sqlDbType, (int)item["Size"])
                {
                    Value = value == null || value.Type == JTokenType.Null ? (object)DBNull.Value : ((JValue)value).Value
                });
            }
            return parameters;
        }
    }
}
