-- Accession register and the books import (library/accessionregister.aspx, library/booksoffline.aspx).
-- The columns of a book that the import sheet carries and the register shows, beside those of 10_core.sql.
-- category: the book's lending category (GE general, BB book bank, SW social welfare), as LibCirculation reads it.
ALTER TABLE tblLibraryBooks
    ADD COLUMN IF NOT EXISTS category varchar(2) NOT NULL DEFAULT 'GE',
    ADD COLUMN IF NOT EXISTS volume varchar(20),
    ADD COLUMN IF NOT EXISTS invoicedate date,
    ADD COLUMN IF NOT EXISTS booksize varchar(20),
    ADD COLUMN IF NOT EXISTS enclosetype varchar(30),
    ADD COLUMN IF NOT EXISTS encloseitems int NOT NULL DEFAULT 0,
    ADD COLUMN IF NOT EXISTS currency varchar(10) NOT NULL DEFAULT 'Rs',
    ADD COLUMN IF NOT EXISTS publisherplace varchar(100);

-- The departments a book is allocated to (the sheet's Department column: names or codes, or All);
-- tblLibraryBooks.departmentid holds the first of them.
CREATE TABLE tblLibraryBookDepartments (
    slno         int NOT NULL REFERENCES tblLibraryBooks ON DELETE CASCADE,
    departmentid int NOT NULL REFERENCES tblDepartments,
    PRIMARY KEY (slno, departmentid)
);
