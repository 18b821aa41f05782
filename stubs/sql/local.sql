-- Stand-in for the till's own local database schema (the real one belongs to the business
-- software, not to this project): the business tables the sample synchronizes, empty.
DROP TABLE IF EXISTS tHE_Move;
DROP TABLE IF EXISTS tHE_Stock;
DROP TABLE IF EXISTS tHE_SetItem;
DROP TABLE IF EXISTS tPA_SetDocType;
DROP TABLE IF EXISTS tHE_SetSubj;

CREATE TABLE tHE_SetSubj (
    acSubject varchar(30) PRIMARY KEY,
    acName varchar(100),
    anQId serial,
    adTimeChg timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

CREATE TABLE tPA_SetDocType (
    acDocType char(4) PRIMARY KEY,
    acIssuer varchar(30),
    acName varchar(100),
    anQId serial,
    adTimeChg timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

CREATE TABLE tHE_SetItem (
    acIdent varchar(16) PRIMARY KEY,
    acName varchar(100),
    acClassif varchar(16),
    anPrice numeric(19, 4),
    anQId serial,
    adTimeChg timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);

CREATE TABLE tHE_Stock (
    acWarehouse varchar(30) NOT NULL REFERENCES tHE_SetSubj (acSubject),
    acIdent varchar(16) NOT NULL,
    anStock numeric(19, 4),
    anQId serial,
    adTimeChg timestamp NOT NULL DEFAULT LOCALTIMESTAMP,
    PRIMARY KEY (acWarehouse, acIdent),
    CONSTRAINT FK_tHE_Stock_tHE_SetItem FOREIGN KEY (acIdent) REFERENCES tHE_SetItem (acIdent)
);

CREATE TABLE tHE_Move (
    acKey varchar(13) PRIMARY KEY,
    acDocType char(4) NOT NULL,
    acIssuer varchar(30),
    anValue numeric(19, 4),
    anQId serial,
    adTimeChg timestamp NOT NULL DEFAULT LOCALTIMESTAMP
);
