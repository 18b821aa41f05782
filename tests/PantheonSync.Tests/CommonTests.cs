/*
 * Tests four static helpers from the common library. They cover route lookup by system, concept
 * and action; turning a list of primary-key column types into one key kind; mapping SqlDbType to a
 * CLR type; and converting a base64 DataTable column in place. Each test gives one input that is
 * accepted and at least one that fails, then checks the result, or the exception type and part of
 * its message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;
using PantheonSync.Common.Helpers;
using Xunit;

namespace PantheonSync.Tests
{
    public class CommonTests
    {
        [Fact]
        public void GetApiRoute_ResolvesPaAndRaRoutesAndNamesWhatIsMissing()
        {
            // PA routes come back as plain paths. RA routes keep their {build} and {revision}
            // placeholders unfilled, as the expected string shows.
            Assert.Equal("api/pa/Data/Get", ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA, SynchronizationActionType.GET));
            Assert.Equal("api/rc/b{build}/r{revision}/Items/Get", ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.RA, SynchronizationConceptType.ITEMS, SynchronizationActionType.GET));

            // RA has no DATA route, so this throws with a message that names the concept. The
            // unsupported-combination case below gets a different message, so the two assertions
            // show which check rejected the input.
            var missing = Assert.Throws<ArgumentException>(() =>
                ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.RA, SynchronizationConceptType.DATA, SynchronizationActionType.GET));
            Assert.Contains("SynchronizationConceptType.DATA concept is not supported", missing.Message);

            var unsupported = Assert.Throws<ArgumentException>(() =>
                ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.INSERT, SynchronizationActionType.GET));
            Assert.Contains("combination is not supported on the API", unsupported.Message);
        }

        [Fact]
        public void GetPrimaryKeyType_OrdersCharIntDateTimeAndRejectsUnsupportedMixes()
        {
            // The columns are listed as datetime, int, varchar, and "VARCHAR" is upper case. The
            // expected CHAR_INT_DATETIME shows that the helper orders the types char, int,
            // datetime no matter how they are listed.
            var key = new List<PrimaryKeyDefinitionJsonData>
            {
                new PrimaryKeyDefinitionJsonData { column = "adDate", type = "datetime" },
                new PrimaryKeyDefinitionJsonData { column = "anNo", type = "int" },
                new PrimaryKeyDefinitionJsonData { column = "acKey", type = "VARCHAR" }
            };
            Assert.Equal(PrimaryKeyType.CHAR_INT_DATETIME, PrimaryKeyHelper.GetPrimaryKeyType(key));

            // A second datetime column makes the set char, int, datetime, datetime. No key kind
            // matches it, so an ArgumentException is expected.
            key.Add(new PrimaryKeyDefinitionJsonData { column = "adOther", type = "datetime" });
            Assert.Throws<ArgumentException>(() => PrimaryKeyHelper.GetPrimaryKeyType(key));
        }

        [Fact]
        public void SqlDbTypeToType_MapsKnownTypesAndRejectsOthers()
        {
            Assert.Equal(typeof(string), SqlDbTypeHelper.SqlDbTypeToType(SqlDbType.NVarChar));
            // Bit is a type the helper has no mapping for, so it throws instead of returning a
            // default.
            Assert.Throws<ArgumentException>(() => SqlDbTypeHelper.SqlDbTypeToType(SqlDbType.Bit));
        }

        [Fact]
        public void ChangeColumnFromStringToByteArray_ConvertsBase64InPlaceAndFailsOnBadInput()
        {
            var table = new DataTable();
            table.Columns.Add("acData", typeof(string));
            // The bytes 1, 2, 3 are stored as the base64 string "AQID".
            table.Rows.Add(Convert.ToBase64String(new byte[] { 1, 2, 3 }));

            // On success the same table's column changes its DataType to byte[] and its row holds
            // the decoded bytes.
            Assert.True(DataTableHelper.ChangeColumnFromStringToByteArray(table, "acData"));
            Assert.Equal(typeof(byte[]), table.Columns["acData"].DataType);
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])table.Rows[0]["acData"]);

            // A column name that is not in the table returns false rather than throwing.
            Assert.False(DataTableHelper.ChangeColumnFromStringToByteArray(table, "acMissing"));

            var malformed = new DataTable();
            malformed.Columns.Add("acData", typeof(string));
            malformed.Rows.Add("not base64!");
            // A string that is not valid base64 also returns false.
            Assert.False(DataTableHelper.ChangeColumnFromStringToByteArray(malformed, "acData"));
        }
    }
}
