-- Sample data: the plainest data a run of the Library site needs (the tests use it too).
-- Dates are relative to the day the database is made, so overdue issues stay overdue.

-- ===== core =====
INSERT INTO tblDepartments (departmentname, departmentcode) VALUES
  ('Computer Science', 'CSE'), ('Electronics', 'ECE'), ('Mechanical', 'MEC'), ('Library', 'LIB');

INSERT INTO tblCourses (coursename, duration) VALUES ('B.Tech', 4), ('MBA', 2);

INSERT INTO tblBranches (courseid, branchname, departmentid) VALUES
  (1, 'CSE', 1), (1, 'ECE', 2), (1, 'MECH', 3), (2, 'Finance', NULL);

INSERT INTO tblSemesters (semestername) VALUES ('I'), ('II'), ('III'), ('IV'), ('V'), ('VI'), ('VII'), ('VIII');

INSERT INTO tblSections (sectionname) VALUES ('A'), ('B');

-- Roll numbers: yy + college code 521A0 + number (short form 08-123 or 08/123 expands to 08521A0123)
INSERT INTO tblStudents (rollno, studentname, courseid, branchid, semesterid, sectionid, batch, caste, blockbookissue) VALUES
  ('08521A0101', 'Anil Kumar',     1, 1, 5, 1, 2008, 'GE', false),
  ('08521A0102', 'Bhavani Rao',    1, 1, 5, 1, 2008, 'BK', false),
  ('08521A0103', 'Chandra Sekhar', 1, 1, 5, 1, 2008, 'SW', false),
  ('08521A0104', 'Deepa Reddy',    1, 1, 5, 1, 2008, 'GE', true),
  ('08521A0123', 'Eswar Prasad',   1, 2, 5, 1, 2008, 'GE', false),
  ('09521A0201', 'Farida Begum',   1, 3, 3, 2, 2009, 'BK', false);

INSERT INTO tblEmployees (empcode, employeename, designation, departmentid) VALUES
  ('N001', 'Lakshmi Devi',  'Librarian',           4),
  ('T101', 'Ravi Shankar',  'Professor',           1),
  ('T102', 'Suresh Babu',   'Assistant Professor', 2);

INSERT INTO tblUsers (usercode, password, levelid, studentid, employeeid) VALUES
  ('N001', 'lib123', 1, NULL, 1),
  ('T101', 'staff123', 2, NULL, 2),
  ('T102', 'staff123', 2, NULL, 3),
  ('08521A0101', 'stud123', NULL, 1, NULL),
  ('08521A0102', 'stud123', NULL, 2, NULL),
  ('08521A0123', 'stud123', NULL, 5, NULL);

INSERT INTO tblLibraryTitles (title) VALUES
  ('Data Structures'), ('Operating Systems'), ('Digital Electronics'), ('Thermodynamics'),
  ('Computer Networks'), ('Engineering Mathematics'), ('Database Systems'), ('Principles of Management');

INSERT INTO tblLibraryAuthors (authorname) VALUES
  ('Seymour Lipschutz'), ('Abraham Silberschatz'), ('Morris Mano'), ('P K Nag'),
  ('Andrew Tanenbaum'), ('B S Grewal'), ('Henry Korth'), ('Peter Drucker');

INSERT INTO tblLibraryPublishers (publishername) VALUES
  ('McGraw Hill'), ('Wiley'), ('Pearson'), ('Khanna Publishers');

INSERT INTO tblLibrarySubjects (subjectname, callno) VALUES
  ('Computer Science', '005'), ('Electronics', '621.3'), ('Mechanical Engineering', '621'),
  ('Mathematics', '510'), ('Management', '658');

INSERT INTO tblLibrarySuppliers (suppliername, address) VALUES
  ('Book Palace', 'Hyderabad'), ('Vidya Distributors', 'Vijayawada');

INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, departmentid, supplierid,
    callno, isbn, edition, pubyear, pages, cost, rackno, subrackno, booktype, receiveddate) VALUES
  (1, 1, 1, 1, 1, 1, 1, '005.73 LIP', '9780070601680', '2nd', 2006, 420, 350.00, 'R1', 'S1', 'T', current_date - 400),
  (2, 2, 2, 1, 1, 1, 1, '005.43 SIL', '9780471694663', '7th', 2005, 920, 550.00, 'R1', 'S2', 'T', current_date - 400),
  (3, 3, 3, 2, 1, 2, 2, '621.395 MAN', '9780131989245', '3rd', 2002, 600, 420.00, 'R2', 'S1', 'T', current_date - 300),
  (4, 4, 1, 3, 1, 3, 2, '621.402 NAG', '9780070151314', '4th', 2008, 800, 480.00, 'R3', 'S1', 'T', current_date - 200),
  (5, 5, 3, 1, 1, 1, 1, '004.6 TAN', '9780130661029', '4th', 2003, 900, 600.00, 'R1', 'S3', 'R', current_date - 100),
  (6, 6, 4, 4, 1, NULL, 2, '510 GRE', '9788174091956', '40th', 2007, 1300, 400.00, 'R4', 'S1', 'T', current_date - 50),
  (7, 7, 1, 1, 1, 1, 1, '005.74 KOR', '9780073523323', '5th', 2005, 1100, 650.00, 'R1', 'S4', 'T', current_date - 30),
  (8, 8, 2, 5, 2, NULL, 1, '658 DRU', '9780060878979', '1st', 1974, 840, 500.00, 'R5', 'S1', 'T', current_date - 10);

-- Copies: 1001.. (acc nos 1008 and 1015 are missing from the sequence)
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype, issuestatus, departmentid) VALUES
  (1, '1001', 'I', 'Y', NULL), (1, '1002', 'I', 'N', NULL), (1, '1003', 'I', 'N', NULL), (1, '1004', 'R', 'N', NULL),
  (2, '1005', 'I', 'Y', NULL), (2, '1006', 'I', 'N', NULL), (2, '1007', 'I', 'Y', NULL),
  (3, '1009', 'I', 'N', NULL), (3, '1010', 'I', 'N', NULL), (3, '1011', 'D', 'N', 2),
  (4, '1012', 'I', 'N', NULL), (4, '1013', 'B', 'N', NULL), (4, '1014', 'M', 'N', NULL),
  (5, '1016', 'R', 'N', NULL), (5, '1017', 'R', 'N', NULL),
  (6, '1018', 'I', 'N', NULL), (6, '1019', 'I', 'N', NULL), (6, '1020', 'I', 'Y', NULL),
  (7, '1021', 'I', 'N', NULL), (7, '1022', 'I', 'N', NULL),
  (8, '1023', 'I', 'N', NULL), (8, '1024', 'I', 'N', NULL);

INSERT INTO tblLibrarySettings (bookslimit, bblimit, generalbooks, stafflimit, gelending, bblending, swlending,
    stafflending, fineperday, excludesundays) VALUES (3, 4, 2, 5, 14, 180, 30, 60, 1.00, true);

INSERT INTO tblHolidays (holidaydate, description) VALUES
  (current_date + 3, 'Sample holiday'), (current_date + 40, 'Sample holiday');

-- Issues: 1001 overdue by 10 days with Anil; 1005 on time with Anil; 1007 overdue by 5 days with Ravi Shankar (staff);
-- 1020 overdue by 3 days with Eswar.
INSERT INTO tblLibraryIssues (accno, studentid, employeeid, category, issuetype, issuedate, duedate, issuedby) VALUES
  ('1001', 1, NULL, 'G', 'G', current_date - 24, current_date - 10, 1),
  ('1005', 1, NULL, 'G', 'G', current_date - 2, current_date + 12, 1),
  ('1007', NULL, 2, 'E', 'G', current_date - 65, current_date - 5, 1),
  ('1020', 5, NULL, 'G', 'G', current_date - 17, current_date - 3, 1);
