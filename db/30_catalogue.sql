-- Book reservations (library/BookSearch1.aspx reserves, library/BookReservations.aspx lists, updates and deletes).
-- A reservation is a student's (studentid) or a staff member's (employeeid) for a title and author.
CREATE TABLE tblLibraryReservations (
    slno        serial PRIMARY KEY,
    titleid     int NOT NULL REFERENCES tblLibraryTitles,
    authorid    int NOT NULL REFERENCES tblLibraryAuthors,
    studentid   int REFERENCES tblStudents,
    employeeid  int REFERENCES tblEmployees,
    reservedate timestamp NOT NULL,
    remarks     varchar(300)
);

-- The mobile numbers the reservations list shows (people come from other ERP modules).
ALTER TABLE tblStudents ADD COLUMN IF NOT EXISTS mobile varchar(15);
ALTER TABLE tblEmployees ADD COLUMN IF NOT EXISTS mobile varchar(15);
