-- The Galnelin database: one file serves the Courier and Futures.
-- Enum columns keep one numbering in both programs:
--   Priority      0 Normal, 1 Low, 2 High (as MailPriority)
--   Status        of a client service: 0 Active, 1 Inactive
--   RecordingType of a service: 0 Group (a message to every client of the service), 1 Record
-- Booleans are 0 or 1.

CREATE TABLE Clients (
    ClientID INTEGER PRIMARY KEY AUTOINCREMENT,
    FullName TEXT NOT NULL DEFAULT '',
    Address TEXT NOT NULL DEFAULT '',
    City TEXT NOT NULL DEFAULT '',
    State TEXT NOT NULL DEFAULT '',
    PostalCode TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Telephones (
    TelephoneID INTEGER PRIMARY KEY AUTOINCREMENT,
    ClientID INTEGER NOT NULL,
    Number TEXT NOT NULL DEFAULT '',
    Description TEXT NOT NULL DEFAULT '',
    IsDefault INTEGER NOT NULL DEFAULT 0
);

-- SMS gateways: a message to Address@Extension reaches the telephone.
CREATE TABLE Providers (
    ProviderID INTEGER PRIMARY KEY AUTOINCREMENT,
    ProviderName TEXT NOT NULL DEFAULT '',
    Extension TEXT NOT NULL DEFAULT ''
);

-- E-mail/SMS addresses of the clients; Address is the part before the provider's extension.
CREATE TABLE Addresses (
    AddressID INTEGER PRIMARY KEY AUTOINCREMENT,
    ClientID INTEGER NOT NULL DEFAULT 0,
    Address TEXT NOT NULL DEFAULT '',
    ProviderID INTEGER NOT NULL DEFAULT 0,
    IsDefault INTEGER NOT NULL DEFAULT 0
);

-- Schedule is the text of ScheduleBase.Serialize.
CREATE TABLE Schedules (
    ScheduleID INTEGER PRIMARY KEY AUTOINCREMENT,
    Schedule TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Services (
    ServiceID INTEGER PRIMARY KEY AUTOINCREMENT,
    ServiceName TEXT NOT NULL DEFAULT '',
    RecordingType INTEGER NOT NULL DEFAULT 0,
    Tracking INTEGER NOT NULL DEFAULT 0,
    TrackingPrefix TEXT NOT NULL DEFAULT '',
    ScheduleID INTEGER NOT NULL DEFAULT 0,
    Subject TEXT NOT NULL DEFAULT '',
    Message TEXT NOT NULL DEFAULT ''
);

CREATE TABLE ClientServices (
    ClientServiceID INTEGER PRIMARY KEY AUTOINCREMENT,
    ClientID INTEGER NOT NULL,
    ServiceID INTEGER NOT NULL,
    AddressID INTEGER NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0,
    Priority INTEGER NOT NULL DEFAULT 0,
    Date DATETIME
);

CREATE TABLE Groups (
    GroupID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupName TEXT NOT NULL DEFAULT ''
);

CREATE TABLE GroupRelationships (
    RelationID INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupID INTEGER NOT NULL,
    ClientID INTEGER NOT NULL
);

CREATE TABLE Appointments (
    AppointmentID INTEGER PRIMARY KEY AUTOINCREMENT,
    ClientID INTEGER NOT NULL DEFAULT 0,
    AddressID INTEGER NOT NULL DEFAULT 0,
    DueTime DATETIME NOT NULL,
    Tracking INTEGER NOT NULL DEFAULT 0,
    Subject TEXT NOT NULL DEFAULT '',
    Message TEXT NOT NULL DEFAULT ''
);

-- Delivery records: ReferenceID is an appointment, or a service when IsSchedule.
CREATE TABLE Records (
    RecordID INTEGER PRIMARY KEY AUTOINCREMENT,
    Priority INTEGER NOT NULL DEFAULT 0,
    TrackingNo TEXT NOT NULL DEFAULT '',
    AddressID INTEGER NOT NULL DEFAULT 0,
    ReferenceID INTEGER NOT NULL DEFAULT 0,
    IsSchedule INTEGER NOT NULL DEFAULT 0,
    DateSent DATETIME,
    Status INTEGER NOT NULL DEFAULT 0,
    MessageID TEXT NOT NULL DEFAULT ''
);

CREATE TABLE Errors (
    ErrorID INTEGER PRIMARY KEY AUTOINCREMENT,
    Date DATETIME NOT NULL,
    Error TEXT NOT NULL DEFAULT ''
);

-- A client's services with the service's name.
CREATE VIEW ClientServiceList AS
    SELECT cs.ClientServiceID, cs.ClientID, cs.ServiceID, cs.AddressID, s.ServiceName, cs.Status, cs.Priority, cs.Date
    FROM ClientServices cs INNER JOIN Services s ON s.ServiceID = cs.ServiceID;

-- A client's groups with the group's name.
CREATE VIEW ClientGroupList AS
    SELECT r.RelationID, r.ClientID, r.GroupID, g.GroupName
    FROM GroupRelationships r INNER JOIN Groups g ON g.GroupID = r.GroupID;

-- The client editor saves a client service's status, priority and address through the view.
CREATE TRIGGER ClientServiceListUpdate INSTEAD OF UPDATE ON ClientServiceList
BEGIN
    UPDATE ClientServices SET Status = NEW.Status, Priority = NEW.Priority, AddressID = NEW.AddressID
    WHERE ClientServiceID = OLD.ClientServiceID;
END;
