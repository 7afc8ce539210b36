-- Interface settings read and written by PosDBProc: VAL1 holds the login token, VAL2 its expiry time.
CREATE TABLE POS_INTERFACE (
    ID INTEGER PRIMARY KEY,
    NAME TEXT,
    APPKEY TEXT,
    APPSECRET TEXT,
    URL TEXT,
    VAL1 TEXT,
    VAL2 TEXT
);
