-- Tables of the mapped classes (PostgreSQL), as NHibernate's SchemaExport writes them for the
-- mappings; uint properties (SYNC, SIGN) are PostgreSQL's unsigned oid, as PostgreSqlDriver binds them;
-- the goods title and the search texts, which the code lets grow past 255 characters, are text.
create table ARM (ID int4 not null, IDX int4, BELMEVEL int4, ARMKEY varchar(100), primary key (ID));
create table ARM_FILE_VERSION (ID int4 not null, ARM int4, FILENAME varchar(100), VERSION int4, primary key (ID));
create table ARM_SETTING (ID int4 not null, ARM int4, NAME varchar(100), VALUE varchar(2000), primary key (ID));
create table ARM_SYNC_INFO (ID int4 not null, ARM int4, LASTCHANGEID int4, primary key (ID));
create table BELMEVEL (ID int4 not null, IDX int4, TITLE varchar(500), primary key (ID));
create table USER_PROFILE (ID int4 not null, LOGIN varchar(100), ROLES varchar(500), SETTINGS text, primary key (ID));
create table CERTIFICATE (ID int4 not null, ARM int4, STATUS int4, SYNC oid, BLANKNO varchar(10), REFERENCENO varchar(10), DUPLICATEFOR varchar(10), HASDUPLICATE varchar(10), EXPERT varchar(500), MODIFIEREXPERT varchar(500), CONCLUSION text, SENDER text, CUSTOMER text, BELMEVELINFO varchar(2000), MADEIN varchar(2000), DECLARATORFIO varchar(500), DECLARATION timestamp, CERTIFICATETYPE int4, CREATED timestamp, MODIFIED timestamp, ISSUED timestamp, PREPARED timestamp, CONTRACTSIGNED timestamp, CREATEDMODIFIED timestamp, FSIZE6 varchar(10), FSIZE7 varchar(10), FSIZE8 varchar(10), FSIZE9 varchar(10), FSIZE10 varchar(10), FSIZE11 varchar(10), FSIZE12 varchar(10), FSIZE13 varchar(10), primary key (ID));
create table CERTIFICATE_ITEM (ID int4 not null, IDX int4, CODE varchar(100), TITLE text, QUANTITY varchar(19), WMI varchar(30), OKTITLE varchar(500), Certificate int4, primary key (ID));
create table PRODUCT_SEARCH (ID int4 not null, TITLE text, CODE text, primary key (ID));
create table CONTRAGENT (ID int4 not null, TITLE varchar(1500), SIGN oid, primary key (ID));
create table COD_E_PACKAGETYPE (ID int4 not null, CODE int4, TITLE varchar(255), TYPE int4, primary key (ID));
create table COD_OK (ID int4 not null, CODE varchar(12), TITLE varchar(500), primary key (ID));
create table PRODUCER (ID int4 not null, IDX int4, TITLE varchar(2000), WMI varchar(30), Certificate int4, primary key (ID));
create table PRODUCER_SEARCH (ID int4 not null, TITLE text, CODE text, primary key (ID));
create table PRODUCT (ID int4 not null, TITLE text, primary key (ID));
create table WMI (ID int4 not null, TITLE varchar(500), CODE varchar(20), ADDRESS varchar(2000), primary key (ID));
alter table ARM add constraint FK_BEB043AD foreign key (BELMEVEL) references BELMEVEL;
alter table ARM_FILE_VERSION add constraint FK_5E0FF81A foreign key (ARM) references ARM;
alter table ARM_SETTING add constraint FK_5E9536FB foreign key (ARM) references ARM;
alter table ARM_SYNC_INFO add constraint FK_B23B9E69 foreign key (ARM) references ARM;
alter table CERTIFICATE add constraint FK_6904CFC3 foreign key (ARM) references ARM;
alter table CERTIFICATE_ITEM add constraint FK_2473B6B3 foreign key (Certificate) references CERTIFICATE;
alter table PRODUCER add constraint FK_DBD3CB1 foreign key (Certificate) references CERTIFICATE;
