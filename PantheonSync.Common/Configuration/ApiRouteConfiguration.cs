/*
 * Builds the relative URL paths for two synchronization back ends and resolves one path from a
 * (system, concept, action) triple. Each route string is assembled at compile time from private
 * segment constants. RA paths carry a root, the rc segment, and build and revision placeholders
 * before the endpoint suffix. PA paths go straight from root and pa to the suffix. GetApiRoute
 * reads a static three-level dictionary, filled once by the type initializer, that maps each
 * triple to one of these constants or to null. It throws ArgumentException for an absent key and
 * also for a null entry.
 */
using System;
using System.Collections.Generic;
using PantheonSync.Common.Enumerations;

namespace PantheonSync.Common.Configuration
{
    /// <summary>
    /// Holds only constants and one lookup table, so there is no instance state. Because every
    /// route is a const, code in another assembly that references one gets the string copied in
    /// when that assembly is compiled, and it must be rebuilt to see a change made here.
    /// </summary>
    public static class ApiRouteConfiguration
    {
        /// <summary>
        /// First segment of every full route in this class, RA and PA alike. Changing it moves all
        /// of them; for example, RA_ITEMS_GET would no longer start with api/.
        /// </summary>
        private const string _ROOT = "api";
        /// <summary>
        /// Second segment of every RA route. The SynchronizationSystemType.RA branch of _routes
        /// holds only RA_ constants, so each path GetApiRoute returns for that system starts with
        /// api/rc/.
        /// </summary>
        private const string _RA_ROUTE = "rc";
        /// <summary>
        /// Second segment of the PA routes. Unlike RA, PA routes take no build or revision
        /// segments, so PA_SYNC_GET_DATA is api/pa/Data/Get.
        /// </summary>
        private const string _PA_ROUTE = "pa";
        /// <summary>
        /// Third RA segment. The braces stay in each RA constant as literal text, and nothing in
        /// this class replaces them, so a route returned for RA still contains {build}.
        /// </summary>
        private const string _BUILD = "b{build}";
        /// <summary>
        /// Fourth RA segment, holding {revision} the same literal way. With both segments,
        /// RA_STOCK_GET reads api/rc/b{build}/r{revision}/Stock/Get.
        /// </summary>
        private const string _REVISION = "r{revision}";

        /// <summary>
        /// Endpoint suffix for the RA invoices transfer. Only RA_INVOICES_TRANSFER uses it, and the
        /// route table reaches that constant through the INVIOCES concept with the TRANSFER action.
        /// </summary>
        private const string _INVIOCES_TRANSFER = "Invoices/Transfer";

