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

-- ===== departments =====
-- 1011 is the copy of Digital Electronics that the core rows give to Electronics (booktype D).
INSERT INTO tblLibraryDeptIssues (accno, departmentid, issuedate) VALUES ('1011', 2, current_date - 60);
-- The department tests' rows (tests/DepartmentTests.cs): Machine Design DP01-DP04 and Heat Transfer DP05-DP06 free, DP07 reference.
INSERT INTO tblLibraryTitles (title) VALUES ('Machine Design'), ('Heat Transfer');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('V B Bhandari'), ('J P Holman');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, callno, cost, rackno, subrackno, booktype)
SELECT t.titleid, au.authorid, 1, 3, 1, v.callno, 500, 'R3', 'S3', 'T'
FROM (VALUES ('Machine Design', 'V B Bhandari', '621.815 BHA'), ('Heat Transfer', 'J P Holman', '621.402 HOL')) v (title, author, callno)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryAuthors au ON au.authorname = v.author;
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype)
SELECT b.slno, v.accno, v.booktype FROM (VALUES ('DP01', 'Machine Design', 'I'), ('DP02', 'Machine Design', 'I'),
    ('DP03', 'Machine Design', 'I'), ('DP04', 'Machine Design', 'I'), ('DP05', 'Heat Transfer', 'I'),
    ('DP06', 'Heat Transfer', 'I'), ('DP07', 'Heat Transfer', 'R')) v (accno, title, booktype)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryBooks b ON b.titleid = t.titleid;

INSERT INTO tblLibraryEquipments (equipdescription, specification, supplier, supplierno, deptinventryno) VALUES
  ('Barcode scanner', 'USB, 1D/2D', 'Book Palace', 'BS-2231', 'LIB/EQ/001'),
  ('Computer', 'Core i5, 8 GB RAM, 500 GB', 'Vidya Distributors', 'PC-7781', 'LIB/EQ/002'),
  ('Laser printer', 'A4 mono, 20 ppm', 'Vidya Distributors', 'LP-1002', 'LIB/EQ/003');

-- ===== acquisitions =====
-- Requisitions 1 (CSE) and 2 (ECE) wait for a purchase order; 3 (MEC) has one, LIB/PO/001.
INSERT INTO tblLibRequisitions (reqdate, departmentid, employeeid, generatepo) VALUES
  (current_date - 15, 1, 2, false), (current_date - 8, 2, 3, false), (current_date - 40, 3, 1, true);
INSERT INTO tblLibRequisitionDetails (serialno, sequenceno, titleid, publisherid, reqqty) VALUES
  (1, 1, 1, 1, 5), (1, 2, 7, 1, 6), (1, 3, 5, 3, 2), (2, 1, 3, 3, 10), (2, 2, 6, 4, 3), (3, 1, 4, 1, 4);
INSERT INTO tblLibRequisitionAuthors (serialno, sequenceno, authorid) VALUES
  (1, 1, 1), (1, 2, 7), (1, 2, 2), (1, 3, 5), (2, 1, 3), (2, 2, 6), (3, 1, 4);
INSERT INTO tblLibPurchaseOrders (pono, podate, remarks, supplierid, departmentid, requisitionid) VALUES
  ('LIB/PO/001', current_date - 35, 'Mechanical books', 2, 0, 3);
INSERT INTO tblLibPurchaseOrderDetails (poid, sequenceno, titleid, authorid, publisherid, callno, volume, reqqty) VALUES
  (1, 1, 4, 4, 1, '-', '-', 4);

INSERT INTO tblLibBudgetAreas (areaid, areaname) VALUES
  (201, 'General Books'), (202, 'Journals'), (203, 'Magazines'), (204, 'Furniture & Equipment');
INSERT INTO tblLibBudgetReceived (receiveddate, amount, areaid, remarks) VALUES
  (current_date - 60, 100000, 201, 'Annual grant'), (current_date - 30, 25000, 1, 'CSE books'),
  (current_date - 30, 15000, 202, 'Journals'), (current_date - 5, 10000, 2, 'ECE books');
INSERT INTO tblLibraryExpenses (expensedate, amount, areaid, depttype, coverage, remarks) VALUES
  (current_date - 45, 12000, 201, NULL, NULL, 'Text books'),
  (current_date - 20, 8000, 1, 'D', NULL, 'CSE department books'),
  (current_date - 10, 6000, 202, NULL, 'F', 'IEEE journals'),
  (current_date - 10, 2500, 202, NULL, 'I', 'Indian journals'),
  (current_date - 3, 3000, 2, 'M', NULL, 'ECE books for the main library');

