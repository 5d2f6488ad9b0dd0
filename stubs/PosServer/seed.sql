-- The demo shop's rows in the shop database (loaded by scripts/db.sh after the schema). The POS
-- stand-in reads the shop's identity from here too; WebAPIPortKey is its default port.
REPLACE INTO system_config (`key`, `value`) VALUES
  ('shop_code', '10000000010001'),
  ('shop_key', 'demo-shop-key-0001'),
  ('shop_name', '演示餐厅'),
  ('shop_org', '1001');

REPLACE INTO dictionary_data (data_key, data_value) VALUES
  ('ServiceIPListKey', '127.0.0.1'),
  ('WebAPIPortKey', '17560');
