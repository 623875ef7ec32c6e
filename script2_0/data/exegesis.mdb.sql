-- The main database, exegesis.mdb: its schema and a small seed. Declared types follow what the
-- code's casts read: INT and COUNTER as Int32, BIT as Boolean, TEXT and MEMO as String.

CREATE TABLE APP_PARAMS (ParamName TEXT, ParamValue TEXT, ParamType TEXT, Description TEXT);
INSERT INTO APP_PARAMS VALUES ('APP_DOCS_PATH', 'docs', 'S', 'Documents folder');
INSERT INTO APP_PARAMS VALUES ('HISTORY_MAX', '20', 'N', 'Entries kept in each history list');
INSERT INTO APP_PARAMS VALUES ('HTTP_START_URL', 'DEFAULT', 'S', 'Browser home page');
INSERT INTO APP_PARAMS VALUES ('HTTP_TOOLS_START', 'http://www.tools-home.example', 'S', 'Tools Home page');
INSERT INTO APP_PARAMS VALUES ('TEXT_EXTERN_EDIT', 'textedit.sh', 'S', 'External Text Editor');

CREATE TABLE DefinedFonts (OBJECT_KEY INT PRIMARY KEY, Name TEXT, Descriptor TEXT, Face TEXT, size INT, Bold BIT, forecolor TEXT);
INSERT INTO DefinedFonts VALUES (1, 'MAIN_DOC', 'Main document', 'Times New Roman', 12, 0, 'Black');
INSERT INTO DefinedFonts VALUES (2, 'NOTES', 'Notes and bookmarks', 'Arial', 10, 0, 'Navy');
CREATE VIEW ObjectFonts AS SELECT * FROM DefinedFonts ORDER BY OBJECT_KEY;

-- Volumes: type 1 is a Bible; useView gives it the chapter list ChapterHeader.
CREATE TABLE Texts (id INT PRIMARY KEY, BookName TEXT, BookTable TEXT, NameTable TEXT, book_id_start INT, book_id_end INT, type INT, useView BIT);
INSERT INTO Texts VALUES (1, 'King James Bible', 'bible_verses', 'bible_books', 1, -1, 1, 1);
INSERT INTO Texts VALUES (2, 'Aesop''s Fables', 'fable_lines', 'fable_names', 1, -1, 2, 0);

CREATE TABLE bible_books (id INT PRIMARY KEY, name TEXT, BookID INT);
INSERT INTO bible_books VALUES (1, 'Genesis', 1);
INSERT INTO bible_books VALUES (2, 'Ruth', 2);
INSERT INTO bible_books VALUES (3, 'John', 3);

