-- Stands in for SQL Server: sample data for the stand-in. One document (7) with an English (1033)
-- and a Korean (1042) language row; paragraphs in the form Atom.Load reads.
INSERT INTO dbo.Languages VALUES (10, 1, 7, 1, 1033);
INSERT INTO dbo.Languages VALUES (11, 2, 7, 0, 1042);
INSERT INTO dbo.Paragraphs (Id, PIndex, TransFlags, LockState, Id_Language, Id_ParagraphState, XmlData, BinData) VALUES
    (101, 1, 0, 0, 10, 2, '<paragraph PIndex="1"><text>Open the file.</text></paragraph>', NULL),
    (102, 2, 0, 0, 10, 1, '<paragraph PIndex="2"><text>Click <tag id="1" data="PABiAD4A"/>Save<tag id="2" data="PAAvAGIAPgA="/>. Then close it.</text></paragraph>', X'48006900'),
    (103, 3, 0, 0, 10, 1, '<paragraph PIndex="3"><text>Print the page.</text></paragraph>', NULL),
    (201, 1, 0, 0, 11, 2, '<paragraph PIndex="1"><text>파일을 여세요.</text></paragraph>', NULL),
    (203, 3, 0, 0, 11, 1, '<paragraph PIndex="3"><text></text></paragraph>', NULL);