        /// <summary>
        /// Cash registers and invoices are the two RA concepts that map TRANSFER only. Their GET
        /// and GET_BY_CODES entries are null, so asking for either reaches the
        /// not-supported-on-the-API exception.
        /// </summary>
        private const string _CASH_REGISTERS_TRANSFER = "CashRegisters/Transfer";
        /// <summary>
        /// The three payment method suffixes follow the Get, GetByCodes, Transfer pattern. Each
        /// becomes one RA constant and one entry under PAYMENT_METHODS.
        /// </summary>
        private const string _PAYMENT_METHODS_GET = "PaymentMethods/Get";
        private const string _PAYMENT_METHODS_GET_BY_CODES = "PaymentMethods/GetByCodes";
        private const string _PAYMENT_METHODS_TRANSFER = "PaymentMethods/Transfer";
        /// <summary>
        /// Item parts are read only. The route table gives ITEM_PARTS a GET route built from this
        /// suffix and null for GET_BY_CODES and TRANSFER.
        /// </summary>
        private const string _ITEM_PARTS_GET = "Items/GetParts";
        /// <summary>
        /// Taxes, item types, item categories and measurement units all sit under the Items/
        /// segment, so their paths differ only after it, for example
        /// api/rc/b{build}/r{revision}/Items/GetTaxes.
        /// </summary>
        private const string _TAXES_GET = "Items/GetTaxes";
        private const string _TAXES_GET_BY_CODES = "Items/GetTaxesByCodes";
        private const string _TAXES_TRANSFER = "Items/TransferTaxes";
        /// <summary>
        /// Item type suffixes. In the route table they are keyed by ITEM_TYPES, not ITEMS, even
        /// though the path segment is Items.
        /// </summary>
        private const string _ITEM_TYPES_GET = "Items/GetItemTypes";
        private const string _ITEM_TYPES_GET_BY_CODES = "Items/GetItemTypesByCodes";
        private const string _ITEM_TYPES_TRANSFER = "Items/TransferItemTypes";
        /// <summary>
        /// Item category suffixes, keyed by ITEM_CATEGORIES with all three actions mapped.
        /// </summary>
        private const string _ITEM_CATEGORIES_GET = "Items/GetItemCategories";
        private const string _ITEM_CATEGORIES_GET_BY_CODES = "Items/GetItemCategoriesByCodes";
        private const string _ITEM_CATEGORIES_TRANSFER = "Items/TransferItemCategories";
        /// <summary>
        /// Measurement unit suffixes, keyed by MEASUREMENT_UNITS with all three actions mapped.
        /// </summary>
        private const string _MEASUREMENT_UNITS_GET = "Items/GetMeasurementUnits";
        private const string _MEASUREMENT_UNITS_GET_BY_CODES = "Items/GetMeasurementUnitsByCodes";
        private const string _MEASUREMENT_UNITS_TRANSFER = "Items/TransferMeasurementUnits";
        /// <summary>
        /// Suffixes for the items concept itself. ITEMS maps GET, GET_BY_CODES and TRANSFER, as do
        /// taxes, item types, categories, units, payment methods and subjects.
        /// </summary>
        private const string _ITEMS_GET = "Items/Get";
        private const string _ITEMS_GET_BY_CODES = "Items/GetByCodes";
        private const string _ITEMS_TRANSFER = "Items/Transfer";
        /// <summary>
        /// Stock, like item parts, has only a GET route; its GET_BY_CODES and TRANSFER entries are
        /// null.
        /// </summary>
        private const string _STOCK_GET = "Stock/Get";
        /// <summary>
        /// Subject suffixes, keyed by SUBJECTS with all three actions mapped.
        /// </summary>
        private const string _SUBJECTS_GET = "Subjects/Get";
        private const string _SUBJECTS_GET_BY_CODES = "Subjects/GetByCodes";
        private const string _SUBJECTS_TRANSFER = "Subjects/Transfer";
        /// <summary>
        /// These two suffixes are used only in PA routes, without build or revision segments. They
        /// back TABLES_SYNCHRONIZATION_CONFIGURATION and TABLES_FILTERS, each mapped for GET only.
        /// </summary>
        private const string _SYNC_TABLES_CONFIGURATION_GET = "SynchronizationConfiguration/Get";
        private const string _SYNC_TABLES_FILTERS_GET = "SynchronizationConfiguration/GetFilters";

        /// <summary>
        /// Each RA constant concatenates only const strings, so the compiler folds it into one
        /// literal. The parts are root, rc, build placeholder, revision placeholder and suffix,
        /// with a slash between each.
        /// </summary>
        public const string RA_CASH_REGISTERS_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _CASH_REGISTERS_TRANSFER;
        public const string RA_INVOICES_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _INVIOCES_TRANSFER;

        /// <summary>
        /// An RA endpoint is reachable through GetApiRoute only once its constant is also stored in
        /// _routes. A new one needs a private suffix, a public route built from it, and an entry
        /// under the matching concept and action.
        /// </summary>
        public const string RA_ITEM_CATEGORIES_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_CATEGORIES_GET;
        public const string RA_ITEM_CATEGORIES_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_CATEGORIES_GET_BY_CODES;
        public const string RA_ITEM_CATEGORIES_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_CATEGORIES_TRANSFER;

        /// <summary>
        /// Resolves through ITEM_TYPES with GET; the text after the revision segment is
        /// Items/GetItemTypes.
        /// </summary>
        public const string RA_ITEM_TYPES_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_TYPES_GET;
        public const string RA_ITEM_TYPES_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_TYPES_GET_BY_CODES;
        public const string RA_ITEM_TYPES_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_TYPES_TRANSFER;
        
        /// <summary>
        /// The only RA constant for item parts. No GET_BY_CODES or TRANSFER route is composed for
        /// that concept.
        /// </summary>
        public const string RA_ITEM_PARTS_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEM_PARTS_GET;

        /// <summary>
        /// Resolves through ITEMS with GET to api/rc/b{build}/r{revision}/Items/Get.
        /// </summary>
        public const string RA_ITEMS_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEMS_GET;
        public const string RA_ITEMS_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEMS_GET_BY_CODES;
        public const string RA_ITEMS_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _ITEMS_TRANSFER;

