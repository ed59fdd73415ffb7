-- Seed of the stand-ins' SQLite file: the POS tables that VellaTro reads, a few open tickets,
-- and the tables where the message server stand-in keeps what arrives.
CREATE TABLE Tickets (Id INTEGER PRIMARY KEY, TicketNumber NVARCHAR(50), RemainingAmount DECIMAL(16,2) NOT NULL, IsClosed INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Orders (Id INTEGER PRIMARY KEY, TicketId INTEGER NOT NULL, MenuItemName NVARCHAR(100), Price DECIMAL(16,2) NOT NULL, Quantity DECIMAL(16,3) NOT NULL, Taxes NVARCHAR(500), OrderTags NVARCHAR(500));
INSERT INTO Tickets VALUES (1, 'A-101', 87.50, 0), (2, NULL, 40, 0), (3, 'A-103', 12.75, 0), (4, 'A-104', 25, 0), (5, 'A-105', 60.25, 0), (6, 'A-106', 33, 1);
INSERT INTO Orders (TicketId, MenuItemName, Price, Quantity, Taxes, OrderTags) VALUES
  (1, 'Adana Kebap', 65, 1, 'KDV %10', NULL), (1, 'Ayran', 11.25, 2, 'KDV %10', 'Büyük'),
  (2, 'Lahmacun', 20, 2, NULL, NULL), (3, 'Çay', 4.25, 3, 'KDV %10', NULL),
  (4, 'Künefe', 25, 1, 'KDV %10', NULL), (5, 'Pide', 60.25, 1, 'KDV %10', 'Kaşarlı');
CREATE TABLE Tokens (Token TEXT PRIMARY KEY);
CREATE TABLE Terminals (Id TEXT PRIMARY KEY, User TEXT, TicketType TEXT, Terminal TEXT, Department TEXT, TicketId INTEGER);
CREATE TABLE TicketTags (TicketId INTEGER, TagName TEXT, Tag TEXT);
CREATE TABLE AutomationCommands (TicketId INTEGER, Name TEXT, Value TEXT);
CREATE TABLE Payments (Id INTEGER PRIMARY KEY, TicketId INTEGER, PaymentTypeName TEXT, Description TEXT, Amount DECIMAL(16,2));
