-- A module: its moduleData row (load set 0 loads its first volume) and one more volume.
CREATE TABLE moduleData (module_id INT, module_title TEXT, module_load_set INT);
INSERT INTO moduleData VALUES (1, 'Prayers', 0);

CREATE TABLE Texts (id INT PRIMARY KEY, BookName TEXT, BookTable TEXT, NameTable TEXT, book_id_start INT, book_id_end INT, type INT, useView BIT);
INSERT INTO Texts VALUES (101, 'Prayers', 'prayer_lines', 'prayer_names', 1, -1, 2, 0);

CREATE TABLE prayer_names (id INT PRIMARY KEY, name TEXT, BookID INT);
INSERT INTO prayer_names VALUES (1, 'The Lord''s Prayer', 1);
INSERT INTO prayer_names VALUES (2, 'The Apostles'' Creed', 2);

CREATE TABLE prayer_lines (id INT PRIMARY KEY, book INT, chapter INT, verse INT, verseText MEMO, fkbook INT);
INSERT INTO prayer_lines VALUES (1, 1, 1, 1, 'Our Father which art in heaven, Hallowed be thy name.', 1);
INSERT INTO prayer_lines VALUES (2, 1, 1, 2, 'Thy kingdom come. Thy will be done in earth, as it is in heaven.', 1);
INSERT INTO prayer_lines VALUES (3, 1, 1, 3, 'Give us this day our daily bread.', 1);
INSERT INTO prayer_lines VALUES (4, 2, 1, 1, 'I believe in God the Father Almighty, Maker of heaven and earth:', 2);
INSERT INTO prayer_lines VALUES (5, 2, 1, 2, 'And in Jesus Christ his only Son our Lord.', 2);