CREATE TABLE bible_verses (id INT PRIMARY KEY, book INT, chapter INT, verse INT, verseText MEMO, fkbook INT);
INSERT INTO bible_verses VALUES (1, 1, 1, 1, 'In the beginning God created the heaven and the earth.', 1);
INSERT INTO bible_verses VALUES (2, 1, 1, 2, 'And the earth was without form, and void; and darkness was upon the face of the deep. And the Spirit of God moved upon the face of the waters.', 1);
INSERT INTO bible_verses VALUES (3, 1, 1, 3, 'And God said, Let there be light: and there was light.', 1);
INSERT INTO bible_verses VALUES (4, 1, 1, 4, 'And God saw the light, that it was good: and God divided the light from the darkness.', 1);
INSERT INTO bible_verses VALUES (5, 1, 2, 1, 'Thus the heavens and the earth were finished, and all the host of them.', 1);
INSERT INTO bible_verses VALUES (6, 1, 2, 2, 'And on the seventh day God ended his work which he had made; and he rested on the seventh day from all his work which he had made.', 1);
INSERT INTO bible_verses VALUES (7, 1, 2, 3, 'And God blessed the seventh day, and sanctified it: because that in it he had rested from all his work which God created and made.', 1);
INSERT INTO bible_verses VALUES (8, 2, 1, 1, 'Now it came to pass in the days when the judges ruled, that there was a famine in the land. And a certain man of Bethlehemjudah went to sojourn in the country of Moab, he, and his wife, and his two sons.', 2);
INSERT INTO bible_verses VALUES (9, 2, 1, 2, 'And the name of the man was Elimelech, and the name of his wife Naomi, and the name of his two sons Mahlon and Chilion, Ephrathites of Bethlehemjudah. And they came into the country of Moab, and continued there.', 2);
INSERT INTO bible_verses VALUES (10, 2, 1, 3, 'And Elimelech Naomi''s husband died; and she was left, and her two sons.', 2);
INSERT INTO bible_verses VALUES (11, 2, 2, 1, 'And Naomi had a kinsman of her husband''s, a mighty man of wealth, of the family of Elimelech; and his name was Boaz.', 2);
INSERT INTO bible_verses VALUES (12, 2, 2, 2, 'And Ruth the Moabitess said unto Naomi, Let me now go to the field, and glean ears of corn after him in whose sight I shall find grace. And she said unto her, Go, my daughter.', 2);
INSERT INTO bible_verses VALUES (13, 2, 2, 3, 'And she went, and came, and gleaned in the field after the reapers: and her hap was to light on a part of the field belonging unto Boaz, who was of the kindred of Elimelech.', 2);
INSERT INTO bible_verses VALUES (14, 3, 1, 1, 'In the beginning was the Word, and the Word was with God, and the Word was God.', 3);
INSERT INTO bible_verses VALUES (15, 3, 1, 2, 'The same was in the beginning with God.', 3);
INSERT INTO bible_verses VALUES (16, 3, 1, 3, 'All things were made by him; and without him was not any thing made that was made.', 3);
INSERT INTO bible_verses VALUES (17, 3, 1, 4, 'In him was life; and the life was the light of men.', 3);
INSERT INTO bible_verses VALUES (18, 3, 1, 5, 'And the light shineth in darkness; and the darkness comprehended it not.', 3);
INSERT INTO bible_verses VALUES (19, 3, 2, 1, 'And the third day there was a marriage in Cana of Galilee; and the mother of Jesus was there:', 3);
INSERT INTO bible_verses VALUES (20, 3, 2, 2, 'And both Jesus was called, and his disciples, to the marriage.', 3);
INSERT INTO bible_verses VALUES (21, 3, 2, 3, 'And when they wanted wine, the mother of Jesus saith unto him, They have no wine.', 3);

-- The chapter list of the Bible volume: one row per book and chapter.
CREATE VIEW ChapterHeader AS SELECT DISTINCT b.id AS id, b.name AS name, v.chapter AS chapter
	FROM bible_verses v INNER JOIN bible_books b ON v.fkbook = b.id;

CREATE TABLE fable_names (id INT PRIMARY KEY, name TEXT, BookID INT);
INSERT INTO fable_names VALUES (1, 'The Fox and the Grapes', 1);
INSERT INTO fable_names VALUES (2, 'The Wolf and the Lamb', 2);
INSERT INTO fable_names VALUES (3, 'The Lion and the Mouse', 3);

CREATE TABLE fable_lines (id INT PRIMARY KEY, book INT, chapter INT, verse INT, verseText MEMO, fkbook INT);
INSERT INTO fable_lines VALUES (1, 1, 1, 1, 'A famished Fox saw some clusters of ripe black grapes hanging from a trellised vine.', 1);
INSERT INTO fable_lines VALUES (2, 1, 1, 2, 'She resorted to all her tricks to get at them, but wearied herself in vain, for she could not reach them.', 1);
INSERT INTO fable_lines VALUES (3, 1, 1, 3, 'At last she turned away, hiding her disappointment and saying: "The Grapes are sour, and not ripe as I thought."', 1);
INSERT INTO fable_lines VALUES (4, 2, 1, 1, 'A Wolf, meeting with a Lamb astray from the fold, resolved not to lay violent hands on him, but to find some plea to justify to the Lamb the Wolf''s right to eat him.', 2);
INSERT INTO fable_lines VALUES (5, 2, 1, 2, 'The tyrant will always find a pretext for his tyranny.', 2);
INSERT INTO fable_lines VALUES (6, 3, 1, 1, 'A Lion was awakened from sleep by a Mouse running over his face.', 3);
INSERT INTO fable_lines VALUES (7, 3, 1, 2, 'Rising up angrily, he caught him and was about to kill him, when the Mouse piteously entreated, saying: "If you would only spare my life, I would be sure to repay your kindness."', 3);
INSERT INTO fable_lines VALUES (8, 3, 1, 3, 'Little friends may prove great friends.', 3);

