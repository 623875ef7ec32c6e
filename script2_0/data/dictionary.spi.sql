-- A dictionary plug-in (PluginType 2): its own entry, and one row per word the dictionary holds.
CREATE TABLE Plugin (PluginId INT, PluginName TEXT, PluginType INT, LoadPlugin INT);
INSERT INTO Plugin VALUES (2, 'Bible Dictionary', 2, 0);

CREATE TABLE pluginData (id INT, word TEXT, entry MEMO);
INSERT INTO pluginData VALUES (2, 'Bible Dictionary', 'Short entries for names and words of the Scripture text. Select a word and choose Dictionary.');
INSERT INTO pluginData VALUES (3, 'Boaz', 'Boaz: a wealthy man of Bethlehem, kinsman of Elimelech, who married Ruth; an ancestor of David.');
INSERT INTO pluginData VALUES (4, 'Naomi', 'Naomi: wife of Elimelech and mother-in-law of Ruth; her name means pleasant.');
INSERT INTO pluginData VALUES (5, 'Moab', 'Moab: the land east of the Dead Sea, home of Ruth the Moabitess.');
INSERT INTO pluginData VALUES (6, 'Cana', 'Cana: a village of Galilee, where the marriage feast was held.');