        /// <summary>
        /// Measurement unit routes, stored under MEASUREMENT_UNITS in the order GET, GET_BY_CODES,
        /// TRANSFER.
        /// </summary>
        public const string RA_MEASUREMENT_UNITS_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _MEASUREMENT_UNITS_GET;
        public const string RA_MEASUREMENT_UNITS_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _MEASUREMENT_UNITS_GET_BY_CODES;
        public const string RA_MEASUREMENT_UNITS_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _MEASUREMENT_UNITS_TRANSFER;
        
        public const string RA_PAYMENT_METHODS_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _PAYMENT_METHODS_GET;
        public const string RA_PAYMENT_METHODS_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _PAYMENT_METHODS_GET_BY_CODES;
        public const string RA_PAYMENT_METHODS_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _PAYMENT_METHODS_TRANSFER;

        /// <summary>
        /// Subject routes, stored under SUBJECTS for all three actions.
        /// </summary>
        public const string RA_SUBJECTS_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _SUBJECTS_GET;
        public const string RA_SUBJECTS_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _SUBJECTS_GET_BY_CODES;
        public const string RA_SUBJECTS_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _SUBJECTS_TRANSFER;

        /// <summary>
        /// The single stock route, returned for (RA, STOCK, GET).
        /// </summary>
        public const string RA_STOCK_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _STOCK_GET;

        /// <summary>
        /// Resolves through the TAXES concept. The path text says Items, but the key in _routes is
        /// TAXES, not ITEMS.
        /// </summary>
        public const string RA_TAXES_GET = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _TAXES_GET;
        public const string RA_TAXES_GET_BY_CODES = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _TAXES_GET_BY_CODES;
        public const string RA_TAXES_TRANSFER = _ROOT + "/" + _RA_ROUTE + "/" + _BUILD + "/" + _REVISION + "/" + _TAXES_TRANSFER;