-- ===== reports =====
-- Returned issues: Bhavani (book bank) and Farida on time, Chandra late with a fine (best users: no fine).
INSERT INTO tblLibraryIssues (accno, studentid, employeeid, category, issuetype, issuedate, duedate, returndate, fineamount, finepaid, issuedby) VALUES
  ('1002', 2, NULL, 'B', 'B', current_date - 300, current_date - 120, current_date - 130, 0, 0, 1),
  ('1009', 6, NULL, 'B', 'B', current_date - 250, current_date - 70, current_date - 90, 0, 0, 1),
  ('1021', 3, NULL, 'S', 'G', current_date - 200, current_date - 170, current_date - 166, 4.00, 4.00, 1);

-- Projects of this year's batch (CSE: two main, one mini, one not approved; ECE: one) and one of last year's.
INSERT INTO tblLibraryProjects (projectname, courseid, branchid, batch, projecttype, guideid, accno, approved) VALUES
  ('Library Management System', 1, 1, extract(year FROM current_date)::int, 'M', 2, 'PR101', true),
  ('Online Examination System', 1, 1, extract(year FROM current_date)::int, 'M', 2, 'PR102', true),
  ('Campus Chat Application',   1, 1, extract(year FROM current_date)::int, 'N', 2, 'PR103', true),
  ('Smart Attendance',          1, 1, extract(year FROM current_date)::int, 'M', 2, NULL, false),
  ('Digital Voltmeter',         1, 2, extract(year FROM current_date)::int, 'M', 3, 'PR104', true),
  ('Cloud Storage Audit',       1, 1, extract(year FROM current_date)::int - 1, 'M', 2, 'PR090', true);
INSERT INTO tblLibraryProjectStudents (projectid, studentid) VALUES
  (1, 1), (1, 2), (2, 3), (2, 4), (3, 1), (4, 4), (5, 5), (6, 3);

INSERT INTO tblLibraryJournals (journalname, entrytype, indorforeign, genortech, periodicity) VALUES
  ('IEEE Transactions on Computers', 'JL', 'F', 'T', 'Monthly'),
  ('CSI Communications', 'JL', 'I', 'T', 'Monthly'),
  ('Electronics For You', 'NP', 'I', 'T', 'Monthly'),
  ('The Economist', 'NP', 'F', 'G', 'Weekly'),
  ('Indian Journal of Mechanical Engineering', 'JL', 'I', 'T', 'Quarterly'),
  ('Frontline', 'NP', 'I', 'G', 'Fortnightly'),
  ('Journal of Indian Management', 'JL', 'I', 'G', 'Quarterly');
-- Computer Science: 1, 2; Electronics: 3; Mechanical: 4 (no issue received yet); Library: 5, 6, 7
INSERT INTO tblLibraryDeptPeriodicals (departmentid, journalid) VALUES (1, 1), (1, 2), (2, 3), (3, 5), (4, 6), (4, 4), (4, 7);
INSERT INTO tblLibraryJournalVolumes (periodicalid, volume, serialno, startdate, receiveddate, noofaccs) VALUES
  (1, '75', 1, current_date - 430, current_date - 420, 2),
  (1, '76', 2, current_date - 70, current_date - 60, 2),
  (3, '56', 1, current_date - 40, current_date - 35, 1),
  (5, '42', 7, current_date - 20, current_date - 15, 1);
INSERT INTO tblLibraryJournalAccessions (accno, volumeid, hold) VALUES
  (1, 1, 'Y'), (2, 1, 'N'), (3, 2, 'Y'), (4, 2, 'N'), (5, 3, 'Y'), (6, 4, 'Y');

-- ===== catalogue =====
-- Duplicate titles (Software Engineering, Software Engg) and publishers (Tata McGraw Hill, Tata McGrawHill) to merge;
-- Compiler Design has its only issue copy out (with Farida), so it can be reserved. Two reservations to keep.
INSERT INTO tblLibraryTitles (title) VALUES ('Software Engineering'), ('Software Engg'), ('Compiler Design');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('Roger Pressman'), ('Alfred Aho');
INSERT INTO tblLibraryPublishers (publishername) VALUES ('Tata McGraw Hill'), ('Tata McGrawHill');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, departmentid, callno, rackno, subrackno, booktype)
SELECT t.titleid, au.authorid, p.publisherid, 1, 1, 1, v.callno, 'R6', 'S1', 'T'
FROM (VALUES ('Software Engineering', 'Roger Pressman', 'Tata McGraw Hill', '005.1 PRE'),
             ('Software Engg', 'Roger Pressman', 'Tata McGrawHill', '005.1 PRE'),
             ('Compiler Design', 'Alfred Aho', 'Pearson', '005.45 AHO')) v (title, author, publisher, callno)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryAuthors au ON au.authorname = v.author
