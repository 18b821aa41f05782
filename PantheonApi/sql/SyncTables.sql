-- The synchronization's own tables in the till's local database.
DROP TABLE IF EXISTS tPA_SyncDatabaseSchemaHash;
CREATE TABLE tPA_SyncDatabaseSchemaHash (
    acDatabaseSchemaHash varchar(100) NOT NULL,
    acDatabaseVersion varchar(100) NOT NULL,
    adTimeIns timestamp NOT NULL
);

DROP TABLE IF EXISTS tPA_SyncLastSyncTime;
CREATE TABLE tPA_SyncLastSyncTime (
    acTableName varchar(128) NOT NULL,
    acSyncDirection varchar(32) NOT NULL,
    adLastSyncTime timestamp NOT NULL,
    PRIMARY KEY (acTableName, acSyncDirection)
);