-- Digital books: each book's pages are rows num, page, text of its own table.
CREATE TABLE DigitalTexts (id INT PRIMARY KEY, name TEXT, pageCount INT, booktable TEXT, displayOrder INT, active BIT);
INSERT INTO DigitalTexts VALUES (1, 'Poor Richard''s Sayings', 4, 'dbook_richard', 1, 1);
INSERT INTO DigitalTexts VALUES (2, 'The Imitation of Christ', 3, 'dbook_imitation', 2, 1);

CREATE TABLE dbook_richard (num INTEGER PRIMARY KEY AUTOINCREMENT, page TEXT, text MEMO);
INSERT INTO dbook_richard (page, text) VALUES ('Poor Richard: Page 1', 'Early to bed and early to rise, makes a man healthy, wealthy and wise.');
INSERT INTO dbook_richard (page, text) VALUES ('Poor Richard: Page 2', 'Lost time is never found again.');
INSERT INTO dbook_richard (page, text) VALUES ('Poor Richard: Page 3', 'Well done is better than well said.');
INSERT INTO dbook_richard (page, text) VALUES ('Poor Richard: Page 4', 'Early morning hath gold in its mouth.');

CREATE TABLE dbook_imitation (num INTEGER PRIMARY KEY AUTOINCREMENT, page TEXT, text MEMO);
INSERT INTO dbook_imitation (page, text) VALUES ('Imitation: Page 1', 'He that followeth me, walketh not in darkness, saith the Lord.');
INSERT INTO dbook_imitation (page, text) VALUES ('Imitation: Page 2', 'These are the words of Christ, by which we are taught how we ought to imitate His life and manners.');
INSERT INTO dbook_imitation (page, text) VALUES ('Imitation: Page 3', 'Let therefore our chiefest endeavour be, to meditate upon the life of Jesus Christ.');

CREATE TABLE ScriptureBookMarks (id INTEGER PRIMARY KEY AUTOINCREMENT, PageId INT, PageTitle TEXT, NoteTitle TEXT, NoteText MEMO, isBookMarkOnly BIT, ParentTable TEXT, ParentDescr TEXT, fkParent INT, BookMarkType INT, SearchKeys TEXT, VolId INT);
CREATE TABLE BookMarks (id INTEGER PRIMARY KEY AUTOINCREMENT, PageId INT, PageTitle TEXT, NoteTitle TEXT, NoteText MEMO, isBookMarkOnly BIT, ParentTable TEXT, ParentDescr TEXT, fkParent INT, BookMarkType INT, SearchKeys TEXT);

-- The browser's bookmarks.
CREATE TABLE BrowserBookmarks (id INTEGER PRIMARY KEY AUTOINCREMENT, address TEXT, name TEXT, description TEXT);

CREATE TABLE Bibliography (BibliographyEntryID INTEGER PRIMARY KEY AUTOINCREMENT, Title TEXT, Publisher TEXT, Location TEXT, Format INT, Catagory INT, SecondaryCatagories TEXT, FormatNotes TEXT, Notes MEMO);
INSERT INTO Bibliography (Title, Publisher, Location, Format, Catagory, SecondaryCatagories, FormatNotes, Notes)
	VALUES ('The Pilgrim''s Progress', 'Nathaniel Ponder', 'London', 1, 1, 'ALL,HIS,', 'NA', 'First part published 1678.');
INSERT INTO Bibliography (Title, Publisher, Location, Format, Catagory, SecondaryCatagories, FormatNotes, Notes)
	VALUES ('The Imitation of Christ', 'Macmillan', 'London', 1, 2, 'DEV,', 'NA', 'Translated from the Latin.');