JOIN tblLibraryPublishers p ON p.publishername = v.publisher;
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype, issuestatus)
SELECT b.slno, v.accno, 'I', v.status FROM (VALUES ('Software Engineering', 'SE01', 'N'), ('Software Engg', 'SE02', 'N'),
    ('Compiler Design', 'CD01', 'Y')) v (title, accno, status)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryBooks b ON b.titleid = t.titleid;
INSERT INTO tblLibraryIssues (accno, studentid, category, issuetype, issuedate, duedate, issuedby)
SELECT 'CD01', studentid, 'B', 'B', current_date - 5, current_date + 175, 1 FROM tblStudents WHERE rollno = '09521A0201';
INSERT INTO tblLibraryReservations (titleid, authorid, studentid, employeeid, reservedate, remarks)
SELECT b.titleid, b.authorid, s.studentid, e.employeeid, current_timestamp - v.age::interval, v.remarks
FROM (VALUES ('Thermodynamics', NULL, 'T102', '2 days', 'For the lab'), ('Digital Electronics', '08521A0102', NULL, '1 day', NULL))
    v (title, rollno, empcode, age, remarks)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryBooks b ON b.titleid = t.titleid
LEFT JOIN tblStudents s ON s.rollno = v.rollno LEFT JOIN tblEmployees e ON e.empcode = v.empcode;

-- ===== circulation pages =====
-- MBA Finance 2010, section A: six students each hold a Financial Accounting and a Business Statistics copy past
-- its due date (the dues list runs to a second page); Mohan holds FA07 overdue and BS07 on time (lost books);
-- Nirmala holds none (block issue). Gopal (account 10521A0401/stud123) owes 25.00. Suresh Babu (T102) holds FA08.
INSERT INTO tblStudents (rollno, studentname, courseid, branchid, semesterid, sectionid, batch, caste, dueamount) VALUES
  ('10521A0401', 'Gopal Krishna', 2, 4, 2, 1, 2010, 'GE', 25), ('10521A0402', 'Hema Latha', 2, 4, 2, 1, 2010, 'GE', 0),
  ('10521A0403', 'Imran Khan', 2, 4, 2, 1, 2010, 'GE', 0), ('10521A0404', 'Jyothi Swaroop', 2, 4, 2, 1, 2010, 'GE', 0),
  ('10521A0405', 'Kavitha Rani', 2, 4, 2, 1, 2010, 'GE', 0), ('10521A0406', 'Lokesh Varma', 2, 4, 2, 1, 2010, 'GE', 0),
  ('10521A0407', 'Mohan Das', 2, 4, 2, 1, 2010, 'GE', 0), ('10521A0408', 'Nirmala Devi', 2, 4, 2, 1, 2010, 'GE', 0);
INSERT INTO tblUsers (usercode, password, studentid) SELECT rollno, 'stud123', studentid FROM tblStudents WHERE rollno = '10521A0401';
INSERT INTO tblLibraryTitles (title) VALUES ('Financial Accounting'), ('Business Statistics');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('S N Maheshwari'), ('S P Gupta');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, callno, cost, rackno, subrackno, booktype)
SELECT t.titleid, au.authorid, p.publisherid, 5, 2, v.callno, v.cost, 'R5', 'S2', 'T'
FROM (VALUES ('Financial Accounting', 'S N Maheshwari', 'Pearson', '657 MAH', 450), ('Business Statistics', 'S P Gupta',
    'Khanna Publishers', '519.5 GUP', 380)) v (title, author, publisher, callno, cost)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryAuthors au ON au.authorname = v.author
