/*
 * Library purchasing and spending: the supplier list, department requisitions with their titles
 * and authors, turning a requisition into a purchase order, and the budget and expense ledger.
 * Each method hands SQL with named parameters to the shared Db helper; several send more than one
 * statement in a single call. The purchase order is built as one batch, so its detail rows can
 * pick up the new order's id from the same session. The ledger methods key expenses by serial
 * number, where 0 means a new entry.
 */
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPEmpDAL
    {
        public DataTable GetBooksSuppliersList()
        {
            return Db.Table("SELECT supplierid AS \"SupplierId\", suppliername AS \"SupplierName\" FROM tblLibrarySuppliers ORDER BY suppliername");
        }

        /// <summary>The requisitions of the departments, GeneratePO set on those that have a purchase order.</summary>
        public DataTable ShowLibraryRequisitions()
        {
            // The inner joins leave out any requisition whose department or employee has no
            // matching row; ReqDate is text, so sorting uses r.reqdate, not the formatted column.
            return Db.Table("SELECT r.serialno AS \"SerialNo\", to_char(r.reqdate, 'DD/MM/YYYY') AS \"ReqDate\", " +
                "d.departmentname AS \"DepartmentName\", e.employeename AS \"EmployeeName\", r.generatepo AS \"GeneratePO\" " +
                "FROM tblLibRequisitions r JOIN tblDepartments d ON d.departmentid = r.departmentid " +
                "JOIN tblEmployees e ON e.employeeid = r.employeeid ORDER BY r.reqdate, r.serialno");
        }

        /// <summary>The titles of a requisition with the required quantity and, with availQty, the copies the library
        /// holds of each title (AvailQty); then their authors.</summary>
        public DataSet ShowLibraryRequisitionDetails(int serialNo, bool availQty)
        {
            // Two SELECTs in one batch give two tables: titles first, then authors, which link
            // back through TitleId and SequenceNo. AvailQty counts every copy of any book with
            // that title except those marked L (lost), and is 0 when availQty is false.
            return Db.DataSet("SELECT d.sequenceno AS \"SequenceNo\", d.titleid AS \"TitleId\", t.title AS \"Title\", " +
                "d.publisherid AS \"PublisherId\", p.publishername AS \"PublisherName\", d.reqqty AS \"ReqQty\", " +
                "CASE WHEN @a THEN (SELECT count(*) FROM tblLibraryAccNumbers a JOIN tblLibraryBooks b ON b.slno = a.slno " +
                "WHERE b.titleid = d.titleid AND a.booktype <> 'L') ELSE 0 END AS \"AvailQty\" " +
                "FROM tblLibRequisitionDetails d JOIN tblLibraryTitles t ON t.titleid = d.titleid " +
                "JOIN tblLibraryPublishers p ON p.publisherid = d.publisherid WHERE d.serialno = @s ORDER BY d.sequenceno; " +
                "SELECT d.titleid AS \"TitleId\", d.sequenceno AS \"SequenceNo\", ra.authorid AS \"AuthorId\", au.authorname AS \"AuthorName\" " +
                "FROM tblLibRequisitionAuthors ra JOIN tblLibRequisitionDetails d ON d.serialno = ra.serialno AND d.sequenceno = ra.sequenceno " +
                "JOIN tblLibraryAuthors au ON au.authorid = ra.authorid WHERE ra.serialno = @s ORDER BY au.authorname",
                Db.P("s", serialNo), Db.P("a", availQty));
        }

        /// <summary>Stores the purchase order with its lines (one row a title and author) and marks the requisition
        /// as done, in one transaction.</summary>
        public string InsertLibraryPurchaseOrder(string poNumber, string poDate, string remarks, DataTable dtDetails,
            int supplierId, int departmentId, int requisitionId)
        {
            // Header values; the detail loop adds eight more parameters per row to this same list.
            var ps = new List<NpgsqlParameter> { Db.P("no", poNumber), Db.P("dt", poDate), Db.P("rem", remarks),
                Db.P("sup", supplierId), Db.P("dep", departmentId), Db.P("req", requisitionId) };
            // A requisitionId of 0 is stored as null on the order.
            string sql = "INSERT INTO tblLibPurchaseOrders (pono, podate, remarks, supplierid, departmentid, requisitionid) " +
                "VALUES (@no, @dt::date, @rem, @sup, @dep, nullif(@req, 0)); " +
                "UPDATE tblLibRequisitions SET generatepo = true WHERE serialno = @req";
            var rows = new List<string>();
            // The order here must match the placeholders c0 to c7 and the detail column list
            // below; dtDetails must have each of these columns.
            string[] cols = { "SequenceNo", "TitleId", "AuthorId", "PublisherId", "CallNo", "Volume", "ReqQty", "UnitRate" };
            for (int i = 0; i < dtDetails.Rows.Count; i++)
            {
                // currval gives the poid drawn by the order INSERT earlier in this batch, so every
                // line gets the new order's id; that INSERT must stay ahead of this one.
                // Parameters are named by column and row, e.g. row 2's TitleId is @c1_2.
                rows.Add("(currval(pg_get_serial_sequence('tbllibpurchaseorders', 'poid')), @c0_" + i + "::int, @c1_" + i + ", @c2_" + i +
                    ", @c3_" + i + ", @c4_" + i + ", @c5_" + i + ", @c6_" + i + ", @c7_" + i + ")");
                for (int c = 0; c < cols.Length; c++)
                    ps.Add(Db.P("c" + c + "_" + i, dtDetails.Rows[i][cols[c]]));
            }
            // With no detail rows the lines INSERT is left out, and only the order and the
            // requisition flag are written.
            if (rows.Count > 0)
                sql += "; INSERT INTO tblLibPurchaseOrderDetails (poid, sequenceno, titleid, authorid, publisherid, callno, volume, " +
                    "reqqty, unitrate) VALUES " + string.Join(", ", rows);
            return Db.Execute(sql, ps.ToArray());
        }

        /// <summary>The budget received (BD, BudgetAmount) and the expenses (ED, ExpAmount) from fromDate to toDate
        /// of an area (deptId 0: every area), a row a day, or a row an entry with coverage 'C' (complete details);
        /// in openingBal the balance before fromDate.</summary>
        public DataSet GetLibBudgetAndExpenses(string fromDate, string toDate, ref double openingBal, int deptId,
            char deptType, char coverage)
        {
            // A filter used in all four sums and lists; an area of 0 matches every row.
            const string area = " (@area = 0 OR areaid = @area) ";
            // For any coverage but C the CASE is null for every row, so there is one row per date;
            // with C each serialno stays separate. Example: receipts of 500 and 300 on one day
            // give one row of 800, or two rows with C. The third SELECT is budget before fromDate
            // minus expenses before fromDate, each 0 when there are none.
            DataSet ds = Db.DataSet("SELECT to_char(receiveddate, 'DD/MM/YYYY') AS \"BD\", sum(amount) AS \"BudgetAmount\" " +
                "FROM tblLibBudgetReceived WHERE receiveddate BETWEEN @from::date AND @to::date AND" + area +
                "GROUP BY receiveddate, CASE WHEN @c = 'C' THEN serialno END ORDER BY receiveddate; " +
                "SELECT to_char(expensedate, 'DD/MM/YYYY') AS \"ED\", sum(amount) AS \"ExpAmount\" " +
                "FROM tblLibraryExpenses WHERE expensedate BETWEEN @from::date AND @to::date AND" + area +
                "GROUP BY expensedate, CASE WHEN @c = 'C' THEN serialno END ORDER BY expensedate; " +
                "SELECT (SELECT coalesce(sum(amount), 0) FROM tblLibBudgetReceived WHERE receiveddate < @from::date AND" + area + ") - " +
                "(SELECT coalesce(sum(amount), 0) FROM tblLibraryExpenses WHERE expensedate < @from::date AND" + area + ")",
                Db.P("from", fromDate), Db.P("to", toDate), Db.P("area", deptId), Db.P("c", coverage.ToString()));
            // Tables[2] is the opening-balance SELECT; when the data set is null openingBal keeps
            // the caller's value.
            if (ds != null)
                openingBal = System.Convert.ToDouble(ds.Tables[2].Rows[0][0]);
            return ds;
        }

        /// <summary>The expenses from fromDate to toDate with their area; DeptType and Coverage are "-" where not set.</summary>
        public DataTable GetLibraryExpenses(string fromDate, string toDate)
        {
            // The LEFT JOIN keeps expenses whose area has no row in vwLibBudgetAreas, with a null
            // DepartmentName.
            return Db.Table("SELECT x.serialno AS \"SerialNo\", to_char(x.expensedate, 'DD/MM/YYYY') AS \"ExpDate\", x.amount AS \"Amount\", " +
                "x.areaid AS \"DepartmentId\", a.areaname AS \"DepartmentName\", coalesce(x.depttype, '-') AS \"DeptType\", " +
                "coalesce(x.coverage, '-') AS \"Coverage\", x.remarks AS \"Remarks\" FROM tblLibraryExpenses x " +
                "LEFT JOIN vwLibBudgetAreas a ON a.areaid = x.areaid " +
                "WHERE x.expensedate BETWEEN @from::date AND @to::date ORDER BY x.expensedate, x.serialno",
                Db.P("from", fromDate), Db.P("to", toDate));
        }

        /// <summary>Adds an expense (serialNo 0) or updates it; a blank deptType or coverage is kept as not set.</summary>
        public string SaveLibraryExpense(int serialNo, float amount, string expDate, string remarks, int deptId,
            char deptType, char coverage)
        {
            // 0 chooses INSERT; any other value updates that serial number. @s is passed either
            // way but only the UPDATE reads it.
            string sql = serialNo == 0
                ? "INSERT INTO tblLibraryExpenses (expensedate, amount, areaid, depttype, coverage, remarks) " +
                  "VALUES (@dt::date, @amt, @area, @type, @cov, @rem)"
                : "UPDATE tblLibraryExpenses SET expensedate = @dt::date, amount = @amt, areaid = @area, depttype = @type, " +
                  "coverage = @cov, remarks = @rem WHERE serialno = @s";
            // The float is converted to decimal for the amount; a space becomes null, so ' ' is
            // stored as not set and 'C' as "C".
            return Db.Execute(sql, Db.P("s", serialNo), Db.P("dt", expDate), Db.P("amt", (decimal)amount), Db.P("area", deptId),
                Db.P("type", deptType == ' ' ? null : deptType.ToString()),
                Db.P("cov", coverage == ' ' ? null : coverage.ToString()), Db.P("rem", remarks));
        }

        public string DeleteLibraryExpense(int serialNo)
        {
            // A serial number with no row deletes nothing.
            return Db.Execute("DELETE FROM tblLibraryExpenses WHERE serialno = @s", Db.P("s", serialNo));
        }
    }
}
