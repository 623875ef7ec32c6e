-- A reference plug-in: its Plugin row and the entry getEntry reads (pluginData.id = PluginId).
CREATE TABLE Plugin (PluginId INT, PluginName TEXT, PluginType INT, LoadPlugin INT);
INSERT INTO Plugin VALUES (1, 'Cross References', 1, 0);

CREATE TABLE pluginData (id INT, word TEXT, entry MEMO);
INSERT INTO pluginData VALUES (1, 'Cross References', 'Genesis 1:1 - John 1:1-3; Hebrews 11:3.
Genesis 1:3 - John 1:4-5; 2 Corinthians 4:6.
Genesis 2:2 - Exodus 20:11; Hebrews 4:4.
Ruth 1:1 - Judges 2:16; Genesis 12:10.
Ruth 2:1 - Ruth 3:2; Matthew 1:5.
John 1:1 - Genesis 1:1; 1 John 1:1.
John 2:1 - John 4:46; John 21:2.');
