// Stand-in for the central PA web API: HTTP side. Reads requests and writes replies with the
// formatters PaApiClient uses, checks Basic credentials, and hands each route to CentralData.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts.ApiContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonSync.Common.Configuration;

namespace PaApiStub
{
    /// <summary>
    /// An HttpListener serving every route that PaApiClient calls, and nothing else.
    /// </summary>
    public class PaApiStubServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Func<HttpListenerContext, Task>> _routes =
            new Dictionary<string, Func<HttpListenerContext, Task>>(StringComparer.OrdinalIgnoreCase);
        private readonly MediaTypeFormatterCollection _formatters = new MediaTypeFormatterCollection();
        private readonly string _credentials;
        private readonly CentralData _data;

        /// <summary>
        /// Serves on the loopback prefix, with the credentials and database of the config.
        /// </summary>
        public PaApiStubServer(AppConfig config, string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(config.ApiUsername + ":" + config.ApiPassword));
            _data = new CentralData(config);

            Route<GetTablesConfigurationRequest>(ApiRouteConfiguration.PA_SYNC_TABLES_CONFIGURATION, r => _data.GetTablesConfiguration(null));
            Route<GetTablesConfigurationRequest>("api/GetSegmentTablesConfiguration", r => _data.GetTablesConfiguration(r.ScheduleId));
            Route<GetTableFiltersRequest>(ApiRouteConfiguration.PA_SYNC_TABLES_FILTERS, r => _data.GetTableFilters(r.DeviceId));
            Route<GetDataRequest>(ApiRouteConfiguration.PA_SYNC_GET_DATA, _data.GetData);
            Route<GetDataByPrimaryKeyRequest>(ApiRouteConfiguration.PA_SYNC_GET_DATA_BY_PRIMARY_KEYS, _data.GetDataByPrimaryKeys);
            Route<GetDataByAnQIdsRequest>(ApiRouteConfiguration.PA_SYNC_GET_DATA_BY_ANQIDS, _data.GetDataByAnQIds);
            Route<GetPrimaryKeysRequest>(ApiRouteConfiguration.PA_PRIMARY_KEY_VALUES, _data.GetPrimaryKeyValues);
            Route<AdHocRequest>("api/GetAdHocData", r => _data.GetAdHocData(r.acDocType));
            Route<InsertRequest>(ApiRouteConfiguration.PA_SYNC_INSERT_DATA, _data.Insert);
            Route<InsertRequest>("api/pa/Data/InsertAdHoc", _data.Insert);
            Route<DocumentKeyRequest>("api/pa/Data/PostDocumentKey", _data.InsertDocument);
            Route<UpdateRequestContract>(ApiRouteConfiguration.PA_SYNC_UPDATE_DATA, _data.Update);
            Route<UpdateRequestContract>(ApiRouteConfiguration.PA_SYNC_UPDATE_BY_ANQID_DATA, _data.UpdateByAnQId);
            Route<UpdatePrimaryKeysRequestContract>(ApiRouteConfiguration.PA_SYNC_UPDATE_PRIMARY_KEYS, r => _data.UpdatePrimaryKeys(r, false));
            Route<UpdatePrimaryKeysRequestContract>(ApiRouteConfiguration.PA_SYNC_UPDATE_PRIMARY_KEYS_BY_ANQID, r => _data.UpdatePrimaryKeys(r, true));
            Route<DeleteRequest>(ApiRouteConfiguration.PA_SYNC_DELETE_DATA, _data.Delete);

            KeyRoutes<PrimaryKeyIntChanges, PrimaryKeyIntDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_INT_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_INT_DELETES);
            KeyRoutes<PrimaryKeyStringChanges, PrimaryKeyStringDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_DELETES);
            KeyRoutes<PrimaryKeyStringIntChanges, PrimaryKeyStringIntDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_DELETES);
            KeyRoutes<PrimaryKeyStringIntDateTimeChanges, PrimaryKeyStringIntDateTimeDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_DATETIME_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_DATETIME_DELETES);
            KeyRoutes<PrimaryKeyStringIntIntChanges, PrimaryKeyStringIntIntDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_INT_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_INT_INT_DELETES);
            KeyRoutes<PrimaryKeyStringStringChanges, PrimaryKeyStringStringDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_DELETES);
            KeyRoutes<PrimaryKeyStringStringDateTimeChanges, PrimaryKeyStringStringDateTimeDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_DATETIME_DELETES);
            KeyRoutes<PrimaryKeyStringStringIntChanges, PrimaryKeyStringStringIntDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_INT_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_INT_DELETES);
            KeyRoutes<PrimaryKeyStringStringStringChanges, PrimaryKeyStringStringStringDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_DELETES);
            KeyRoutes<PrimaryKeyStringStringStringDateTimeChanges, PrimaryKeyStringStringStringDateTimeDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES);
            KeyRoutes<PrimaryKeyStringStringStringIntDateTimeChanges, PrimaryKeyStringStringStringIntDateTimeDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES);
            KeyRoutes<PrimaryKeyStringStringStringIntIntChanges, PrimaryKeyStringStringStringIntIntDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES);
            KeyRoutes<PrimaryKeyStringStringStringStringChanges, PrimaryKeyStringStringStringStringDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES);
            KeyRoutes<PrimaryKeyInt5xChanges, PrimaryKeyInt5xDeletes>(ApiRouteConfiguration.PA_PRIMARY_KEY_INT5x_CHANGES, ApiRouteConfiguration.PA_PRIMARY_KEY_INT5x_DELETES);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptAsync);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void KeyRoutes<TChanges, TDeletes>(string changesRoute, string deletesRoute) where TChanges : new() where TDeletes : new()
        {
            Route<GetPrimaryKeyModificationsRequest>(changesRoute, _data.GetKeyChanges<TChanges>);
            Route<GetPrimaryKeyModificationsRequest>(deletesRoute, _data.GetKeyDeletes<TDeletes>);
        }

        private void Route<TRequest>(string route, Func<TRequest, Task<object>> handler)
        {
            _routes["/" + route.TrimStart('/')] = async context =>
            {
                var body = new StreamContent(context.Request.InputStream);
                body.Headers.ContentType = MediaTypeHeaderValue.Parse(context.Request.ContentType);
                var reply = await handler(await body.ReadAsAsync<TRequest>(_formatters));
                var xml = (context.Request.AcceptTypes ?? new string[0]).Any(t => t.Contains("xml"));
                var formatter = xml ? (MediaTypeFormatter)_formatters.XmlFormatter : _formatters.JsonFormatter;
                var content = new ObjectContent(reply.GetType(), reply, formatter);
                context.Response.ContentType = content.Headers.ContentType.ToString();
                await content.CopyToAsync(context.Response.OutputStream);
            };
        }

        private async Task AcceptAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var _ = Task.Run(() => ServeAsync(context));
            }
        }

        private async Task ServeAsync(HttpListenerContext context)
        {
            try
            {
                if (context.Request.Headers["Authorization"] != "Basic " + _credentials)
                    context.Response.StatusCode = 401;
                else if (!_routes.TryGetValue(context.Request.Url.AbsolutePath, out var serve))
                    context.Response.StatusCode = 404;
                else
                    await serve(context);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{context.Request.Url.AbsolutePath}: {e}");
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }
}