        /// <summary>
        /// Public bare suffixes with no root or system segment. They are not full routes, and
        /// GetApiRoute never returns them; it returns only the PA constants built from them.
        /// </summary>
        public const string _DATA_GET = "Data/Get";
        public const string _DATA_GET_BY_PRIMARY_KEYS = "Data/GetByPrimaryKeys";
        /// <summary>
        /// The AnQIds and Anqid spellings in these suffixes are copied unchanged into the PA routes
        /// built from them, so the URL case follows exactly what is written here.
        /// </summary>
        public const string _DATA_GET_BY_ANQIDS = "Data/GetByAnQIds";
        public const string _DATA_UPDATE = "Data/Update";
        public const string _DATA_UPDATE_BY_ANQID = "Data/UpdateByAnqid";
        public const string _DATA_UPDATE_PRIMARY_KEYS = "Data/UpdatePrimaryKeys";
        public const string _DATA_UPDATE_PRIMARY_KEYS_BY_ANQID = "Data/UpdatePrimaryKeysByAnqid";
        /// <summary>
        /// Insert and delete, like the four update suffixes, are mapped in _routes under TRANSFER,
        /// not GET, each under its own concept such as INSERT or DELETE.
        /// </summary>
        public const string _DATA_INSERT = "Data/Insert";
        public const string _DATA_DELETE = "Data/Delete";
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_INT_CHANGES_GET = "Data/GetIntPrimaryKeyChanges";
        /// <summary>
        /// Change and delete suffixes come in pairs per primary key shape. The shape in the name,
        /// such as String or StringInt, repeats in the suffix, the PA constant and the concept key,
        /// so all three must move together on a rename.
        /// </summary>
        public const string _PRIMARY_KEY_STRING_CHANGES_GET = "Data/GetStringPrimaryKeyChanges";
        public const string _PRIMARY_KEY_INT_DELETES_GET = "Data/GetIntPrimaryKeyDeletes";
        public const string _PRIMARY_KEY_STRING_DELETES_GET = "Data/GetStringPrimaryKeyDeletes";
        //---------------------------------------------------------------------
        public const string PA_SYNC_TABLES_CONFIGURATION = _ROOT + "/" + _PA_ROUTE + "/" + _SYNC_TABLES_CONFIGURATION_GET;
        public const string PA_SYNC_TABLES_FILTERS = _ROOT + "/" + _PA_ROUTE + "/" + _SYNC_TABLES_FILTERS_GET;
        public const string PA_SYNC_GET_DATA = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_GET;
        /// <summary>
        /// Composed from an inline literal rather than a named suffix. No entry in _routes holds
        /// this value, so GetApiRoute never returns it, and it is reached only by naming the
        /// constant.
        /// </summary>
        public const string PA_SYNC_GET_TABLE = _ROOT + "/" + _PA_ROUTE + "/" + "Data/GetTable";
        /// <summary>
        /// Resolves from DATA_BY_PRIMARY_KEY with GET; the concept name is singular while the path
        /// ends in GetByPrimaryKeys.
        /// </summary>
        public const string PA_SYNC_GET_DATA_BY_PRIMARY_KEYS = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_GET_BY_PRIMARY_KEYS;
        /// <summary>
        /// Resolves from DATA_BY_ANQIDS with GET to api/pa/Data/GetByAnQIds.
        /// </summary>
        public const string PA_SYNC_GET_DATA_BY_ANQIDS = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_GET_BY_ANQIDS;
        /// <summary>
        /// The update, insert and delete routes are reached through TRANSFER. For example,
        /// GetApiRoute(PA, UPDATE, GET) finds the UPDATE concept but a null GET entry, and throws
        /// the not-supported-on-the-API exception.
        /// </summary>
        public const string PA_SYNC_UPDATE_DATA = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_UPDATE;
        public const string PA_SYNC_UPDATE_BY_ANQID_DATA = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_UPDATE_BY_ANQID;
        public const string PA_SYNC_UPDATE_PRIMARY_KEYS = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_UPDATE_PRIMARY_KEYS;
        /// <summary>
        /// Mapped under UPDATE_PRIMARY_KEYS_BY_ANQID with TRANSFER, separate from the plain
        /// UPDATE_PRIMARY_KEYS concept.
        /// </summary>
        public const string PA_SYNC_UPDATE_PRIMARY_KEYS_BY_ANQID = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_UPDATE_PRIMARY_KEYS_BY_ANQID;
        public const string PA_SYNC_INSERT_DATA = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_INSERT;
        public const string PA_SYNC_DELETE_DATA = _ROOT + "/" + _PA_ROUTE + "/" + _DATA_DELETE;
        //----------------------------------------------------------------------
        public const string PA_PRIMARY_KEY_INT_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_INT_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_CHANGES_GET;
        public const string PA_PRIMARY_KEY_INT_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_INT_DELETES_GET;
        public const string PA_PRIMARY_KEY_STRING_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_DELETES_GET;
        //----------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_INT_CHANGES_GET = "Data/GetStringIntPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_INT_DELETES_GET = "Data/GetStringIntPrimaryKeyDeletes";
        /// <summary>
        /// Returned for (PA, PRIMARY_KEY_STRING_INT_CHANGES, GET) as
        /// api/pa/Data/GetStringIntPrimaryKeyChanges.
        /// </summary>
        public const string PA_PRIMARY_KEY_STRING_INT_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_INT_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_DELETES_GET;
        //----------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_INT_DATETIME_CHANGES_GET = "Data/GetStringIntDateTimePrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_INT_DATETIME_DELETES_GET = "Data/GetStringIntDateTimePrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_INT_DATETIME_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_DATETIME_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_INT_DATETIME_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_DATETIME_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_INT_INT_CHANGES_GET = "Data/GetStringIntIntPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_INT_INT_DELETES_GET = "Data/GetStringIntIntPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_INT_INT_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_INT_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_INT_INT_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_INT_INT_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_CHANGES_GET = "Data/GetStringStringPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_DELETES_GET = "Data/GetStringStringPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES_GET = "Data/GetStringStringDateTimePrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_DATETIME_DELETES_GET = "Data/GetStringStringDateTimePrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_DATETIME_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_DATETIME_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_INT_CHANGES_GET = "Data/GetStringStringIntPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_INT_DELETES_GET = "Data/GetStringStringIntPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_INT_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_INT_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_INT_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_INT_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_STRING_CHANGES_GET = "Data/GetStringStringStringPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_STRING_DELETES_GET = "Data/GetStringStringStringPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES_GET = "Data/GetStringStringStringDateTimePrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES_GET = "Data/GetStringStringStringDateTimePrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES_GET = "Data/GetStringStringStringStringPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES_GET = "Data/GetStringStringStringStringPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES_GET = "Data/GetStringStringStringIntDateTimePrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES_GET = "Data/GetStringStringStringIntDateTimePrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES_GET = "Data/GetStringStringStringIntIntPrimaryKeyChanges";
        public const string _PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES_GET = "Data/GetStringStringStringIntIntPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES_GET;
        public const string PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_INT5x_CHANGES_GET = "Data/GetInt5xPrimaryKeyChanges";
        public const string _PRIMARY_KEY_INT5x_DELETES_GET = "Data/GetInt5xPrimaryKeyDeletes";
        public const string PA_PRIMARY_KEY_INT5x_CHANGES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_INT5x_CHANGES_GET;
        public const string PA_PRIMARY_KEY_INT5x_DELETES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_INT5x_DELETES_GET;
        //---------------------------------------------------------------------
        public const string _PRIMARY_KEY_VALUES_GET = "Data/GetPrimaryKeyValues";
        public const string PA_PRIMARY_KEY_VALUES = _ROOT + "/" + _PA_ROUTE + "/" + _PRIMARY_KEY_VALUES_GET;

