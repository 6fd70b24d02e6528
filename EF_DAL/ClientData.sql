-- Creates the ClientData database that ClientData.ssdl describes, with one operator for the login.
IF DB_ID(N'ClientData') IS NULL CREATE DATABASE [ClientData];
GO
USE [ClientData];
GO
CREATE TABLE [dbo].[Units] (
    [UnitID] uniqueidentifier NOT NULL PRIMARY KEY,
    [Index] int NOT NULL,
    [UserName] nvarchar(max) NULL,
    [LocateX] int NULL,
    [LocateY] int NULL,
    [CanBeDragged] bit NULL
);
GO
CREATE TABLE [dbo].[Operators] (
    [OperatorID] uniqueidentifier NOT NULL PRIMARY KEY,
    [UserName] nvarchar(max) NOT NULL,
    [Password] nvarchar(max) NULL
);
GO
CREATE TABLE [dbo].[Proposals] (
    [ProposalID] uniqueidentifier NOT NULL PRIMARY KEY,
    [Index] int NOT NULL,
    [Title] nvarchar(max) NOT NULL,
    [Detail] nvarchar(max) NULL,
    [CreateTime] datetime NULL,
    [FinishTime] datetime NULL,
    [IsFinish] bit NOT NULL,
    [IsVoteOrElect] bit NOT NULL,
    [Result1] smallint NULL,
    [Result2] smallint NULL,
    [Result3] smallint NULL,
    [Result4] smallint NULL,
    [Result5] smallint NULL,
    [ResultNone] smallint NULL,
    [VoteMode] tinyint NULL,
    [VoteIsRateEnable] bit NULL,
    [VoteRate] tinyint NULL,
    [ElectMode] tinyint NULL,
    [ElectCandidate1] nvarchar(max) NULL,
    [ElectCandidate2] nvarchar(max) NULL,
    [ElectCandidate3] nvarchar(max) NULL,
    [ElectCandidate4] nvarchar(max) NULL,
    [ElectCandidate5] nvarchar(max) NULL,
    [CheckInShould] smallint NULL,
    [CheckInActual] smallint NULL,
    [VoteResultActual] smallint NULL
);
GO
CREATE TABLE [dbo].[CheckIns] (
    [CheckInID] uniqueidentifier NOT NULL PRIMARY KEY,
    [Index] int NOT NULL,
    [UserName] nvarchar(max) NULL,
    [Photo] varbinary(max) NULL
);
GO
-- Operator admin; the password is stored as the lowercase MD5 hex of "admin", as CommonHelper.GetMD5 gives it.
DECLARE @UserName nvarchar(max) = N'admin';
DECLARE @Password nvarchar(max) = N'21232f297a57a5a743894a0e4a801fc3';
IF NOT EXISTS (SELECT * FROM [dbo].[Operators] WHERE [UserName] = @UserName)
    INSERT INTO [dbo].[Operators] ([OperatorID], [UserName], [Password]) VALUES (NEWID(), @UserName, @Password);
GO
