-- The DonateModels table behind DonateModel.ssdl (SQLite).
CREATE TABLE DonateModels (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstName TEXT,
    LastName TEXT,
    Address1 TEXT,
    Address2 TEXT,
    City TEXT,
    State TEXT,
    Zip TEXT,
    EmailAddress TEXT,
    PhoneAreaCode TEXT,
    PhonePrefix TEXT,
    PhoneNumber TEXT,
    Occupation TEXT,
    Amount DECIMAL NOT NULL,
    Count INTEGER NOT NULL,
    Modified DATETIME NOT NULL,
    PaymentProgress INTEGER NOT NULL
);
