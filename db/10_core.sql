-- Core schema of the Library site: the people and courses of the other ERP modules, sign-in, and the books.
-- The files of db/ are applied in name order on a new database; sample.sql comes last.

CREATE TABLE tblDepartments (
    departmentid   serial PRIMARY KEY,
    departmentname varchar(100) NOT NULL,
    departmentcode varchar(20)
);

CREATE TABLE tblCourses (
    courseid   serial PRIMARY KEY,
    coursename varchar(100) NOT NULL,
    duration   int NOT NULL DEFAULT 4
);

CREATE TABLE tblBranches (
    branchid     serial PRIMARY KEY,
    courseid     int NOT NULL REFERENCES tblCourses,
    branchname   varchar(100) NOT NULL,
    departmentid int REFERENCES tblDepartments
);

CREATE TABLE tblSemesters (
    semesterid   serial PRIMARY KEY,
    semestername varchar(20) NOT NULL
);

CREATE TABLE tblSections (
    sectionid   serial PRIMARY KEY,
    sectionname varchar(10) NOT NULL
);

-- caste: the library category of the student (GE general, BK book bank, SW social welfare)
CREATE TABLE tblStudents (
    studentid      serial PRIMARY KEY,
    rollno         varchar(20) NOT NULL UNIQUE,
    studentname    varchar(100) NOT NULL,
    courseid       int NOT NULL REFERENCES tblCourses,
    branchid       int NOT NULL REFERENCES tblBranches,
    semesterid     int NOT NULL REFERENCES tblSemesters,
    sectionid      int NOT NULL REFERENCES tblSections,
    batch          int NOT NULL,
    caste          char(2) NOT NULL DEFAULT 'GE',
    blockbookissue boolean NOT NULL DEFAULT false,
    dueamount      numeric(10,2) NOT NULL DEFAULT 0
);

CREATE TABLE tblEmployees (
    employeeid   serial PRIMARY KEY,
    empcode      varchar(20) NOT NULL UNIQUE,
    employeename varchar(100) NOT NULL,
    designation  varchar(60),
    departmentid int REFERENCES tblDepartments
);

-- Sign-in accounts: a student signs in with the roll number, staff with the employee code.
-- levelid is set for staff (the level of their rights), null for students.
CREATE TABLE tblUsers (
    usercode   varchar(20) PRIMARY KEY,
    password   varchar(60) NOT NULL,
    levelid    int,
    studentid  int REFERENCES tblStudents,
    employeeid int REFERENCES tblEmployees
);

CREATE TABLE tblLibraryTitles (
    titleid serial PRIMARY KEY,
    title   varchar(300) NOT NULL
);

CREATE TABLE tblLibraryAuthors (
    authorid   serial PRIMARY KEY,
    authorname varchar(200) NOT NULL
);

CREATE TABLE tblLibraryPublishers (
    publisherid   serial PRIMARY KEY,
    publishername varchar(200) NOT NULL
);

CREATE TABLE tblLibrarySubjects (
    subjectid   serial PRIMARY KEY,
    subjectname varchar(200) NOT NULL,
    callno      varchar(40)
);

CREATE TABLE tblLibrarySuppliers (
    supplierid   serial PRIMARY KEY,
    suppliername varchar(200) NOT NULL,
    address      varchar(300)
);

-- One row a book (title, author, publisher and edition), its copies in tblLibraryAccNumbers.
CREATE TABLE tblLibraryBooks (
    slno         serial PRIMARY KEY,
    titleid      int NOT NULL REFERENCES tblLibraryTitles,
    authorid     int NOT NULL REFERENCES tblLibraryAuthors,
    publisherid  int NOT NULL REFERENCES tblLibraryPublishers,
    subjectid    int REFERENCES tblLibrarySubjects,
    courseid     int REFERENCES tblCourses,
    departmentid int REFERENCES tblDepartments,
    supplierid   int REFERENCES tblLibrarySuppliers,
    callno       varchar(40),
    isbn         varchar(30),
    edition      varchar(30),
    pubyear      int,
    pages        int,
    cost         numeric(10,2) NOT NULL DEFAULT 0,
    rackno       varchar(20),
    subrackno    varchar(20),
    booktype     char(1) NOT NULL DEFAULT 'T',  -- T text book, R reference book (the books lists' category)
    receiveddate date NOT NULL DEFAULT current_date,
    billno       varchar(30),
    remarks      varchar(300)
);

-- One row a copy. booktype: I issue, R reference, D department, B binding, M damaged, L lost.
-- issuestatus: Y while the copy is out, else N.
CREATE TABLE tblLibraryAccNumbers (
    accid        serial PRIMARY KEY,
    slno         int NOT NULL REFERENCES tblLibraryBooks ON DELETE CASCADE,
    accno        varchar(20) NOT NULL UNIQUE,
    booktype     char(1) NOT NULL DEFAULT 'I',
    issuestatus  char(1) NOT NULL DEFAULT 'N',
    departmentid int REFERENCES tblDepartments
);

-- Lending settings: one row. Limits and periods (days) per category, fine per day.
CREATE TABLE tblLibrarySettings (
    bookslimit     int NOT NULL,   -- GE and SW students
    bblimit        int NOT NULL,   -- book-bank books of a BK student
    generalbooks   int NOT NULL,   -- general books of a BK student
    stafflimit     int NOT NULL,
    gelending      int NOT NULL,
    bblending      int NOT NULL,
    swlending      int NOT NULL,
    stafflending   int NOT NULL,
    fineperday     numeric(6,2) NOT NULL,
    excludesundays boolean NOT NULL DEFAULT true
);

CREATE TABLE tblHolidays (
    holidaydate date PRIMARY KEY,
    description varchar(100)
);

-- Books issued to students (studentid) or staff (employeeid).
-- category: the borrower's category at issue (G general, B book bank, S social welfare, E staff);
-- issuetype: B through book bank, G general.
CREATE TABLE tblLibraryIssues (
    issueid    serial PRIMARY KEY,
    accno      varchar(20) NOT NULL REFERENCES tblLibraryAccNumbers (accno) ON UPDATE CASCADE,
    studentid  int REFERENCES tblStudents,
    employeeid int REFERENCES tblEmployees,
    category   char(1) NOT NULL,
    issuetype  char(1) NOT NULL DEFAULT 'G',
    issuedate  date NOT NULL,
    duedate    date NOT NULL,
    returndate date,
    fineamount numeric(10,2) NOT NULL DEFAULT 0,
    finepaid   numeric(10,2) NOT NULL DEFAULT 0,
    renewals   int NOT NULL DEFAULT 0,
    issuedby   int
);
