-- The first workplace: one office, one workplace with its settings, one user.
insert into BELMEVEL (ID, IDX, TITLE) values (1, 7, 'Минский областной центр экспертиз');
insert into ARM (ID, IDX, BELMEVEL, ARMKEY) values (1, 1, 1, 'gzexp-arm-1');
insert into ARM_SETTING (ID, ARM, NAME, VALUE) values
  (1, 1, 'ReferenceNrStart', '1'),
  (2, 1, 'ReferenceNrEnd', '999999'),
  (3, 1, 'BelmevelInfo', 'Минский областной центр экспертиз, г. Минск');
insert into USER_PROFILE (ID, LOGIN, ROLES) values (1, 'expert', 'CertManager');
insert into ARM_FILE_VERSION (ID, ARM, FILENAME, VERSION) values (1, 1, 'okcod.xml', 0), (2, 1, 'wmi.xml', 0);
