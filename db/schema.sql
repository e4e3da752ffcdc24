-- Tables of the mapped classes (PostgreSQL), as NHibernate's SchemaExport writes them.
create table BELMEVEL (ID int4 not null, IDX int4, TITLE varchar(500), primary key (ID));
create table ARM (ID int4 not null, IDX int4, BELMEVEL int4, ARMKEY varchar(100), primary key (ID));
create table ARM_SETTING (ID int4 not null, ARM int4, NAME varchar(100), VALUE varchar(2000), primary key (ID));
create table ARM_SYNC_INFO (ID int4 not null, ARM int4, LASTCHANGEID int4, primary key (ID));
create table USER_PROFILE (ID int4 not null, LOGIN varchar(100), ROLES varchar(500), SETTINGS text, primary key (ID));
create table CONTRAGENT (ID int4 not null, TITLE varchar(1500), SIGN int8, primary key (ID));
create table PRODUCT (ID int4 not null, TITLE varchar(10000), primary key (ID));
create table PRODUCER_SEARCH (ID int4 not null, TITLE varchar(255), CODE varchar(255), primary key (ID));
alter table ARM add constraint FK_ARM_BELMEVEL foreign key (BELMEVEL) references BELMEVEL;
alter table ARM_SETTING add constraint FK_ARM_SETTING_ARM foreign key (ARM) references ARM;
alter table ARM_SYNC_INFO add constraint FK_ARM_SYNC_INFO_ARM foreign key (ARM) references ARM;
