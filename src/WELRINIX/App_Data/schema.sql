-- WELRINIX database (SQLite stands in for the SQL Server database).
CREATE TABLE Accounts (AccountID INTEGER PRIMARY KEY AUTOINCREMENT, Username TEXT NOT NULL, Email TEXT NOT NULL, Password TEXT NOT NULL,
    FirstName TEXT, LastName TEXT, BirthDate DATETIME, EmailVerified BIT);
CREATE TABLE Profiles (ProfileID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT NOT NULL, Avatar TEXT, MyPlace TEXT, Hobby TEXT,
    IMYH TEXT, IMSKYPE TEXT, IMMSN TEXT, Singature TEXT, StatusMarried BIT, JobID INT, DiplomaID INT,
    LocationID INT, ServiceLocationTypeID INT, CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE);
CREATE TABLE Jobs (JobID INTEGER PRIMARY KEY AUTOINCREMENT, JobName TEXT);
CREATE TABLE Diplomas (DiplomaID INTEGER PRIMARY KEY AUTOINCREMENT, DiplomaName TEXT);
CREATE TABLE AvatarFileNames (AvatarFileNameID INTEGER PRIMARY KEY AUTOINCREMENT, CreateDate DATETIME);
CREATE TABLE PhotoFileNames (PhotoFileNameID INTEGER PRIMARY KEY AUTOINCREMENT, CreateDate DATETIME);
CREATE TABLE VisibilityLevels (VisibilityLevelID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE PrivacyFlagTypes (PrivacyFlagTypeID INTEGER PRIMARY KEY, FieldName TEXT);
CREATE TABLE PrivacyFlags (PrivacyFlagID INTEGER PRIMARY KEY AUTOINCREMENT, ProfileID INT, PrivacyFlagTypeID INT, VisibilityLevelID INT);
CREATE TABLE Friends (FriendID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, MyFriendsAccountID INT, CreateDate DATETIME);
CREATE TABLE FriendInvitations (InvitationID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, Email TEXT, GUID TEXT, Message TEXT,
    CreateDate DATETIME, BecameAccountID INT);
CREATE TABLE Messages (MessageID INTEGER PRIMARY KEY AUTOINCREMENT, SentByAccountID INT, Subject TEXT, Body TEXT, CreateDate DATETIME);
CREATE TABLE MessageRecipients (MessageRecipientID INTEGER PRIMARY KEY AUTOINCREMENT, MessageID INT, AccountID INT);
CREATE TABLE Notifications (NotificationID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, Message TEXT, CreateDate DATETIME,
    ExtTagID TEXT, IsRead BIT, IsFriend BIT, ObjectType TEXT);
CREATE TABLE MailMessageDatas (MailMessageDataID INTEGER PRIMARY KEY AUTOINCREMENT, ToAddress TEXT, Subject TEXT, Body TEXT,
    CreateDate DATETIME, IsSent BIT);
CREATE TABLE TypeLocations (TypeLocationID INTEGER PRIMARY KEY, NameTypeLocation TEXT);
CREATE TABLE SystemLocations (LocationID INTEGER PRIMARY KEY AUTOINCREMENT, NameLocation TEXT, TypeLocationID INT,
    CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE);
CREATE TABLE UserLocations (LocationID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, NameLocation TEXT, Descripttion TEXT,
    TypeLocationID INT, CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE, Hidden BIT, CreateDate DATETIME);
CREATE TABLE MACAccessPointLocations (LocationID INTEGER PRIMARY KEY AUTOINCREMENT, MACAddress TEXT, NameLocation TEXT,
    CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE);
CREATE TABLE AlbumFiles (AlbumFileID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, MediaType INT, Title TEXT, Content TEXT,
    Thumbnail TEXT, CreateDate DATETIME, View INT DEFAULT 0, LocationID INT, ServiceLocationTypeID INT,
    CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE, PlaceName TEXT);
CREATE TABLE Files (FileID INTEGER PRIMARY KEY AUTOINCREMENT, AlbumFileID INT, FileName TEXT);
CREATE TABLE Comments (CommentID INTEGER PRIMARY KEY AUTOINCREMENT, AlbumID INT, AccountCommentID INT, CommentBody TEXT, CreateDate DATETIME);
CREATE TABLE Likes (LikeID INTEGER PRIMARY KEY AUTOINCREMENT, AlbumID INT, AccountID INT);
CREATE TABLE StatusUpdates (StatusID INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INT, Content TEXT, Placed TEXT, CreateDate DATETIME,
    LocationID INT, ServiceLocationTypeID INT, CoordX DOUBLE, CoordY DOUBLE, CoordZ DOUBLE, AttachVideoUrl TEXT, AttachContentUrl TEXT);
CREATE TABLE StatusLikes (StatusLikeID INTEGER PRIMARY KEY AUTOINCREMENT, StatusID INT, AccountID INT);
CREATE TABLE CommentStatusUpdates (CommentID INTEGER PRIMARY KEY AUTOINCREMENT, StatusID INT, AccountCommentID INT, CommentBody TEXT,
    CreateDate DATETIME);

INSERT INTO VisibilityLevels VALUES (1, 'Public'), (2, 'Friends'), (3, 'Private');
INSERT INTO PrivacyFlagTypes VALUES (1, 'FirstName'), (2, 'LastName'), (3, 'Birthday'), (4, 'StatusMarried'), (5, 'MyPlace'),
    (6, 'Email'), (7, 'CurrentJob'), (8, 'Diploma'), (9, 'Hobby'), (10, 'IMYH'), (11, 'IMSKYPE'), (12, 'IMMSN');
INSERT INTO Jobs (JobName) VALUES ('Student'), ('Engineer'), ('Teacher'), ('Doctor'), ('Other');
INSERT INTO Diplomas (DiplomaName) VALUES ('High school'), ('Bachelor'), ('Master'), ('Doctorate');
INSERT INTO TypeLocations VALUES (1, 'Home'), (2, 'Work'), (3, 'School'), (4, 'Restaurant'), (5, 'Other');
INSERT INTO SystemLocations (NameLocation, TypeLocationID, CoordX, CoordY, CoordZ) VALUES
    ('Ben Thanh Market', 5, 10.7725, 106.6980, 0), ('University of Science', 3, 10.7626, 106.6822, 0),
    ('Notre Dame Cathedral', 5, 10.7798, 106.6990, 0), ('Independence Palace', 5, 10.7770, 106.6953, 0),
    ('Tan Son Nhat Airport', 5, 10.8185, 106.6588, 0);
INSERT INTO MACAccessPointLocations (MACAddress, NameLocation, CoordX, CoordY, CoordZ) VALUES
    ('02:00:00:00:00:01', 'Ben Thanh Market Wi-Fi', 10.7725, 106.6980, 0), ('02:00:00:00:00:02', 'University of Science Wi-Fi', 10.7626, 106.6822, 0);
