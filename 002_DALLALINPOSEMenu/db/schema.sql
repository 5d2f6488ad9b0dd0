-- The tables of the shop database that the app reads (BasicDataBusiness): the POS server's
-- address list and port, and the shop's settings.
CREATE TABLE IF NOT EXISTS dictionary_data (
  data_key VARCHAR(100) NOT NULL PRIMARY KEY,
  data_value VARCHAR(1000) NOT NULL
);

CREATE TABLE IF NOT EXISTS system_config (
  `key` VARCHAR(100) NOT NULL PRIMARY KEY,
  `value` VARCHAR(1000) NOT NULL
);