        /// <summary>
        /// Walks the three dictionary levels in order (system, then concept, then action) and
        /// checks each with ContainsKey before indexing. An absent key therefore gives an
        /// ArgumentException with a message naming the value, not a KeyNotFoundException. For
        /// example, (RA, ITEMS, GET) passes every check and returns
        /// api/rc/b{build}/r{revision}/Items/Get with its placeholders intact.
        /// </summary>
        public static string GetApiRoute(SynchronizationSystemType system, SynchronizationConceptType concept, SynchronizationActionType action)
        {
            // System is checked first, so an unknown SynchronizationSystemType fails here before
            // any concept is examined. The shown table has entries for RA and PA.
            if (!_routes.ContainsKey(system))
            {
                // The second constructor argument is the parameter-name slot. It receives the enum
                // value's name, such as RA, rather than the word system, so ParamName carries the
                // failing value.
                throw new ArgumentException(
                    string.Format("ApiRouteConfiguration.GetApiRoute: SynchronizationSystemType.{0} system is not supported in the route configuration helper. Add missing code.",
                                  system.ToString()),
                    system.ToString());
            }

            // Concepts are per system. PA has no ITEMS key and RA has no DATA key, so (PA, ITEMS,
            // GET) stops here even though ITEMS exists under RA.
            if (!_routes[system].ContainsKey(concept))
            {
                throw new ArgumentException(
                    string.Format("ApiRouteConfiguration.GetApiRoute: SynchronizationConceptType.{0} concept is not supported in the route configuration helper. Add missing code.",
                                  concept.ToString()),
                    concept.ToString());
            }

            // Every inner table in the shown initializer holds exactly GET, GET_BY_CODES and
            // TRANSFER, so this check fails only for an action value outside those three.
            if (!_routes[system][concept].ContainsKey(action))
            {
                throw new ArgumentException(
                    string.Format("ApiRouteConfiguration.GetApiRoute: SynchronizationActionType.{0} action is not supported in the route configuration helper. Add missing code.",
                                  action.ToString()),
                    action.ToString());
            }

            // A key that is present with a null value marks a combination that is known but has no
            // endpoint, and it gets a different message from the missing-key cases. For example,
            // (RA, ITEM_PARTS, TRANSFER) reaches here.
            if (_routes[system][concept][action] == null)
            {
                // This exception passes no parameter name, unlike the three above, so its
                // ParamName is null.
                throw new ArgumentException(
                    string.Format("ApiRouteConfiguration.GetApiRoute: system {0}, concept {1}, action {2} combination is not supported on the API.",
                                  system.ToString(), concept.ToString(), action.ToString())
                );
            }

            // Indexes the nested dictionaries a fourth time. The value is known to be present and
            // non-null here, so the method never returns null.
            return _routes[system][concept][action];
        }

