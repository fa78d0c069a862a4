-- Reports area: students' projects, journals and magazines, the periodicals departments take,
-- and the issues (volumes) of a periodical received with their accessions.

-- projecttype: M main project, N mini project. accno: the acc no of the project report in the library.
CREATE TABLE tblLibraryProjects (
    projectid   serial PRIMARY KEY,
    projectname varchar(300) NOT NULL,
    courseid    int NOT NULL REFERENCES tblCourses,
    branchid    int NOT NULL REFERENCES tblBranches,
    batch       int NOT NULL,
    projecttype char(1) NOT NULL DEFAULT 'M',
    guideid     int REFERENCES tblEmployees,
    accno       varchar(20),
    approved    boolean NOT NULL DEFAULT false
);

CREATE TABLE tblLibraryProjectStudents (
    projectid int NOT NULL REFERENCES tblLibraryProjects ON DELETE CASCADE,
    studentid int NOT NULL REFERENCES tblStudents,
    PRIMARY KEY (projectid, studentid)
);

-- entrytype: JL journal, NP magazine; indorforeign: I Indian (national), F foreign (international);
-- genortech: G general, T technical.
CREATE TABLE tblLibraryJournals (
    journalid    serial PRIMARY KEY,
    journalname  varchar(200) NOT NULL,
    entrytype    char(2) NOT NULL,
    indorforeign char(1) NOT NULL,
    genortech    char(1) NOT NULL,
    periodicity  varchar(20)
);

-- The periodicals a department takes.
CREATE TABLE tblLibraryDeptPeriodicals (
    periodicalid serial PRIMARY KEY,
    departmentid int NOT NULL REFERENCES tblDepartments,
    journalid    int NOT NULL REFERENCES tblLibraryJournals,
    UNIQUE (departmentid, journalid)
);

-- One row an issue of a periodical received: its volume and serial no (issue no), with the number of accessions.
CREATE TABLE tblLibraryJournalVolumes (
    volumeid     serial PRIMARY KEY,
    periodicalid int NOT NULL REFERENCES tblLibraryDeptPeriodicals,
    volume       varchar(20) NOT NULL,
    serialno     int NOT NULL,
    startdate    date NOT NULL,
    receiveddate date NOT NULL,
    noofaccs     int NOT NULL,
    UNIQUE (periodicalid, serialno)
);

-- The accessions of an issue; hold Y: kept in the library, N: may be issued.
CREATE TABLE tblLibraryJournalAccessions (
    accno    int PRIMARY KEY,
    volumeid int NOT NULL REFERENCES tblLibraryJournalVolumes ON DELETE CASCADE,
    hold     char(1) NOT NULL DEFAULT 'N'
);
