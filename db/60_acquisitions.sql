-- Acquisitions: requisitions of books from departments, purchase orders made from them, the library's budget
-- areas, the budget received and the expenses.

-- A department's request for books; generatepo is set once a purchase order is made from it.
CREATE TABLE tblLibRequisitions (
    serialno     serial PRIMARY KEY,
    reqdate      date NOT NULL,
    departmentid int NOT NULL REFERENCES tblDepartments,
    employeeid   int NOT NULL REFERENCES tblEmployees,   -- posted by
    generatepo   boolean NOT NULL DEFAULT false
);

-- The titles of a requisition (sequenceno numbers them), with their authors in tblLibRequisitionAuthors.
CREATE TABLE tblLibRequisitionDetails (
    serialno    int NOT NULL REFERENCES tblLibRequisitions,
    sequenceno  int NOT NULL,
    titleid     int NOT NULL REFERENCES tblLibraryTitles,
    publisherid int NOT NULL REFERENCES tblLibraryPublishers,
    reqqty      int NOT NULL,
    PRIMARY KEY (serialno, sequenceno)
);

CREATE TABLE tblLibRequisitionAuthors (
    serialno   int NOT NULL,
    sequenceno int NOT NULL,
    authorid   int NOT NULL REFERENCES tblLibraryAuthors,
    FOREIGN KEY (serialno, sequenceno) REFERENCES tblLibRequisitionDetails
);

-- departmentid: the department the order is placed for (0 the library itself).
CREATE TABLE tblLibPurchaseOrders (
    poid          serial PRIMARY KEY,
    pono          varchar(30) NOT NULL UNIQUE,
    podate        date NOT NULL,
    remarks       varchar(300),
    supplierid    int NOT NULL REFERENCES tblLibrarySuppliers,
    departmentid  int NOT NULL DEFAULT 0,
    requisitionid int REFERENCES tblLibRequisitions
);

-- One row a title and author of the order (sequenceno numbers the titles).
CREATE TABLE tblLibPurchaseOrderDetails (
    poid        int NOT NULL REFERENCES tblLibPurchaseOrders,
    sequenceno  int NOT NULL,
    titleid     int NOT NULL REFERENCES tblLibraryTitles,
    authorid    int NOT NULL REFERENCES tblLibraryAuthors,
    publisherid int NOT NULL REFERENCES tblLibraryPublishers,
    callno      varchar(40),
    volume      varchar(30),
    reqqty      int NOT NULL,
    unitrate    numeric(10,2)
);

-- Budget areas of the library beside the departments (ids from 200; 202 and 203 are split by coverage).
CREATE TABLE tblLibBudgetAreas (
    areaid   int PRIMARY KEY CHECK (areaid >= 200),
    areaname varchar(100) NOT NULL
);

-- Every budget area: the departments (ids below 200) and the library's own areas.
CREATE VIEW vwLibBudgetAreas AS
    SELECT departmentid AS areaid, departmentname AS areaname FROM tblDepartments
    UNION ALL SELECT areaid, areaname FROM tblLibBudgetAreas;

-- Budget received by the library for an area (vwLibBudgetAreas.areaid).
CREATE TABLE tblLibBudgetReceived (
    serialno     serial PRIMARY KEY,
    receiveddate date NOT NULL,
    amount       numeric(12,2) NOT NULL,
    areaid       int NOT NULL,
    remarks      varchar(300)
);

-- Library expenses. areaid: vwLibBudgetAreas.areaid; depttype (departments only): D the department's own,
-- M the main library's; coverage (areas 202 and 203): I Indian, F foreign.
CREATE TABLE tblLibraryExpenses (
    serialno    serial PRIMARY KEY,
    expensedate date NOT NULL,
    amount      numeric(12,2) NOT NULL,
    areaid      int NOT NULL,
    depttype    char(1),
    coverage    char(1),
    remarks     varchar(300)
);