        /// <summary>
        /// Readonly fixes only the field reference; the nested dictionaries are filled through Add
        /// by the type initializer before this field is first read, and nothing in this class
        /// changes them afterwards. A duplicate key at any level would make Add throw, surfacing as
        /// TypeInitializationException on every later GetApiRoute call. All stored values are
        /// consts, so the field's position after GetApiRoute does not matter; a static readonly
        /// field declared below this one would still be null when read here.
        /// </summary>
        private static readonly Dictionary<SynchronizationSystemType, Dictionary<SynchronizationConceptType, Dictionary<SynchronizationActionType, string>>> _routes = new Dictionary
            <SynchronizationSystemType, Dictionary<SynchronizationConceptType, Dictionary<SynchronizationActionType, string>>>() {
                {SynchronizationSystemType.RA, new Dictionary<SynchronizationConceptType, Dictionary<SynchronizationActionType, string>>() {
                    {SynchronizationConceptType.CASH_REGISTERS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, RA_CASH_REGISTERS_TRANSFER},}
                    },
                    {SynchronizationConceptType.INVIOCES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, RA_INVOICES_TRANSFER},}
                    },
                    {SynchronizationConceptType.ITEMS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_ITEMS_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_ITEMS_GET_BY_CODES},                            
                        {SynchronizationActionType.TRANSFER, RA_ITEMS_TRANSFER},}
                    },
                    {SynchronizationConceptType.ITEM_CATEGORIES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_ITEM_CATEGORIES_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_ITEM_CATEGORIES_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_ITEM_CATEGORIES_TRANSFER},}
                    },
                    {SynchronizationConceptType.ITEM_PARTS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_ITEM_PARTS_GET},
                        {SynchronizationActionType.GET_BY_CODES, null},
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.ITEM_TYPES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_ITEM_TYPES_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_ITEM_TYPES_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_ITEM_TYPES_TRANSFER},}
                    },
                    {SynchronizationConceptType.MEASUREMENT_UNITS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_MEASUREMENT_UNITS_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_MEASUREMENT_UNITS_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_MEASUREMENT_UNITS_TRANSFER},}
                    },
                    {SynchronizationConceptType.PAYMENT_METHODS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_PAYMENT_METHODS_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_PAYMENT_METHODS_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_PAYMENT_METHODS_TRANSFER},}
                    },
                    {SynchronizationConceptType.STOCK, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_STOCK_GET},
                        {SynchronizationActionType.GET_BY_CODES, null},
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.SUBJECTS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_SUBJECTS_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_SUBJECTS_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_SUBJECTS_TRANSFER},}
                    },
                    {SynchronizationConceptType.TAXES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, RA_TAXES_GET},
                        {SynchronizationActionType.GET_BY_CODES, RA_TAXES_GET_BY_CODES},
                        {SynchronizationActionType.TRANSFER, RA_TAXES_TRANSFER},}
                    },
                }},
                {SynchronizationSystemType.PA, new Dictionary<SynchronizationConceptType, Dictionary<SynchronizationActionType, string>>() {
                    {SynchronizationConceptType.TABLES_SYNCHRONIZATION_CONFIGURATION, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_SYNC_TABLES_CONFIGURATION},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.TABLES_FILTERS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_SYNC_TABLES_FILTERS},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_INT_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_INT_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_INT_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_INT_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DATETIME_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_DATETIME_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_DATETIME_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_DATETIME_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_INT_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_INT_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_INT_INT_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_INT_INT_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_DATETIME_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_DATETIME_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_INT_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_INT_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_INT_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_INT_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_INT5x_CHANGES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_INT5x_CHANGES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_INT5x_DELETES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_INT5x_DELETES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.DATA, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_SYNC_GET_DATA},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.DATA_BY_PRIMARY_KEY, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_SYNC_GET_DATA_BY_PRIMARY_KEYS},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.DATA_BY_ANQIDS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_SYNC_GET_DATA_BY_ANQIDS},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    },
                    {SynchronizationConceptType.INSERT, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_INSERT_DATA},}
                    },
                    {SynchronizationConceptType.UPDATE, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_UPDATE_DATA},}
                    },
                    {SynchronizationConceptType.UPDATE_BY_ANQID, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_UPDATE_BY_ANQID_DATA},}
                    },
                    {SynchronizationConceptType.UPDATE_PRIMARY_KEYS, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_UPDATE_PRIMARY_KEYS},}
                    },
                    {SynchronizationConceptType.UPDATE_PRIMARY_KEYS_BY_ANQID, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_UPDATE_PRIMARY_KEYS_BY_ANQID},}
                    },
                    {SynchronizationConceptType.DELETE, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, null},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, PA_SYNC_DELETE_DATA},}
                    },
                    {SynchronizationConceptType.PRIMARY_KEY_VALUES, new Dictionary<SynchronizationActionType, string>() {
                        {SynchronizationActionType.GET, PA_PRIMARY_KEY_VALUES},
                        {SynchronizationActionType.GET_BY_CODES, null},                            
                        {SynchronizationActionType.TRANSFER, null},}
                    }
                }
            }
        };
    }
}
