namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// The different synchronization concepts
    /// </summary>
    public enum SynchronizationConceptType
    {
        /// <summary>
        /// The invoices
        /// </summary>
        INVIOCES,
        /// <summary>
        /// The cash registers
        /// </summary>
        CASH_REGISTERS,
        /// <summary>
        /// The payment methods
        /// </summary>
        PAYMENT_METHODS,
        /// <summary>
        /// The item parts
        /// </summary>
        ITEM_PARTS,
        /// <summary>
        /// The taxes
        /// </summary>
        TAXES,
        /// <summary>
        /// The item types
        /// </summary>
        ITEM_TYPES,
        /// <summary>
        /// The item categories
        /// </summary>
        ITEM_CATEGORIES,
        /// <summary>
        /// The measurement units
        /// </summary>
        MEASUREMENT_UNITS,
        /// <summary>
        /// The items
        /// </summary>
        ITEMS,
        /// <summary>
        /// The stock
        /// </summary>
        STOCK,
        /// <summary>
        /// The subjects
        /// </summary>
        SUBJECTS,
        /// <summary>
        /// The tables synchronization configuration
        /// </summary>
        TABLES_SYNCHRONIZATION_CONFIGURATION,
        /// <summary>
        /// The tables filters
        /// </summary>
        TABLES_FILTERS,
        /// <summary>
        /// The primary key int changes
        /// </summary>
        PRIMARY_KEY_INT_CHANGES,
        /// <summary>
        /// The primary key string changes
        /// </summary>
        PRIMARY_KEY_STRING_CHANGES,
        /// <summary>
        /// The primary key int deletes
        /// </summary>
        PRIMARY_KEY_INT_DELETES,
        /// <summary>
        /// The primary key string deletes
        /// </summary>
        PRIMARY_KEY_STRING_DELETES,
        /// <summary>
        /// The primary key string int changes
        /// </summary>
        PRIMARY_KEY_STRING_INT_CHANGES,
        /// <summary>
        /// The primary key string int deletes
        /// </summary>
        PRIMARY_KEY_STRING_INT_DELETES,
        /// <summary>
        /// The primary key string int date time changes
        /// </summary>
        PRIMARY_KEY_STRING_INT_DATETIME_CHANGES,
        /// <summary>
        /// The primary key string int date time deletes
        /// </summary>
        PRIMARY_KEY_STRING_INT_DATETIME_DELETES,
        /// <summary>
        /// The primary key string integer integer changes
        /// </summary>
        PRIMARY_KEY_STRING_INT_INT_CHANGES,
        /// <summary>
        /// The primary key string integer integer deletes
        /// </summary>
        PRIMARY_KEY_STRING_INT_INT_DELETES,
        /// <summary>
        /// The primary key string string changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_CHANGES,
        /// <summary>
        /// The primary key string string deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_DELETES,
        /// <summary>
        /// The primary key string string date time changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_DATETIME_CHANGES,
        /// <summary>
        /// The primary key string string date time deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_DATETIME_DELETES,
        /// <summary>
        /// The primary key string string integer changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_INT_CHANGES,
        /// <summary>
        /// The primary key string string integer deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_INT_DELETES,
        /// <summary>
        /// The primary key string string string changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_CHANGES,
        /// <summary>
        /// The primary key string string string deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_DELETES,
        /// <summary>
        /// The primary key string string string date time changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_DATETIME_CHANGES,
        /// <summary>
        /// The primary key string string string date time deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_DATETIME_DELETES,
        /// <summary>
        /// The primary key string string string integer date time changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_CHANGES,
        /// <summary>
        /// The primary key string string string integer date time deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_INT_DATETIME_DELETES,
        /// <summary>
        /// The primary key string string string integer integer changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_INT_INT_CHANGES,
        /// <summary>
        /// The primary key string string string integer integer deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_INT_INT_DELETES,
        /// <summary>
        /// The primary key string string string string changes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_STRING_CHANGES,
        /// <summary>
        /// The primary key string string string string deletes
        /// </summary>
        PRIMARY_KEY_STRING_STRING_STRING_STRING_DELETES,
        /// <summary>
        /// The primary key int5x changes
        /// </summary>
        PRIMARY_KEY_INT5x_CHANGES,
        /// <summary>
        /// The primary key int5x deletes
        /// </summary>
        PRIMARY_KEY_INT5x_DELETES,
        /// <summary>
        /// The primary key values
        /// </summary>
        PRIMARY_KEY_VALUES,
        /// <summary>
        /// The data
        /// </summary>
        DATA,
        /// <summary>
        /// The data by primary key
        /// </summary>
        DATA_BY_PRIMARY_KEY,
        /// <summary>
        /// The data by anqids
        /// </summary>
        DATA_BY_ANQIDS,
        /// <summary>
        /// The insert
        /// </summary>
        INSERT,
        /// <summary>
        /// The update
        /// </summary>
        UPDATE,
        /// <summary>
        /// The update by anqid
        /// </summary>
        UPDATE_BY_ANQID,
        /// <summary>
        /// The update primary keys
        /// </summary>
        UPDATE_PRIMARY_KEYS,
        /// <summary>
        /// The update primary keys by anqid
        /// </summary>
        UPDATE_PRIMARY_KEYS_BY_ANQID,
        /// <summary>
        /// The delete
        /// </summary>
        DELETE
    }
}