JOIN tblLibraryPublishers p ON p.publishername = v.publisher;
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype, issuestatus)
SELECT b.slno, v.pre || lpad(g::text, 2, '0'), 'I', 'N' FROM (VALUES ('FA', 'Financial Accounting'), ('BS', 'Business Statistics')) v (pre, title)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryBooks b ON b.titleid = t.titleid CROSS JOIN generate_series(1, 10) g;
INSERT INTO tblLibraryIssues (accno, studentid, category, issuetype, issuedate, duedate, issuedby)
SELECT v.pre || '0' || g, s.studentid, 'G', 'G', current_date - 20 - g, current_date - 6 - g, 1
FROM generate_series(1, 6) g CROSS JOIN (VALUES ('FA'), ('BS')) v (pre) JOIN tblStudents s ON s.rollno = '10521A040' || g;
INSERT INTO tblLibraryIssues (accno, studentid, employeeid, category, issuetype, issuedate, duedate, issuedby)
SELECT v.accno, s.studentid, e.employeeid, v.category, 'G', current_date - v.age, current_date + v.due, 1
FROM (VALUES ('FA07', '10521A0407', NULL, 'G', 18, -4), ('BS07', '10521A0407', NULL, 'G', 2, 12), ('FA08', NULL, 'T102', 'E', 10, 50))
    v (accno, rollno, empcode, category, age, due)
LEFT JOIN tblStudents s ON s.rollno = v.rollno LEFT JOIN tblEmployees e ON e.empcode = v.empcode;
UPDATE tblLibraryAccNumbers SET issuestatus = 'Y' WHERE accno IN (SELECT accno FROM tblLibraryIssues WHERE returndate IS NULL AND accno ~ '^(FA|BS)');

-- ===== charts =====
-- Books of earlier years for the year-wise charts: the Library department's Five Laws of Library Science, received in 2004.
INSERT INTO tblLibraryTitles (title) VALUES ('Five Laws of Library Science');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('S R Ranganathan');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, departmentid, supplierid, callno, pubyear, cost, rackno, booktype, receiveddate)
SELECT t.titleid, au.authorid, 2, 5, 4, 1, '020 RAN', 1931, 250.00, 'R7', 'T', date '2004-06-15'
FROM tblLibraryTitles t, tblLibraryAuthors au WHERE t.title = 'Five Laws of Library Science' AND au.authorname = 'S R Ranganathan';
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype, issuestatus)
SELECT b.slno, v.accno, v.booktype, 'N' FROM tblLibraryBooks b JOIN tblLibraryTitles t ON t.titleid = b.titleid,
    (VALUES ('LS01', 'I'), ('LS02', 'I'), ('LS03', 'R')) v (accno, booktype) WHERE t.title = 'Five Laws of Library Science';

-- ===== accessions =====
-- A book-bank (BB) book of Mechanical, received five days ago, with its volume and invoice; never issued.
INSERT INTO tblLibraryTitles (title) VALUES ('Engineering Drawing');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('N D Bhatt');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, departmentid, supplierid, callno, edition,
    volume, pubyear, pages, cost, rackno, subrackno, category, billno, invoicedate, receiveddate)
SELECT t.titleid, au.authorid, 4, 3, 1, 3, 2, '604.2 BHA', '50th', 'I', 2010, 700, 375.00, 'R3', 'S2', 'BB', 'INV-2031',
    current_date - 6, current_date - 5
FROM tblLibraryTitles t, tblLibraryAuthors au WHERE t.title = 'Engineering Drawing' AND au.authorname = 'N D Bhatt';
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype)
SELECT b.slno, v.accno, v.booktype FROM tblLibraryBooks b JOIN tblLibraryTitles t ON t.titleid = b.titleid,
    (VALUES ('ED01', 'I'), ('ED02', 'R')) v (accno, booktype) WHERE t.title = 'Engineering Drawing';

-- ===== circulation =====
-- The circulation desk's test rows (tests/CirculationTests.cs). Copies CT01-CT13 of four books: Fluid Mechanics CT01-CT02
-- free, CT03 reference; Strength of Materials CT04 with Wahida (BK, through book bank), CT05 with Vamsi 8 days overdue, CT06 free;
-- Control Systems CT07 free, CT08 with Yamini (SW) 2 days overdue, CT09 with Vamsi; Surveying CT10 with Prakash Rao (T120),
-- CT11 department, CT12 binding, CT13 damaged. Usha borrows nothing yet; Zakir (account 11521A0505/stud123) is blocked
-- from issue and holds FA09 and BS08, issued before the block.
INSERT INTO tblStudents (rollno, studentname, courseid, branchid, semesterid, sectionid, batch, caste, blockbookissue) VALUES
  ('11521A0501', 'Usha Rani', 1, 1, 7, 1, 2011, 'GE', false), ('11521A0502', 'Vamsi Krishna', 1, 2, 7, 1, 2011, 'GE', false),
  ('11521A0503', 'Wahida Khan', 1, 3, 7, 1, 2011, 'BK', false), ('11521A0504', 'Yamini Devi', 1, 1, 7, 2, 2011, 'SW', false),
  ('11521A0505', 'Zakir Hussain', 1, 2, 7, 2, 2011, 'GE', true);
