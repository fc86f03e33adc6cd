-- Stands in for SQL Server: the two tables of the translation server that the code reads, in the
-- attached database [dbo]. int columns come back as int, XmlData as nvarchar, BinData as varbinary.
CREATE TABLE dbo.Languages (
    Id int,
    Id_LanguageName int,
    Id_Document int,
    IsOriginal int,
    LangCountry int
);
CREATE TABLE dbo.Paragraphs (
    Id int,
    IDV int,
    PIndex int,
    TransFlags int,
    LockState int,
    BinData varbinary,
    Id_Language int,
    Id_CheckList int,
    Id_CommentHistory int,
    Id_ParagraphState int,
    TransStateChangerId int,
    CheckOutInfo nvarchar,
    ForeignCheckOutInfo nvarchar,
    XmlData nvarchar,
    ProgressWeight int
);
