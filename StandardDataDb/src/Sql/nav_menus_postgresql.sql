-- Navigation menus (function buttons) of the back office and the terminal screens, with their
-- defaults (appsetts menudef_<ctrlmode>_<type>). Run after install_postgresql.sql, again at will:
-- it deletes the menus it owns (fixed ids), their categories and items, and inserts them again.

DELETE FROM menuitems WHERE menucatid IN (SELECT id FROM menucats WHERE menuid IN ('ba000000-0000-0000-0001-000000000001', 'ba000000-0000-0000-0001-000000000002', 'ba000000-0000-0000-0001-000000000003', 'ba000000-0000-0000-0001-000000000004', 'ba000000-0000-0000-0001-000000000005', 'ba000000-0000-0000-0001-000000000006'));
DELETE FROM menucats WHERE menuid IN ('ba000000-0000-0000-0001-000000000001', 'ba000000-0000-0000-0001-000000000002', 'ba000000-0000-0000-0001-000000000003', 'ba000000-0000-0000-0001-000000000004', 'ba000000-0000-0000-0001-000000000005', 'ba000000-0000-0000-0001-000000000006');
DELETE FROM menus WHERE id IN ('ba000000-0000-0000-0001-000000000001', 'ba000000-0000-0000-0001-000000000002', 'ba000000-0000-0000-0001-000000000003', 'ba000000-0000-0000-0001-000000000004', 'ba000000-0000-0000-0001-000000000005', 'ba000000-0000-0000-0001-000000000006');
DELETE FROM appsetts WHERE name IN ('menudef_10_13', 'menudef_2_10', 'menudef_1_10', 'menudef_3_10', 'menudef_1_20', 'menudef_20_13') AND cashregisterid IS NULL AND userjobid IS NULL AND userid IS NULL AND apiauthid IS NULL;

-- Admin navigation: ctrlmode 10, type 13
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000001', 'Admin navigation', 10, 13, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_10_13', 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000001', 'Articles', 0, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Items', 95200, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Groups', 95201, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Recipes', 95202, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Customers', 95204, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Companies', 95205, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Images', 95206, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001'),
 ('Modifiers', 95207, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000001');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000002', 'Restaurant', 1, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Menus', 95220, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Labels', 95221, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Display Groups', 95222, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Periods', 95223, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Price Levels', 95224, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Tables', 95225, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Floor Designer', 95226, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Kitchen Notes', 95227, NULL, 0, 7, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Kitchen Tickets', 95228, NULL, 0, 8, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002'),
 ('Order States', 95229, NULL, 0, 9, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000002');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000003', 'System', 2, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Payments', 95230, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Currencies', 95231, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Delete Codes', 95232, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Discounts', 95233, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Gratuities', 95234, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Denominations', 95235, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('Users', 95240, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('POS', 95241, NULL, 0, 7, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003'),
 ('User Jobs', 95243, NULL, 0, 8, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000003');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000004', 'Reports', 3, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Reports', 95250, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('User Sessions', 95252, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('Transactions', 95253, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('Audit Trail', 95254, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('Clock-ins', 95255, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('End of Days', 95256, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004'),
 ('Cashups', 95257, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000004');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000005', 'Settings', 4, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Store Settings', 95270, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Terminal Settings', 95273, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Printer Groups', 95274, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Departments', 95275, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Rev Centers', 95276, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Permissions', 95277, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005'),
 ('Device Profiles', 95278, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000005');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000006', 'Support', 5, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Help', 95280, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Welcome', 95281, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Messages', 95285, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Support Settings', 95290, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('All Menus', 95291, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Security Profiles', 95292, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Taxes', 95293, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('New Install', 95294, NULL, 0, 7, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006'),
 ('Wipe Out', 95295, NULL, 0, 8, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000006');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000007', 'Sync', 6, 12, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000001');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('API Auths', 95296, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Run SQL', 95298, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Multisite Syncs', 95299, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Import Syncs', 95301, NULL, 0, 3, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Out Orders', 95320, NULL, 0, 4, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Out Payments', 95321, NULL, 0, 5, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007'),
 ('Import from JSON', 95350, NULL, 0, 6, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000007');

-- Floor navigation: ctrlmode 2, type 10
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000002', 'Floor navigation', 2, 10, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_2_10', 'ba000000-0000-0000-0001-000000000002');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000008', 'Navigation', 0, 1, 6, 1, true, true, 'ba000000-0000-0000-0001-000000000002');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('New Tab', 235, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000008'),
 ('Misc', 15500, NULL, 1, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000008'),
 ('Reports', 1201, NULL, 2, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000008'),
 ('Logout', 95002, NULL, 3, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000008');

-- Order navigation: ctrlmode 1, type 10
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000003', 'Order navigation', 1, 10, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_1_10', 'ba000000-0000-0000-0001-000000000003');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000009', 'Navigation', 0, 1, 6, 1, true, true, 'ba000000-0000-0000-0001-000000000003');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Send', 95007, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009'),
 ('Settle', 7783, NULL, 1, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009'),
 ('Split', 721, NULL, 2, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009'),
 ('Transfer', 559, NULL, 3, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009'),
 ('Misc', 15500, NULL, 4, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009'),
 ('Back', 95002, NULL, 5, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000009');

-- Settle navigation: ctrlmode 3, type 10
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000004', 'Settle navigation', 3, 10, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_3_10', 'ba000000-0000-0000-0001-000000000004');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000010', 'Navigation', 0, 1, 6, 1, true, true, 'ba000000-0000-0000-0001-000000000004');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Cash', 561, 'd687710e-d99d-4938-bfc6-d4712552a95b', 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000010'),
 ('Finalize', 95009, NULL, 1, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000010'),
 ('Back', 95002, NULL, 2, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000010');

-- Miscellaneous functions: ctrlmode 1, type 20
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000005', 'Miscellaneous functions', 1, 20, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_1_20', 'ba000000-0000-0000-0001-000000000005');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000011', 'Functions', 0, 4, 3, 1, true, true, 'ba000000-0000-0000-0001-000000000005');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Drawer', 1102, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000011'),
 ('Cashup', 1111, NULL, 1, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000011'),
 ('End of Day', 650, NULL, 2, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000011');

-- Kitchen navigation: ctrlmode 20, type 13
INSERT INTO menus (id, name, ctrlmode, type, isactive) VALUES ('ba000000-0000-0000-0001-000000000006', 'Kitchen navigation', 20, 13, true);
INSERT INTO appsetts (name, valueid) VALUES ('menudef_20_13', 'ba000000-0000-0000-0001-000000000006');
INSERT INTO menucats (id, name, displayweight, rows, columns, pages, isvisible, isactive, menuid) VALUES ('ba000000-0000-0000-0002-000000000012', 'Navigation', 0, 6, 1, 1, true, true, 'ba000000-0000-0000-0001-000000000006');
INSERT INTO menuitems (name, fnnr, fnarg1, posx, posy, rowspan, colspan, backcolor, fontcolor, isactive, menucatid) VALUES
 ('Bump', 3001, NULL, 0, 0, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000012'),
 ('Recall', 3011, NULL, 0, 1, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000012'),
 ('Logout', 95002, NULL, 0, 2, 1, 1, -12156236, -1, true, 'ba000000-0000-0000-0002-000000000012');
-- Fresh statistics for the planner, else the menu load (menus joined to their categories, items and
-- articles) of a new database takes half a minute once only the menu tables have been auto-analyzed.
ANALYZE;
