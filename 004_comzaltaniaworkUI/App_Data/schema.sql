-- Schema of the site's SQLite database (one table per entity of _Context), applied with sqlite3
-- when the database file is missing. Every table has Id, State, Createtime and Savetime from BaseInfo.
CREATE TABLE AdminInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  UId text, Detail text, Result text, UIp text);
CREATE TABLE AboutInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, Title text, Detail text, Type int NOT NULL);
CREATE TABLE BlackInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  UId text, Descript text);
CREATE TABLE CardInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, UserId int NOT NULL, MealId int, Code text, TotalTimes int NOT NULL, UseTimes int NOT NULL, Detail text, Descript text);
CREATE TABLE GameInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  CnName text, Url text);
CREATE TABLE GoodInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, UserId int NOT NULL, CnName text, Price real NOT NULL, Descript text, Detail text);
CREATE TABLE ItemInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, TypeId int NOT NULL, Name text, Price real NOT NULL, CnName text, MaxValue real NOT NULL, OneValue real NOT NULL);
CREATE TABLE LogInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, UserId int NOT NULL, CardId int NOT NULL, UId text, UIp text, "Before" text, "After" text, Result text);
CREATE TABLE MealInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, UserId int NOT NULL, CnName text, Detail text, Descript text, Price real NOT NULL);
CREATE TABLE OrderInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, UserId int NOT NULL, GoodId int NOT NULL, TotalPay real NOT NULL, Detail text);
CREATE TABLE TypeInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  GameId int NOT NULL, CnName text, Type int NOT NULL);
CREATE TABLE UserInfoes (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  UserName text, Password text, Email text, Balance real NOT NULL, Charge real NOT NULL, VIP int NOT NULL, Inviter int NOT NULL, ShopLv int NOT NULL);
CREATE TABLE UserGames (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Createtime datetime NOT NULL, Savetime datetime NOT NULL,
  UserID int NOT NULL, GameID int NOT NULL);

-- The first account: admin (State 1, administrator), password admin123 stored as its MD5 hex.
INSERT INTO UserInfoes (State, Createtime, Savetime, UserName, Password, Email, Balance, Charge, VIP, Inviter, ShopLv)
  VALUES (1, datetime('now', 'localtime'), datetime('now', 'localtime'), 'admin', '0192023a7bbd73250516f069df18b500', '', 0, 0, 0, 0, 0);
