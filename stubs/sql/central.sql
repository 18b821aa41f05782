-- The central sample database behind the PA web API stand-in, loaded after local.sql: the
-- stand-in's own tables, and rows for the business tables that local.sql creates.

DROP TABLE IF EXISTS tPA_SyncTableConfig;
CREATE TABLE tPA_SyncTableConfig (
    acTableName varchar(128) PRIMARY KEY,
    anOrdinalCode int NOT NULL,
    acPrerequisites varchar(1000),
    acTransferColumns varchar(4000) NOT NULL,
    -- JSON list of {"column", "type", "length"}
    acPrimaryKeyDefinition varchar(4000) NOT NULL,
    acSyncDirection varchar(32) NOT NULL,
    anScheduleId int NOT NULL
);

DROP TABLE IF EXISTS tPA_SyncColumnValueFilter;
CREATE TABLE tPA_SyncColumnValueFilter (
    anDeviceId int NOT NULL,
    acSourceTableName varchar(128) NOT NULL,
    acSourceColumnName varchar(128) NOT NULL,
    acValue varchar(1000) NOT NULL,
    acDocType char(4),
    acCriteria varchar(4000)
);

DROP TABLE IF EXISTS tPA_SyncReferencedTableFilter;
CREATE TABLE tPA_SyncReferencedTableFilter (
    anDeviceId int NOT NULL,
    acSourceTableName varchar(128) NOT NULL,
    acSourceColumnName varchar(128) NOT NULL,
    acReferencedTableName varchar(128) NOT NULL,
    acReferencedTableColumnName varchar(128) NOT NULL,
    acDocTypeColumnName varchar(128) NOT NULL
);

-- Deleted keys and key changes, each key as a JSON list of its values in key-shape order.
DROP TABLE IF EXISTS tPA_SyncDeleteLog;
CREATE TABLE tPA_SyncDeleteLog (
    acTableName varchar(128) NOT NULL,
    acKey varchar(4000) NOT NULL,
    adTimeChg timestamp NOT NULL
);

DROP TABLE IF EXISTS tPA_SyncKeyChangeLog;
CREATE TABLE tPA_SyncKeyChangeLog (
    acTableName varchar(128) NOT NULL,
    acOldKey varchar(4000) NOT NULL,
    acNewKey varchar(4000) NOT NULL,
    adTimeChg timestamp NOT NULL
);

DROP TABLE IF EXISTS tPA_SyncDevice;
CREATE TABLE tPA_SyncDevice (
    anDeviceId int PRIMARY KEY,
    acVersion varchar(50),
    adTimeChg timestamp
);

DROP TABLE IF EXISTS tPA_SyncVersion;
CREATE TABLE tPA_SyncVersion (
    acVersion varchar(50) PRIMARY KEY
);

INSERT INTO tPA_SyncVersion (acVersion) VALUES ('1.0.0');

INSERT INTO tPA_SyncTableConfig VALUES
    ('tHE_SetSubj', 10, NULL, 'acSubject, acName, adTimeChg',
     '[{"column":"acSubject","type":"varchar","length":"30"}]', 'CENTRAL_TO_LOCAL', 1),
    ('tPA_SetDocType', 20, NULL, 'acDocType, acIssuer, acName, adTimeChg',
     '[{"column":"acDocType","type":"char","length":"4"}]', 'CENTRAL_TO_LOCAL', 1),
    ('tHE_SetItem', 30, NULL, 'acIdent, acName, acClassif, anPrice, adTimeChg',
     '[{"column":"acIdent","type":"varchar","length":"16"}]', 'TWO_WAY', 1),
    ('tHE_Stock', 40, 'tHE_SetSubj,tHE_SetItem', 'acWarehouse, acIdent, anStock, adTimeChg',
     '[{"column":"acWarehouse","type":"varchar","length":"30"},{"column":"acIdent","type":"varchar","length":"16"}]', 'CENTRAL_TO_LOCAL', 2),
    ('tHE_Move', 50, NULL, 'acKey, acDocType, acIssuer, anValue, adTimeChg',
     '[{"column":"acKey","type":"varchar","length":"13"}]', 'LOCAL_TO_CENTRAL', 2);

-- Till 1 issues documents of type 3000: it gets the food items, the warehouse that issues its
-- documents, and that warehouse's stock of food.
INSERT INTO tPA_SyncColumnValueFilter VALUES (1, 'tHE_SetItem', 'acClassif', 'FOOD', '3000', NULL);
INSERT INTO tPA_SyncReferencedTableFilter VALUES (1, 'tHE_SetSubj', 'acSubject', 'tPA_SetDocType', 'acIssuer', 'acDocType');

INSERT INTO tHE_SetSubj (acSubject, acName, adTimeChg) VALUES
    ('W1', 'Shop warehouse', '2026-01-01 08:00'),
    ('W2', 'Central warehouse', '2026-01-01 08:00');
INSERT INTO tPA_SetDocType (acDocType, acIssuer, acName, adTimeChg) VALUES
    ('3000', 'W1', 'Till sale', '2026-01-01 08:00'),
    ('3100', 'W2', 'Wholesale', '2026-01-01 08:00');
INSERT INTO tHE_SetItem (acIdent, acName, acClassif, anPrice, adTimeChg) VALUES
    ('I1', 'Bread', 'FOOD', 1.20, '2026-01-01 09:00'),
    ('I2', 'Milk', 'FOOD', 0.90, '2026-01-01 09:00'),
    ('I3', 'Hammer', 'TOOLS', 12.50, '2026-01-01 09:00');
INSERT INTO tHE_Stock (acWarehouse, acIdent, anStock, adTimeChg) VALUES
    ('W1', 'I1', 10, '2026-01-01 10:00'),
    ('W1', 'I3', 3, '2026-01-01 10:00'),
    ('W2', 'I1', 100, '2026-01-01 10:00'),
    ('W2', 'I2', 50, '2026-01-01 10:00');
INSERT INTO tHE_Move (acKey, acDocType, acIssuer, anValue, adTimeChg) VALUES
    ('26-3000-0001', '3000', 'W1', 2.40, '2026-01-02 12:00'),
    ('26-3100-0001', '3100', 'W2', 90.00, '2026-01-02 12:00');
