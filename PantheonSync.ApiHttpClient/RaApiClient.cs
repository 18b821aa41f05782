/*
 * Gives the sync process one typed method per remote operation on taxes, item parts, stock,
 * invoices, cash registers, item types, categories, units of measure, payment methods, subjects
 * and items. Each method packs its arguments into a request contract and picks a controller name
 * from SynchronizationConcepts plus a fixed action name. It hands these, with the site, build and
 * revision numbers, to the inherited generic GetData and returns that task unawaited. Reads come
 * in three shapes: a date-and-paging filter, a lookup by codes, and an item-code list for parts,
 * while writes carry separate insert and update lists. Methods share no state here, so nothing in
 * this class needs one call before another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts.ApiContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Contracts.DataContracts.RC;
using PantheonApi.Contracts.ServiceContracts;
using PantheonSync.Common;
using System.Net.Http;

namespace PantheonSync.ApiHttpClient
{
    /// <summary>
    /// Declares no fields of its own, and every member is a thin wrapper, so where a call goes
    /// depends only on the controller name and action name it passes to GetData.
    /// </summary>
    public class RaApiClient : RaApiClientBase
    {
        /// <summary>
        /// The logging service goes straight to the base constructor, and nothing else is set up
        /// here.
        /// </summary>
        public RaApiClient(ILoggingService loggingService)
            : base(loggingService)
        {
        }

        #region Tax vat

        /// <summary>
        /// Date-window and paging read of taxes. From, To, Skip and Take are forwarded as given,
        /// nulls included, with no range or order checks. IncludeDeleted is sent as false unless
        /// the caller passes true. The result is a single contract rather than a sequence.
        /// </summary>
        public Task<tRA_TaxesWithDeletes_DestinationContract> GetTaxes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            // Taxes use the Items controller name rather than one of their own, so the action
            // GetTaxes is what sets this call apart from the other item reads.
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "GetTaxes";
            // The destination connection string is copied into DataLink as it stands, because this
            // class never decodes or checks it.
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            // The second type argument decides what type the reply is read as. It must match the
            // method's declared Task result, or the return will not compile.
            return GetData<ApiSyncFilterRequest, tRA_TaxesWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Looks up taxes by code. The codes sequence is stored without being enumerated, so a
        /// deferred query runs only when something later reads the request. Null or empty sequences
        /// pass through unchanged.
        /// </summary>
        public Task<IEnumerable<tRA_SetTax_DestinationContract>> GetTaxesByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            // This is declared const here while some sibling methods use var, but the call is the
            // same either way.
            const string actionName = "GetTaxesByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            // The result is a sequence of tax contracts, whereas GetTaxes yields one wrapper
            // contract.
            return GetData<ApiCodesRequest, IEnumerable<tRA_SetTax_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Item part of

        /// <summary>
        /// Gets parts for the given item codes under the Items controller with the action GetParts.
        /// Unlike the by-codes lookups, it uses its own request type with an ItemCodes field and
        /// takes a List rather than an IEnumerable.
        /// </summary>
        public Task<IEnumerable<tRA_SetProdSt_DestinationContract>> GetItemParts(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<string> itemCodes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "GetParts";
            var request = new ApiItemPartsFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                ItemCodes = itemCodes
            };

            return GetData<ApiItemPartsFilterRequest, IEnumerable<tRA_SetProdSt_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Stock

        /// <summary>
        /// Stock read with a date window and paging. Unlike the other filter reads, it has no
        /// includeDeleted parameter and never sets IncludeDeleted, so the request keeps whatever
        /// default ApiSyncFilterRequest gives that property.
        /// </summary>
        public Task<IEnumerable<tRA_Stock_DestinationContract>> GetStock(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null)
        {
            // Stock uses its own controller with the action "Get". Payment methods, subjects and
            // items use the same action name, so only this controller name tells these calls
            // apart.
            var controllerName = SynchronizationConcepts.Stock.Name;
            var actionName = "Get";
            // A caller paging 100 at a time passes skip 200 and take 100 for the third page, and
            // both values land in the request exactly as given, unchecked.
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take
            };

            // Returns a plain sequence of stock contracts rather than a WithDeletes wrapper.
            return GetData<ApiSyncFilterRequest, IEnumerable<tRA_Stock_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Invoices

        /// <summary>
        /// Sends invoices in one request. The whole sequence goes into a single
        /// TransferInvoicesRequest, so any splitting into batches is up to the caller.
        /// </summary>
        public Task<DataTransferResponse> TransferInvoices(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<Rc_tRA_Move> invoices)
        {
            var controllerName = SynchronizationConcepts.Invoices.Name;
            var actionName = "Transfer";
            // The invoices sequence is stored as given and is not enumerated or counted here.
            var request = new TransferInvoicesRequest { DataLink = encryptedDestinationConnectionString, Invoices = invoices };

            return GetData<TransferInvoicesRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region CashRegisters

        /// <summary>
        /// Cash registers have the same shape as invoices: one request with the action "Transfer",
        /// and the controller taken from SynchronizationConcepts.CashRegisters.
        /// </summary>
        public Task<DataTransferResponse> TransferCashRegisters(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<Rc_tRA_CashReg> cashRegisters)
        {
            var controllerName = SynchronizationConcepts.CashRegisters.Name;
            var actionName = "Transfer";
            var request = new TransferCashRegistersRequest { DataLink = encryptedDestinationConnectionString, CashRegisters = cashRegisters };

            return GetData<TransferCashRegistersRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Taxes

        /// <summary>
        /// Pushes taxes with inserts and updates in two separate lists. Nothing here checks that a
        /// tax appears in only one list, or that either list is non-null or non-empty.
        /// </summary>
        public Task<DataTransferResponse> TransferRcTaxes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetTax_DestinationContract> pantheonTaxesToInsert, List<tHE_SetTax_DestinationContract> pantheonTaxesToUpdate)
        {
            // Like the tax reads, this write uses the Items controller, so tax and item calls
            // differ only by action name.
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "TransferTaxes";
            var request = new TransferTaxesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                TaxesToInsert = pantheonTaxesToInsert,
                TaxesToUpdate = pantheonTaxesToUpdate
            };

            return GetData<TransferTaxesRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region ItemTypes

        /// <summary>
        /// Item types read with the same filter shape as GetTaxes. IncludeDeleted is sent as false
        /// unless the caller passes true.
        /// </summary>
        public Task<tRA_ItemTypesWithDeletes_DestinationContract> GetItemTypes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            // Uses the action GetItemTypes on the Items controller, and this type-specific action
            // name is what separates it from the plain items "Get".
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "GetItemTypes";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_ItemTypesWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// By-code lookup of item types with the same ApiCodesRequest shape as the other by-code
        /// methods. Only the action and the result type change.
        /// </summary>
        public Task<IEnumerable<tRA_SetItemType_DestinationContract>> GetItemTypesByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "GetItemTypesByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetItemType_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Item-type inserts and updates travel together in one request, in whatever order the
        /// caller built the lists.
        /// </summary>
        public Task<DataTransferResponse> TransferRcItemTypes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetItemType_DestinationContract> pantheonItemTypesToInsert, List<tHE_SetItemType_DestinationContract> pantheonItemTypesToUpdate)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "TransferItemTypes";
            var request = new TransferItemTypesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                ItemTypesToInsert = pantheonItemTypesToInsert,
                ItemTypesToUpdate = pantheonItemTypesToUpdate
            };

            return GetData<TransferItemTypesRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Item categories

        /// <summary>
        /// Item categories read. Skip and take are independent of from and to, so a caller can page
        /// inside a date window, or leave all four null and send no limits at all.
        /// </summary>
        public Task<tRA_CategoriesWithDeletes_DestinationContract> GetItemCategories(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "GetItemCategories";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_CategoriesWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// By-code category lookup using the action GetItemCategoriesByCodes on the Items
        /// controller.
        /// </summary>
        public Task<IEnumerable<tRA_SetItemCateg_DestinationContract>> GetItemCategoriesByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "GetItemCategoriesByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetItemCateg_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Category write. The parameter names say categories and the request fields say
        /// ItemCategories, but they hold the same two lists.
        /// </summary>
        public Task<DataTransferResponse> TransferRcItemCategories(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetItemCateg_DestinationContract> pantheonCategoriesToInsert, List<tHE_SetItemCateg_DestinationContract> pantheonCategoriesToUpdate)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "TransferItemCategories";
            var request = new TransferItemCategoriesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                ItemCategoriesToInsert = pantheonCategoriesToInsert,
                ItemCategoriesToUpdate = pantheonCategoriesToUpdate
            };

            return GetData<TransferItemCategoriesRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Unit of Measures

        /// <summary>
        /// The method is named for units of measure, but the action sent is GetMeasurementUnits.
        /// Renaming the method leaves the route unchanged, because only the action string sets it.
        /// </summary>
        public Task<tRA_MeasurementUnitsWithDeletes_DestinationContract> GetUnitsOfMeasure(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "GetMeasurementUnits";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_MeasurementUnitsWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// By-code unit lookup using the action GetMeasurementUnitsByCodes on the Items controller.
        /// </summary>
        public Task<IEnumerable<tRA_SetUm_DestinationContract>> GetUnitsOfMeasureByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "GetMeasurementUnitsByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetUm_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Unit write under the Items controller, with the insert and update lists forwarded as
        /// given.
        /// </summary>
        public Task<DataTransferResponse> TransferMeasurementUnits(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetUm_DestinationContract> pantheonMeasuresToInsert, List<tHE_SetUm_DestinationContract> pantheonMeasuresToUpdate)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            var actionName = "TransferMeasurementUnits";
            var request = new TransferMeasurementUnitsRequest
            {
                DataLink = encryptedDestinationConnectionString,
                MeasurementUnitsToInsert = pantheonMeasuresToInsert,
                MeasurementUnitsToUpdate = pantheonMeasuresToUpdate
            };

            return GetData<TransferMeasurementUnitsRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region PaymentMethods

        /// <summary>
        /// Payment methods have their own controller, so the route comes from that controller name
        /// together with the generic action "Get".
        /// </summary>
        public Task<tRA_PaymentMethodsWithDeletes_DestinationContract> GetPaymentMethods(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            // Switching this to the Items controller would produce the same controller and action
            // pair that GetItems sends, because the action names are the same.
            var controllerName = SynchronizationConcepts.PaymentMethods.Name;
            const string actionName = "Get";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_PaymentMethodsWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Payment methods by code with the generic action GetByCodes. Subjects and items use the
        /// same action, so the controller name is the only difference.
        /// </summary>
        public Task<IEnumerable<tRA_SetPayMet_DestinationContract>> GetPaymentMethodsByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.PaymentMethods.Name;
            const string actionName = "GetByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetPayMet_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Payment-method write with the shared action "Transfer". Invoices, cash registers,
        /// subjects and items use the same action, each under its own controller.
        /// </summary>
        public Task<DataTransferResponse> TransferPaymentMethods(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetPayMet_DestinationContract> pantheonPaymentMethodsToInsert, List<tHE_SetPayMet_DestinationContract> pantheonPaymentMethodsToUpdate)
        {
            var controllerName = SynchronizationConcepts.PaymentMethods.Name;
            const string actionName = "Transfer";
            var request = new TransferPaymentMethodsRequest
            {
                DataLink = encryptedDestinationConnectionString,
                PaymentMethodsToInsert = pantheonPaymentMethodsToInsert,
                PaymentMethodsToUpdate = pantheonPaymentMethodsToUpdate
            };

            return GetData<TransferPaymentMethodsRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Subjects

        /// <summary>
        /// Subjects read with the standard filter, and any of the nullable arguments may be left
        /// null.
        /// </summary>
        public Task<tRA_SubjectsWithDeletes_DestinationContract> GetSubjects(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            // Together with the action "Get", the Subjects controller name gives this method a
            // controller and action pair used by no other method here.
            var controllerName = SynchronizationConcepts.Subjects.Name;
            const string actionName = "Get";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_SubjectsWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Subjects by code, returning a sequence of subject contracts for the requested codes.
        /// </summary>
        public Task<IEnumerable<tRA_SetSubj_DestinationContract>> GetSubjectsByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Subjects.Name;
            const string actionName = "GetByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetSubj_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Subject write with separate insert and update lists, under the Subjects controller and
        /// the shared "Transfer" action.
        /// </summary>
        public Task<DataTransferResponse> TransferSubjects(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetSubj_DestinationContract> pantheonSubjectsToInsert, List<tHE_SetSubj_DestinationContract> pantheonSubjectsToUpdate)
        {
            var controllerName = SynchronizationConcepts.Subjects.Name;
            const string actionName = "Transfer";
            var request = new TransferSubjectsRequest
            {
                DataLink = encryptedDestinationConnectionString,
                SubjectsToInsert = pantheonSubjectsToInsert,
                SubjectsToUpdate = pantheonSubjectsToUpdate
            };

            return GetData<TransferSubjectsRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion

        #region Items

        /// <summary>
        /// Items read with the pair Items and "Get". The taxes, item-type, category and unit reads
        /// share the controller but use longer action names, which keeps them distinct.
        /// </summary>
        public Task<tRA_ItemsWithDeletes_DestinationContract> GetItems(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision,
            DateTime? from = null, DateTime? to = null, int? skip = null, int? take = null, bool includeDeleted = false)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "Get";
            var request = new ApiSyncFilterRequest
            {
                DataLink = encryptedDestinationConnectionString,
                From = from,
                To = to,
                Skip = skip,
                Take = take,
                IncludeDeleted = includeDeleted
            };

            return GetData<ApiSyncFilterRequest, tRA_ItemsWithDeletes_DestinationContract>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Items by code, sent with the Items controller and the action GetByCodes.
        /// </summary>
        public Task<IEnumerable<tRA_SetItem_DestinationContract>> GetItemsByCodes(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, IEnumerable<string> codes)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "GetByCodes";
            var request = new ApiCodesRequest
            {
                DataLink = encryptedDestinationConnectionString,
                Codes = codes
            };

            return GetData<ApiCodesRequest, IEnumerable<tRA_SetItem_DestinationContract>>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        /// <summary>
        /// Item write. Every write method here returns DataTransferResponse, so callers can handle
        /// all transfer results the same way.
        /// </summary>
        public Task<DataTransferResponse> TransferItems(string encryptedDestinationConnectionString, int masterSiteId, int build, int revision, List<tHE_SetItem_DestinationContract> pantheonItemsToInsert, List<tHE_SetItem_DestinationContract> pantheonItemsToUpdate)
        {
            var controllerName = SynchronizationConcepts.Items.Name;
            const string actionName = "Transfer";
            var request = new TransferItemsRequest
            {
                DataLink = encryptedDestinationConnectionString,
                ItemsToInsert = pantheonItemsToInsert,
                ItemsToUpdate = pantheonItemsToUpdate
            };

            // As in every method here, the task is returned without await, so its completion and
            // any fault it carries are seen where the caller awaits it.
            return GetData<TransferItemsRequest, DataTransferResponse>(request, masterSiteId, build, revision, controllerName, actionName);
        }

        #endregion
    }
}
