using System;

namespace PantheonSync.Common.Configuration
{
    /// <summary>
    /// Contains the default values for the synchronization database.
    /// </summary>
    public static class DefaultSynchronizationValues
    {
        /// <summary>
        /// The default batch size
        /// </summary>
        public const int TRANSFER_BATCH_SIZE = 2000;

        /// <summary>
        /// The row version column
        /// </summary>
        public const string ROW_VERSION_COLUMN_NAME = "adTimeChg";

        /// <summary>
        /// primary key old value column
        /// </summary>
        public const string OLD_PRIMARY_KEY_COLUMN_PREFIX = "SYNC_OLD_PK_VALUE_";

        /// <summary>
        /// primary key new value column suffix
        /// </summary>
        public const string NEW_PRIMARY_KEY_COLUMN_SUFIX = "_new";

        /// <summary>
        /// The default time used for synchronization start
        /// </summary>
        public static readonly DateTime SYNCHRONIZATION_START_TIME = new DateTime(1901, 1, 1);
    }
}