INSERT INTO tblEmployees (empcode, employeename, designation, departmentid) VALUES ('T120', 'Prakash Rao', 'Lecturer', 3);
INSERT INTO tblLibraryTitles (title) VALUES ('Fluid Mechanics'), ('Strength of Materials'), ('Control Systems'), ('Surveying');
INSERT INTO tblLibraryAuthors (authorname) VALUES ('R K Bansal'), ('I J Nagrath'), ('B C Punmia');
INSERT INTO tblLibraryPublishers (publishername) VALUES ('Laxmi Publications');
INSERT INTO tblLibraryBooks (titleid, authorid, publisherid, subjectid, courseid, callno, cost, rackno, subrackno, booktype)
SELECT t.titleid, au.authorid, p.publisherid, 3, 1, v.callno, 300, 'R6', 'S1', 'T'
FROM (VALUES ('Fluid Mechanics', 'R K Bansal', '532 BAN'), ('Strength of Materials', 'R K Bansal', '620.1 BAN'),
    ('Control Systems', 'I J Nagrath', '629.8 NAG'), ('Surveying', 'B C Punmia', '526.9 PUN')) v (title, author, callno)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryAuthors au ON au.authorname = v.author
JOIN tblLibraryPublishers p ON p.publishername = 'Laxmi Publications';
INSERT INTO tblLibraryAccNumbers (slno, accno, booktype, issuestatus, departmentid)
SELECT b.slno, v.accno, v.booktype, v.status, v.dept FROM (VALUES ('CT01', 'Fluid Mechanics', 'I', 'N', NULL),
    ('CT02', 'Fluid Mechanics', 'I', 'N', NULL), ('CT03', 'Fluid Mechanics', 'R', 'N', NULL),
    ('CT04', 'Strength of Materials', 'I', 'Y', NULL), ('CT05', 'Strength of Materials', 'I', 'Y', NULL),
    ('CT06', 'Strength of Materials', 'I', 'N', NULL), ('CT07', 'Control Systems', 'I', 'N', NULL),
    ('CT08', 'Control Systems', 'I', 'Y', NULL), ('CT09', 'Control Systems', 'I', 'Y', NULL), ('CT10', 'Surveying', 'I', 'Y', NULL),
    ('CT11', 'Surveying', 'D', 'N', 3), ('CT12', 'Surveying', 'B', 'N', NULL), ('CT13', 'Surveying', 'M', 'N', NULL))
    v (accno, title, booktype, status, dept)
JOIN tblLibraryTitles t ON t.title = v.title JOIN tblLibraryBooks b ON b.titleid = t.titleid;
INSERT INTO tblLibraryIssues (accno, studentid, employeeid, category, issuetype, issuedate, duedate, issuedby)
SELECT v.accno, s.studentid, e.employeeid, v.category, v.issuetype, current_date - v.age, current_date + v.due, 1
FROM (VALUES ('CT04', '11521A0503', NULL, 'B', 'B', 10, 170), ('CT05', '11521A0502', NULL, 'G', 'G', 22, -8),
    ('CT08', '11521A0504', NULL, 'S', 'G', 32, -2), ('CT09', '11521A0502', NULL, 'G', 'G', 3, 11),
    ('CT10', NULL, 'T120', 'E', 'G', 5, 55), ('FA09', '11521A0505', NULL, 'G', 'G', 5, 9), ('BS08', '11521A0505', NULL, 'G', 'G', 5, 9))
    v (accno, rollno, empcode, category, issuetype, age, due)
LEFT JOIN tblStudents s ON s.rollno = v.rollno LEFT JOIN tblEmployees e ON e.empcode = v.empcode;
UPDATE tblLibraryAccNumbers SET issuestatus = 'Y' WHERE accno IN ('FA09', 'BS08');
INSERT INTO tblUsers (usercode, password, studentid) SELECT rollno, 'stud123', studentid FROM tblStudents WHERE rollno = '11521A0505';
