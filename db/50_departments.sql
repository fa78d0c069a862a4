-- Books issued to departments (library/deptissues.aspx): the copy becomes booktype D of that department
-- (tblLibraryAccNumbers.departmentid) and a row here keeps the issue date for the department issues report.
CREATE TABLE tblLibraryDeptIssues (
    issueid      serial PRIMARY KEY,
    accno        varchar(20) NOT NULL REFERENCES tblLibraryAccNumbers (accno) ON UPDATE CASCADE,
    departmentid int NOT NULL REFERENCES tblDepartments,
    issuedate    date NOT NULL
);

-- The library's equipment (library/equipreport.aspx).
CREATE TABLE tblLibraryEquipments (
    equipid          serial PRIMARY KEY,
    equipdescription varchar(200) NOT NULL,
    specification    varchar(300),
    supplier         varchar(200),
    supplierno       varchar(50),
    deptinventryno   varchar(50)
);
