-- Stand-in rows of POS_INTERFACE that point the module at stubs/TripServer on 127.0.0.1:5080, with the
-- client that its trips.json registers: 1 SYRONOR, 5 the flight-only legacy MHKY interface, 6 MHKY.
-- For MHKY, APPSECRET is the path of the private key file, relative to the repository root.
INSERT INTO POS_INTERFACE (ID, NAME, APPKEY, APPSECRET, URL) VALUES (1, 'SYRONOR', 'pos-demo', 'syronor-demo-secret', 'http://127.0.0.1:5080');
INSERT INTO POS_INTERFACE (ID, NAME, APPKEY, APPSECRET, URL) VALUES (5, 'MHKY legacy', 'pos-demo', 'stubs/keys/mhky_private.key', 'http://127.0.0.1:5080');
INSERT INTO POS_INTERFACE (ID, NAME, APPKEY, APPSECRET, URL) VALUES (6, 'MHKY', 'pos-demo', 'stubs/keys/mhky_private.key', 'http://127.0.0.1:5080');
