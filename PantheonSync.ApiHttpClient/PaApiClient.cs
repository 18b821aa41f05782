/*
 * Turns each sync operation into a typed request contract, picks its route and passes the request,
 * the base address and the route to the inherited MakeRequest, whose typed reply is returned or
 * unpacked. The reads fall into three groups: configuration and filter lookups for a device,
 * change and delete lists per key shape for a time window, and row reads that return the first
 * table of a reply DataSet. The insert and update writes wrap the caller's DataTable in a new
 * DataSet, and the update writes also add a key definition contract; each write returns the
 * affected row count from the processing response. The base address and the credentials are set
 * once by the configuration constructor, and the base address goes out with each request sent. The
 * configured device id is read by the two lookups alone, while the insert, update and document key
 * writes take theirs as an argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.ApiContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;

namespace PantheonSync.ApiHttpClient
{
    /// <summary>
    /// Client for the remote sync API. Every call builds a request contract, resolves a route and
    /// sends it through MakeRequest from the base class. Most routes come from
    /// ApiRouteConfiguration under the PA system type. A few use literal routes, so changing
    /// the route table does not move those calls.
    /// </summary>
    public class PaApiClient : ApiClientBase, IPantheonRemoteDataRepository, IPantheonDataRepository
    {
        /// <summary>
        /// Read only by GetTablesConfigurationAsync and GetTableFiltersAsync. Every other call that
        /// sends a device id takes it as a parameter, so changing LocalDeviceId in configuration
        /// does not change what those calls send.
        /// </summary>
        private readonly int _deviceId;
        /// <summary>
        /// Passed unchanged as the base address to each MakeRequest call in this class. The route
        /// travels beside it as a separate argument, and MakeRequest decides how the two are
        /// combined, including how it treats a leading slash.
        /// </summary>
        private readonly string _apiBaseAddress;

        public PaApiClient()
        {
            
        }

        /// <summary>
        /// Copies the device id, the base address and the API credentials from configuration. The
        /// parameterless constructor leaves the device id at 0 and the base address null, so calls
        /// made through that instance go out without either.
        /// </summary>
        public PaApiClient(AppConfig config)
        {
            // A null config throws NullReferenceException here, before any field is assigned.
            _deviceId = config.LocalDeviceId;
            // Both fields are readonly, so an instance keeps this device id and base address for
            // its whole lifetime; a different device or server needs a new client.
            _apiBaseAddress = config.ApiBaseAddress;
            // The credentials are stored in fields of the base class, which presumably uses them
            // when it sends each request.
            _API_USERNAME = config.ApiUsername;
            _API_PASSWORD = config.ApiPassword;
        }

        /// <summary>
        /// Requests the sync configuration of the device fixed at construction. MakeRequest is
        /// called here in its three-argument form, with no format pair, unlike the DataSet reads
        /// and most of the writes.
        /// </summary>
        public async Task<TablesSyncConfiguration> GetTablesConfigurationAsync()
        {
            var request = new GetTablesConfigurationRequest
            {
                DeviceId = _deviceId
            };
            // The route is looked up on every call rather than cached in this class, so whatever
            // GetApiRoute returns for this concept at call time is used.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.TABLES_SYNCHRONIZATION_CONFIGURATION, SynchronizationActionType.GET);
            return await MakeRequest<GetTablesConfigurationRequest, TablesSyncConfiguration>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Unlike GetTablesConfigurationAsync, this takes the device id as an argument rather than
        /// using the configured one, and it also sends a schedule id. The route is a literal with a
        /// leading slash, not an entry from ApiRouteConfiguration.
        /// </summary>
        public async Task<TablesSyncConfiguration> GetSegmentTablesConfiguration(int deviceId, int scheduleId)
        {
            // ScheduleId is set here and nowhere else in this class; the configured _deviceId is
            // ignored in favour of the deviceId argument.
            GetTablesConfigurationRequest request = new GetTablesConfigurationRequest
            {
                DeviceId = deviceId,
                ScheduleId = scheduleId
            };
            string route = "/api/GetSegmentTablesConfiguration";
            return await MakeRequest<GetTablesConfigurationRequest, TablesSyncConfiguration>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Asks for the filters that apply to the configured device.
        /// </summary>
        public async Task<TableFilters> GetTableFiltersAsync()
        {
            // Built the same way as the configuration request, from the configured device id; with
            // the parameterless constructor this is 0.
            var request = new GetTableFiltersRequest
            {
                DeviceId = _deviceId
            };
            // The reply is deserialized straight into TableFilters and returned with no further
            // processing.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.TABLES_FILTERS, SynchronizationActionType.GET);
            return await MakeRequest<GetTableFiltersRequest, TableFilters>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// The change and delete readers below all follow one pattern. Each sends the table name
        /// and a From/To window to a route chosen by the shape of the key, and deserializes the
        /// reply into the matching key type. The requested type and the route concept must name the
        /// same key shape, or the reply will not map onto the type. The methods are virtual so a
        /// derived client can replace single key shapes.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyIntChanges>> GetPrimaryKeyIntChangesAsync(string tableName, DateTime from, DateTime to)
        {
            // From and To are plain DateTime values and go out as given, with no LocalDateTime
            // conversion like the one GetDataAsync applies, so their Kind and zone are left to the
            // caller.
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            // The deserialized reply is returned directly. Nothing here replaces a null reply with
            // an empty sequence, so a null from MakeRequest reaches the caller as null.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_INT_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyIntChanges>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Delete counterpart of the int key reader: the request is identical, and only the route
        /// concept and the element type change.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyIntDeletes>> GetPrimaryKeyIntDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            // Because the change and delete requests have the same body, the route is the only
            // thing that tells the server whether to return changed or deleted keys.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_INT_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyIntDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// String key reader. Its request body matches the int reader's, so the route alone selects
        /// the key shape on the server.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringChanges>> GetPrimaryKeyStringChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringChanges>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// These readers share no helper, so a change to how the table name or window is sent must
        /// be repeated in each of them.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringDeletes>> GetPrimaryKeyStringDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// The composite key readers start here. Each adds one part to both the concept name and
        /// the result type name, and the two must grow together.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringIntChanges>> GetPrimaryKeyStringIntChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntChanges>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Deletes for the same string and int key shape. The window is the same DateTime pair as
        /// in the change reader.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringIntDeletes>> GetPrimaryKeyStringIntDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Unlike the change readers, this sends DateTimeOffset values unconverted and returns a
        /// raw DataSet. Its contents are whatever the server builds for the given key definition.
        /// </summary>
        public virtual async Task<DataSet> GetKeyValues(bool isLocal, string tableName, string identityColumnName, string dateCompareColumnName, 
            PrimaryKeyDefinitionData primaryKeyDefinition, DateTimeOffset @from, DateTimeOffset to, string docType)
        {
            // PrimaryKeyDefinitionData goes into the request as the object itself, whereas the
            // update methods first copy it into a PrimaryKeyDefinitionDataContract. The docType
            // argument is sent as LocalDocType.
            var request = new GetPrimaryKeysRequest
            {
                TableName = tableName,
                IdentityColumnName = identityColumnName,
                DateCompareColumnName = dateCompareColumnName,
                PrimaryKeyDefinition = primaryKeyDefinition,
                From = @from,
                To = to,
                LocalDocType = docType
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_VALUES, SynchronizationActionType.GET);
            // Called without a format pair, although the reply is a DataSet; the row reads further
            // down pass json and xml. The whole DataSet is returned rather than its first table.
            return await MakeRequest<GetPrimaryKeysRequest, DataSet>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// The window here is DateTime, while GetKeyValues above takes DateTimeOffset, so a caller
        /// that moves between the two must convert.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringIntDateTimeChanges>> GetPrimaryKeyStringIntDateTimeChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DATETIME_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntDateTimeChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringIntDateTimeDeletes>> GetPrimaryKeyStringIntDateTimeDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DATETIME_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntDateTimeDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Three-part key shape with two integer parts after the string, as named in the concept
        /// and the type.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringIntIntChanges>> GetPrimaryKeyStringIntIntChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_INT_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntIntChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringIntIntDeletes>> GetPrimaryKeyStringIntIntDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_INT_INT_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringIntIntDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Two string parts. As with every reader here, a mismatch between the concept and the
        /// generic argument shows up only when the reply is deserialized.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringChanges>> GetPrimaryKeyStringStringChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringDeletes>> GetPrimaryKeyStringStringDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Key shapes that end in DateTime still take the same From and To window as the others;
        /// the method signature does not change with the key shape.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringDateTimeChanges>> GetPrimaryKeyStringStringDateTimeChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringDateTimeChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringDateTimeDeletes>> GetPrimaryKeyStringStringDateTimeDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DATETIME_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringDateTimeDeletes>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringIntChanges>> GetPrimaryKeyStringStringIntChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_INT_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringIntChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringIntDeletes>> GetPrimaryKeyStringStringIntDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_INT_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringIntDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Three string parts. The delete method that follows differs from this one only in its
        /// concept and element type.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringChanges>> GetPrimaryKeyStringStringStringChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringDeletes>> GetPrimaryKeyStringStringStringDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Adds a DateTime part to the three-string shape; the route and the type both name all
        /// four parts.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringDateTimeChanges>> GetPrimaryKeyStringStringStringDateTimeChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringDateTimeChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringDateTimeDeletes>> GetPrimaryKeyStringStringStringDateTimeDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringDateTimeDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Five-part shape of three strings, an int and a DateTime.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringIntDateTimeChanges>> GetPrimaryKeyStringStringStringIntDateTimeChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringIntDateTimeChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringIntDateTimeDeletes>> GetPrimaryKeyStringStringStringIntDateTimeDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringIntDateTimeDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Five-part shape of three strings and two ints.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringIntIntChanges>> GetPrimaryKeyStringStringStringIntIntChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringIntIntChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringIntIntDeletes>> GetPrimaryKeyStringStringStringIntIntDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringIntIntDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Four string parts, the widest all-string shape in this class.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringStringChanges>> GetPrimaryKeyStringStringStringStringChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringStringChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyStringStringStringStringDeletes>> GetPrimaryKeyStringStringStringStringDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyStringStringStringStringDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Int5x is used as it stands in both the concept and the type name; the pair must keep
        /// matching, as for the other shapes.
        /// </summary>
        public virtual async Task<IEnumerable<PrimaryKeyInt5xChanges>> GetPrimaryKeyInt5xChangesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_INT5x_CHANGES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyInt5xChanges>>(request, _apiBaseAddress,
                route);
        }

        public virtual async Task<IEnumerable<PrimaryKeyInt5xDeletes>> GetPrimaryKeyInt5xDeletesAsync(string tableName, DateTime from, DateTime to)
        {
            var request = new GetPrimaryKeyModificationsRequest
            {
                TableName = tableName,
                From = from,
                To = to
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.PRIMARY_KEY_INT5x_DELETES, SynchronizationActionType.GET);
            return await MakeRequest<GetPrimaryKeyModificationsRequest, IEnumerable<PrimaryKeyInt5xDeletes>>(request, _apiBaseAddress,
                route);
        }

        /// <summary>
        /// Sends From and To as LocalDateTime, which converts to this machine's zone and drops the
        /// offset. For example, 10:00+02:00 on a machine at +01:00 is sent as 09:00. If the server
        /// compares these values against its own column values, both sides need to agree on the
        /// zone.
        /// </summary>
        public async Task<DataTable> GetDataAsync(string tableName, IEnumerable<string> selectColumnNames, string orderByColumnName,
            string versionColumnName, DateTimeOffset @from, DateTimeOffset to, int skip, int take)
        {
            // Skip and Take are passed through with no checks, so zero or negative values reach
            // the server as given. versionColumnName is sent in the VersionColumnName field.
            var request = new GetDataRequest
            {
                TableName = tableName,
                OrderByColumnName = orderByColumnName,
                SelectColumnNames = selectColumnNames,
                VersionColumnName = versionColumnName,
                From = @from.LocalDateTime,
                To = to.LocalDateTime,
                Skip = skip,
                Take = take
            };
            // GetTableAsync and GetDataAsync_WithSelectQuery use the same DATA route, so the three
            // reads differ only in which request fields they fill.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA, SynchronizationActionType.GET);
            // Only the first table of the returned DataSet is used. A response with no tables
            // throws at Tables[0] instead of returning an empty table.
            var result = await MakeRequest<GetDataRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            // If MakeRequest returns null rather than a DataSet, this line throws
            // NullReferenceException instead of the index error of an empty DataSet.
            return result.Tables[0];
        }

        /// <summary>
        /// Only the table name and the column list are set. The window, the paging and the ordering
        /// keep their default values in the request.
        /// </summary>
        public async Task<DataTable> GetTableAsync(string tableName, IEnumerable<string> selectColumnNames)
        {
            // Called with only a name and a column list, this reads through the same DATA route as
            // the windowed read.
            var request = new GetDataRequest
            {
                TableName = tableName,
                SelectColumnNames = selectColumnNames
            };

            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA, SynchronizationActionType.GET);
            var result = await MakeRequest<GetDataRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            // The returned DataTable still belongs to the reply DataSet. Passing it straight to
            // InsertAsync or one of the update methods makes their Tables.Add throw
            // ArgumentException unless it is first removed from that DataSet or copied.
            return result.Tables[0];
        }




        /// <summary>
        /// Uses a literal route and sends only a document type. As with the other reads, only the
        /// first table of the reply is returned.
        /// </summary>
        public async Task<DataTable> GetAdHocData(string cDocType)
        {
            // No table name or column list is sent, so the reply depends on the document type
            // alone.
            var request = new AdHocRequest { acDocType = cDocType };


            // This literal has no leading slash, while the segment configuration route has one;
            // both go to MakeRequest beside the same base address.
            var route = "api/GetAdHocData";
            var result = await MakeRequest<AdHocRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            // A reply without tables throws here, as in the other row reads.
            return result.Tables[0];
        }


        /// <summary>
        /// Fetches rows by their full key values. The key list goes to the server as given.
        /// </summary>
        public async Task<DataTable> GetByPrimaryKeyAsync(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues, IEnumerable<string> selectColumnNames)
        {
            // The key list and the column list are stored in the request as the caller's
            // sequences, without being copied or checked here; null values go in as null.
            var request = new GetDataByPrimaryKeyRequest
            {
                TableName = tableName,
                SelectColumnNames = selectColumnNames,
                PrimaryKeyValues = primaryKeyValues
            };
            // DATA_BY_PRIMARY_KEY is used with GET even though the request carries a key list.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA_BY_PRIMARY_KEY, SynchronizationActionType.GET);
            var result = await MakeRequest<GetDataByPrimaryKeyRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            return result.Tables[0];
        }

        public async Task<int> InsertAsync(int deviceId, string tableName, DataTable data, bool disableTriggerChecks)
        {
            // Renames the caller's table in place, so the change is visible after the call.
            // DataSet.Tables.Add throws ArgumentException if the table already belongs to another
            // DataSet, so the caller must pass a table that is not in one.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);
            // DeviceId comes from the argument, not from the configured _deviceId, so a caller can
            // write on behalf of any device id.
            var request = new InsertRequest
            {
                TableName = tableName,
                Data = dataSet,
                DeviceId = deviceId,
                DisableTriggerChecks = disableTriggerChecks
            };
            // INSERT uses the TRANSFER action type; each write in this class uses TRANSFER and
            // each read uses GET.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.INSERT, SynchronizationActionType.TRANSFER);
            // Post calls pass the format arguments as "xml", "json". The data reads pass them as
            // "json", "xml". MakeRequest decides what the pair means, so keep each pair as it is
            // for its route.
            var result = await MakeRequest<InsertRequest, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            // The count is whatever the server reports; nothing compares it with data.Rows.Count.
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// Sends the same request shape as InsertAsync to a literal route.
        /// </summary>
        public async Task<int> InsertAsyncAdHoc(int deviceId, string tableName, DataTable data, bool disableTriggerChecks)
        {
            // As in InsertAsync, data ends up renamed and held by the new DataSet after the call,
            // so it cannot be added to another DataSet until it is removed from this one.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);
            var request = new InsertRequest
            {
                TableName = tableName,
                Data = dataSet,
                DeviceId = deviceId,
                DisableTriggerChecks = disableTriggerChecks
            };

            // A literal route outside ApiRouteConfiguration, so changing the INSERT entry in the
            // route table leaves this call where it is.
            var route = "api/pa/Data/InsertAdHoc";
            var result = await MakeRequest<InsertRequest, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// The DataSet is sent as given, without being renamed or wrapped, and the device id comes
        /// from the argument.
        /// </summary>
        public async Task<int> PostDocumentKeyAsync(int deviceId, string tableNames, DataSet dataSet)
        {
            // Because the DataSet is not built here, its table names are whatever the caller gave.
            // tableNames is sent as a separate string, and nothing checks that it agrees with
            // them.
            var request = new DocumentKeyRequest
            {
                DeviceId = deviceId,
                TableNames = tableNames,
                DataSet = dataSet
            };
            // Literal route under the same api/pa/Data prefix as InsertAdHoc.
            var route = "api/pa/Data/PostDocumentKey";

            var result = await MakeRequest<DocumentKeyRequest, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            // A null response throws here, unlike in DeleteAsync.
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// Builds the same key definition contract as the other update methods. Keep the four
        /// copies in step when the contract changes.
        /// </summary>
        public async Task<int> UpdateAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks)
        {
            // The table is renamed and attached before the definition is built, so a failure in
            // the conversion below still leaves data renamed and held by the new DataSet.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);
            // Each definition entry becomes a column contract under the same key. For example, an
            // entry for column Id of type int becomes ColumnName Id, TypeName System.Int32, plus
            // its Length and SqlDbType. A null primaryKeyDefinition or a null Type throws
            // NullReferenceException, and Enumerable.ToDictionary throws ArgumentException on a
            // repeated key.
            var definition = new PrimaryKeyDefinitionDataContract
            {
                Definition = primaryKeyDefinition.Definition.ToDictionary(def => def.Key, def => new PrimaryKeyColumnDefinitionContract
                {
                    ColumnName = def.Value.ColumnName,
                    Length = def.Value.Length,
                    SqlDbType = def.Value.SqlDbType,
                    TypeName = def.Value.Type.FullName
                }),
                PrimaryKeyType = primaryKeyDefinition.PrimaryKeyType
            };
            // DisableTriggerChecks travels with the data here; the primary key update requests
            // below carry no such flag.
            var request = new UpdateRequestContract
            {
                Data = dataSet,
                DeviceId = deviceId,
                PrimaryKeyDefinition = definition,
                TableName = tableName,
                DisableTriggerChecks = disableTriggerChecks
            };
            // UPDATE with TRANSFER; the by-anqid variant differs only in its concept.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.UPDATE, SynchronizationActionType.TRANSFER);
            var result = await MakeRequest<UpdateRequestContract, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            // The response is dereferenced directly, so a null response throws
            // NullReferenceException here. DeleteAsync instead maps a null response to 0.
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// Same request as UpdateAsync on the route keyed by anqid.
        /// </summary>
        public async Task<int> UpdateByAnqidAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks)
        {
            // Same rename and attach as UpdateAsync, with the same effect on the caller's table.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);

            // Second copy of the definition conversion, with the same rules on null Type and
            // repeated keys as in UpdateAsync.
            var definition = new PrimaryKeyDefinitionDataContract
            {
                Definition = primaryKeyDefinition.Definition.ToDictionary(def => def.Key, def => new PrimaryKeyColumnDefinitionContract
                {
                    ColumnName = def.Value.ColumnName,
                    Length = def.Value.Length,
                    SqlDbType = def.Value.SqlDbType,
                    TypeName = def.Value.Type.FullName
                }),
                PrimaryKeyType = primaryKeyDefinition.PrimaryKeyType
            };
            var request = new UpdateRequestContract
            {
                Data = dataSet,
                DeviceId = deviceId,
                PrimaryKeyDefinition = definition,
                TableName = tableName,
                DisableTriggerChecks = disableTriggerChecks
            };

            // Only this route concept differs from UpdateAsync; the request body is built in the
            // same way.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.UPDATE_BY_ANQID, SynchronizationActionType.TRANSFER);
            var result = await MakeRequest<UpdateRequestContract, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            // A null response throws NullReferenceException here, as in UpdateAsync.
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// Posts rows whose key values are to be updated, together with the From time. From is sent
        /// as a plain DateTime with no zone conversion.
        /// </summary>
        public async Task<int> UpdatePrimaryKeysAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, DateTime from)
        {
            // The caller's table is renamed and attached here too, before From is placed in the
            // request.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);
            // Third copy of the definition conversion; a change to the contract must be repeated
            // here.
            var definition = new PrimaryKeyDefinitionDataContract
            {
                Definition = primaryKeyDefinition.Definition.ToDictionary(def => def.Key, def => new PrimaryKeyColumnDefinitionContract
                {
                    ColumnName = def.Value.ColumnName,
                    Length = def.Value.Length,
                    SqlDbType = def.Value.SqlDbType,
                    TypeName = def.Value.Type.FullName
                }),
                PrimaryKeyType = primaryKeyDefinition.PrimaryKeyType
            };
            // Unlike UpdateAsync, this request has no trigger check flag.
            var request = new UpdatePrimaryKeysRequestContract
            {
                TableName = tableName,
                DeviceId = deviceId,
                Data = dataSet,
                PrimaryKeyDefinition = definition,
                From = from
            };
            // UPDATE_PRIMARY_KEYS with TRANSFER, the same action type as the other writes.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.UPDATE_PRIMARY_KEYS, SynchronizationActionType.TRANSFER); 
            var result = await MakeRequest<UpdatePrimaryKeysRequestContract, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            return result.NumberOfRowsAffected;
        }


        /// <summary>
        /// Same as UpdatePrimaryKeysAsync, but on the route keyed by anqid.
        /// </summary>
        public async Task<int> UpdatePrimaryKeysByAnqidAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, DateTime from)
        {
            // Same in-place rename and attachment of data as the other update methods.
            data.TableName = tableName;
            var dataSet = new DataSet();
            dataSet.Tables.Add(data);
            // Fourth copy of the definition conversion, which throws in the same cases as the one
            // in UpdateAsync.
            var definition = new PrimaryKeyDefinitionDataContract
            {
                Definition = primaryKeyDefinition.Definition.ToDictionary(def => def.Key, def => new PrimaryKeyColumnDefinitionContract
                {
                    ColumnName = def.Value.ColumnName,
                    Length = def.Value.Length,
                    SqlDbType = def.Value.SqlDbType,
                    TypeName = def.Value.Type.FullName
                }),
                PrimaryKeyType = primaryKeyDefinition.PrimaryKeyType
            };
            var request = new UpdatePrimaryKeysRequestContract
            {
                TableName = tableName,
                DeviceId = deviceId,
                Data = dataSet,
                PrimaryKeyDefinition = definition,
                From = from
            };
            
            // The anqid variant differs from UpdatePrimaryKeysAsync only in this concept.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.UPDATE_PRIMARY_KEYS_BY_ANQID, SynchronizationActionType.TRANSFER); 
            var result = await MakeRequest<UpdatePrimaryKeysRequestContract, PantheonProcessingResponse>(request, _apiBaseAddress,
                route, "xml", "json");
            return result.NumberOfRowsAffected;
        }

        /// <summary>
        /// Sends only the table name and the key values. No device id goes with a delete.
        /// </summary>
        public async Task<int> DeleteAsync(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues)
        {
            // An empty key list is still sent, and whatever the server does with it is reported
            // back as the row count.
            var request = new DeleteRequest
            {
                TableName = tableName,
                PrimaryKeyValues = primaryKeyValues
            };
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DELETE, SynchronizationActionType.TRANSFER);
            // Called in the three-argument form with no format pair, unlike the other writes,
            // which pass xml and json.
            var result = await MakeRequest<DeleteRequest, PantheonProcessingResponse>(request, _apiBaseAddress,
                route);
            // A null response is reported as 0 rows affected, so a caller cannot tell it apart
            // from a delete that matched nothing.
            return result == null ? 0 : result.NumberOfRowsAffected;
        }

        public async Task<int> DeleteQIdsAsync(string tableName, SyncDirection syncDirection, string cQIds)
        {
            return 0;
        }

        /// <summary>
        /// Selects rows by an integer id list. An empty id list is still sent to the server.
        /// </summary>
        public async Task<DataTable> GetByAnQIds(string tableName, IEnumerable<int> anQIds, IEnumerable<string> columnNames)
        {
            // An id list that is null rather than empty goes into the request as null; nothing
            // here turns it into an empty list.
            var request = new GetDataByAnQIdsRequest
            {
                TableName = tableName,
                SelectColumnNames = columnNames,
                AnQIds = anQIds
            };
            // DATA_BY_ANQIDS with GET; the reply is a DataSet like the other row reads.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA_BY_ANQIDS, SynchronizationActionType.GET);
            var result = await MakeRequest<GetDataByAnQIdsRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            // As with the other row reads, only the first table is returned, and a null reply or
            // one with no tables throws here.
            return result.Tables[0];
        }



        /// <summary>
        /// Same request as GetDataAsync, plus SelectQueryData. The same local time conversion of
        /// From and To applies, as does the first-table-only rule.
        /// </summary>
        public async Task<DataTable> GetDataAsync_WithSelectQuery(string tableName, IEnumerable<string> columnNames,
    string orderByColumnName, string dateCompareColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take, SelectQueryData selectQueryData
    )
        {
            // dateCompareColumnName is placed in VersionColumnName, the same field that
            // GetDataAsync fills from its versionColumnName parameter. Skip and Take pass through
            // unchecked, as there.
            var request = new GetDataRequest
            {
                TableName = tableName,
                OrderByColumnName = orderByColumnName,
                SelectColumnNames = columnNames,
                VersionColumnName = dateCompareColumnName,
                From = @from.LocalDateTime,
                To = to.LocalDateTime,
                Skip = skip,
                Take = take,
                SelectQueryData = selectQueryData
 
            };
            // Same DATA route as GetDataAsync, so SelectQueryData is the only difference the
            // server receives between the two calls.
            var route = ApiRouteConfiguration.GetApiRoute(SynchronizationSystemType.PA, SynchronizationConceptType.DATA, SynchronizationActionType.GET);
            var result = await MakeRequest<GetDataRequest, DataSet>(request, _apiBaseAddress,
                route, "json", "xml");
            // Same first-table rule: a null reply or a DataSet with no tables throws here rather
            // than returning an empty table.
            return result.Tables[0];
        }

    }
}
