-- Lost books (library/lostbook.aspx): the charge a lost book carries besides its fine, and the lost books recorded.
ALTER TABLE tblLibrarySettings ADD COLUMN replacementcharges int NOT NULL DEFAULT 50;

-- One row a lost book: the issue it closed, whether the borrower replaced the copy (else the copy is marked lost,
-- booktype L), the fine and charges due and the amount paid.
CREATE TABLE tblLibraryLostBooks (
    lostid             serial PRIMARY KEY,
    issueid            int NOT NULL REFERENCES tblLibraryIssues,
    accno              varchar(20) NOT NULL REFERENCES tblLibraryAccNumbers (accno) ON UPDATE CASCADE,
    studentid          int REFERENCES tblStudents,
    employeeid         int REFERENCES tblEmployees,
    replaced           boolean NOT NULL,
    fineamount         int NOT NULL,
    replacementcharges int NOT NULL,
    amountpaid         int NOT NULL,
    lostdate           date NOT NULL DEFAULT current_date
);
