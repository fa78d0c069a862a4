/*
 * Imports books from an uploaded spreadsheet. The upload is saved under TempPhotos with the
 * session id in its name, opened through OLE DB, and the sheet named in txtSheet is read into a
 * DataTable. Each row with a title and a FromAccNo gets its departments resolved, a call number
 * built and its issue/reference copy counts worked out. It is then saved with
 * CAPEmpDAL.ImportBooks, which returns a serial number. The first and last serials are tracked, so
 * that on any failure the rows in that range are deleted from both book tables. The finally block
 * always deletes the temporary file and sets lblError to the outcome.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Data.OleDb;
using System.IO;
using System.Text;
public partial class Library_booksoffline : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// _finish turns false on the first error and stops the import. _complete turns true once any
    /// row qualifies. err carries the failure text into the finally block, which builds the status
    /// message from these three values.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        string fileLocation = "";
        string accNo = "";
        StringBuilder _deptIds = new StringBuilder(); ;
        bool _finish = true;
        bool _complete = false; 
        string err = "";
        // rno is incremented before each row is examined. With the header row counted as row 1,
        // the first data row reports as Row.No 2, matching the sheet.
        int rno = 1;
        CAPEmpDAL _empdal = new CAPEmpDAL();
        // start and end hold the first and last serial numbers returned by ImportBooks. They bound
        // the delete range if the import must be undone.
        int start=0;int end=0;
        try
        {
            fileLocation = updFile.PostedFile.FileName;
            fileLocation = Path.GetFileName(fileLocation);
            // The saved name is "Admn_" + session id + "_" + the uploaded base name, always with
            // ".xls", whatever the uploaded extension. Two sessions uploading the same file name
            // therefore do not collide.
            fileLocation = Server.MapPath("../TempPhotos") + "/Admn_" + Session.SessionID + "_" + Path.GetFileNameWithoutExtension(fileLocation) + ".xls";
            updFile.PostedFile.SaveAs(fileLocation);
            CAPAdminDAL _adminDal = new CAPAdminDAL();
            // HDR=YES makes the first sheet row the column names used below. IMEX=1 with
            // ImportMixedTypes=Text reads mixed columns as text.
            String ConString = "Provider=Microsoft.Jet.OlEDB.4.0;data source=" + fileLocation + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'";
            using (OleDbConnection Con = new OleDbConnection(ConString))
            {
                Con.Open();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = Con;
                // ']' is stripped so the sheet name cannot close the bracketed identifier early.
                // The "$" suffix addresses a whole worksheet.
                cmd.CommandText = "Select * From [" + txtSheet.Text.Trim().Replace("]", "") + "$]";
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataTable DT = new DataTable();                                                                                         //A Table for Binding to adapter 
                da.Fill(DT);
                
                DataRow[] rw;
                
                if (DT != null)
                {
                    // All departments are loaded once, then each row's names or codes are looked
                    // up in memory.
                    DataTable _dtAllDepts = _adminDal.GetDepartments(0);

                    foreach (DataRow _row in DT.Rows)
                    {
                        rno = rno + 1; 
                        // A row needs a non-empty Title and a non-blank FromAccNo. Other rows are
                        // skipped without an error but still advance rno.
                        if (_row["Title"] != DBNull.Value && _row["Title"].ToString() != "" && _row["FromAccNo"].ToString().Trim() != string.Empty)
                        {
                            _complete = true;
                            // A non-numeric FromAccNo makes Convert.ToInt32 throw. The catch then
                            // reports that row and number and undoes the rows saved so far.
                            int sno=Convert.ToInt32(_row["FromAccNo"].ToString().Trim());
                            accNo = sno.ToString();
                            // The department id list is rebuilt for every row.
                            _deptIds.Clear();
                            string deptids = (_row["Department"] != DBNull.Value) ? _row["Department"].ToString().Trim() : "";
                            rw = _dtAllDepts.Select("departmentname='" + deptids.Replace("'", "''") + "'");
                            int alocatedToId = 0;
                            if (deptids != string.Empty)
                            {
                                // "all", in any case, selects every department. The first
                                // department listed becomes alocatedToId.
                                if (deptids.ToLower() == "all")
                                {
                                    foreach (DataRow _drw in _dtAllDepts.Rows)
                                    {
                                        _deptIds.Append(_drw["departmentid"].ToString() + ",");
                                        if (alocatedToId == 0)
                                        {
                                            alocatedToId = Convert.ToInt16(_drw["departmentid"]);
                                        }
                                    }

                                }
                                else
                                {
                                    // Each comma-separated entry is matched first by department
                                    // name, then by department code. The matched ids are collected
                                    // with trailing commas, and the first match becomes
                                    // alocatedToId. "CSE, Physics" gives something like "3,7,",
                                    // with 3 allocated.
                                    string[] _depts = deptids.Split(',');
                                    for (int ix = 0; ix < _depts.Length; ix++)
                                    {
                                        if (_depts[ix].Trim() != string.Empty)
                                        {

                                            rw = _dtAllDepts.Select("departmentname='" + _depts[ix].Trim().Replace("'", "''") + "'");
                                            if (rw.Length == 0)
                                            {
                                                rw = _dtAllDepts.Select("departmentcode='" + _depts[ix].Trim().Replace("'", "''") + "'");
                                                if (rw.Length == 0)
                                                {
                                                    // An entry matching neither name nor code stops the
                                                    // inner loop. The _finish check after the loop then
                                                    // stops the whole import.
                                                    _finish = false;
                                                    err = "Please enter valid department to " + sno;
                                                    break;
                                                }
                                                else
                                                {
                                                    _deptIds.Append(rw[0]["departmentid"].ToString() + ",");
                                                    if (alocatedToId == 0)
                                                    {
                                                        alocatedToId = Convert.ToInt16(rw[0]["departmentid"]);
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                _deptIds.Append(rw[0]["departmentid"].ToString() + ",");
                                                if (alocatedToId == 0)
                                                {
                                                    alocatedToId = Convert.ToInt16(rw[0]["departmentid"]);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                            if (!_finish)
                                break;
                            // With no ToAccNo, the row describes a single copy numbered FromAccNo.
                            int toacc = sno;
                            if (_row["ToAccNo"] != DBNull.Value && _row["ToAccNo"].ToString().Trim() != string.Empty)
                            {
                                toacc = Convert.ToInt32(_row["ToAccNo"]);
                            }
                            // CallNo is the starting call number, but a non-blank ddc1 replaces it
                            // outright. ddc2 and ddc3 are appended after '.' when present. ddc1
                            // "621", ddc2 "38" and an empty ddc3 give "621.38".
                            string ddc= _row["CallNo"] != DBNull.Value ? _row["CallNo"].ToString() : "";
                            if (_row["ddc1"].ToString().Trim()!="")
                            {
                                ddc= _row["ddc1"].ToString().Trim();
                            }
                            if (_row["ddc2"].ToString().Trim()!="")
                            {
                                if (ddc !="")
                                {
                                    ddc +="."+_row["ddc2"].ToString().Trim();
                                }
                                else
                                {
                                    ddc = _row["ddc2"].ToString().Trim();
                                }
                            }
                            if (_row["ddc3"].ToString().Trim() != "")
                            {
                                if (ddc != "")
                                {
                                    ddc += "." + _row["ddc3"].ToString().Trim();
                                }
                                else
                                {
                                    ddc = _row["ddc3"].ToString().Trim();
                                }
                            }
                            string title=_row["Title"].ToString();
                            int isuBook=0;
                            if (_row["IssueBooks"] != DBNull.Value && _row["IssueBooks"].ToString().Trim()  != string.Empty)
                            {
                                isuBook=Convert.ToInt16(_row["IssueBooks"]);
                            }
                            int refBook=0;
                            if (_row["RefBooks"] != DBNull.Value && _row["RefBooks"].ToString().Trim() != "")
                            {
                               // Only the number before the first '&' is used. "3&..." counts
                               // three reference copies.
                               string[] _refs= _row["RefBooks"].ToString().Trim().Split('&');
                               if (_refs.Length > 0 && _refs[0].Trim() != string.Empty)
                                    refBook=Convert.ToInt16(_refs[0]);
                            }
                            // The copy count spans both accession numbers inclusively: 101 to 110
                            // is 10 copies. If IssueBooks is blank, the issue copies are whatever
                            // the reference copies leave (10 - 3 = 7). Reference copies above the
                            // total are capped at 10.
                            int noOfCopies = toacc - sno+1;
                            if (isuBook == 0 && noOfCopies > refBook)
                                isuBook = noOfCopies - refBook;
                            if (refBook > noOfCopies)
                                refBook = noOfCopies;
                            
                            // A trailing comma is always added to the author text before it goes
                            // to ImportBooks.
                            string author=_row["Author"].ToString().Trim()+",";
                            string edition=_row["Edition"] != DBNull.Value ? _row["Edition"].ToString().Trim() : ""; ;
                            string vol= _row["Volume"] != DBNull.Value ? _row["Volume"].ToString().Trim() : ""; 
                            int year=0;
                           // Year is converted only when non-blank, and a non-numeric year throws
                           // into the catch.
                           if (_row["Year"].ToString().Trim() != "")
                              year=Convert.ToInt32( _row["Year"]);
                            string publisher="";
                            if (_row["Publisher"] != DBNull.Value)
                            {
                                publisher = _row["Publisher"].ToString().Trim();
                            }
                            string isbn= _row["ISBN"] != DBNull.Value ? _row["ISBN"].ToString() : "";
                            string cost = _row["Cost"] != DBNull.Value ? _row["Cost"].ToString() : "";
                            // A blank category defaults to "GE".
                            string category = _row["Category"].ToString().Trim() != string.Empty ? _row["Category"].ToString().Trim() : "GE" ;
                            DateTime dateTime=new DateTime();
                            string invoiceNo = _row["InvoiceNo"] != DBNull.Value ? _row["InvoiceNo"].ToString() : "";
                            string invoicdt = _row["InvoiceDate"] != DBNull.Value ? _row["InvoiceDate"].ToString().Trim() : ""; ; 
                            // An invoice date is first tried with DateTime.TryParse. Otherwise it
                            // is split on '/', '-' or '.' as day, month, year. Either way it is
                            // sent as dd-MMM-yyyy, and fewer than three parts throw into the
                            // catch.
                            if (invoicdt != "")
                            {
                                if (DateTime.TryParse(invoicdt, out dateTime))
                                {
                                    dateTime = DateTime.Parse(invoicdt);
                                    invoicdt = dateTime.ToString("dd-MMM-yyyy");
                                }
                                else
                                {
                                    string[] _arr = invoicdt.Split(new Char[] { '/', '-', '.' });
                                    dateTime = new DateTime(int.Parse(_arr[2]), int.Parse(_arr[1]), int.Parse(_arr[0]));
                                    invoicdt = dateTime.ToString("dd-MMM-yyyy");
                                }
                            }
                            
                            string noofpgs = _row["NoOfPages"] != DBNull.Value ? _row["NoOfPages"].ToString() : "";
                            string booksize= _row["BookSize"] != DBNull.Value ? _row["BookSize"].ToString().Trim() : ""; ;
                            string course = _row["Course"] != DBNull.Value ? _row["Course"].ToString().Trim() : ""; ;
                            string enclosetype = _row["EncloseType"] != DBNull.Value ? _row["EncloseType"].ToString().Trim() : ""; ;
                            // EncloseItems must be numeric when filled. A blank cell counts as 0
                            // items.
                            int encitems = _row["EncloseItems"].ToString().Trim() != string.Empty ? Convert.ToInt32(_row["EncloseItems"]) : 0;
                            string subject = _row["Subject"] != DBNull.Value ? _row["Subject"].ToString().Trim() : ""; ;
                            string supplier = _row["Supplier"] != DBNull.Value ? _row["Supplier"].ToString().Trim() : "";
                            string prefix = "";
                            if (_row["Prefix"] != DBNull.Value)
                            {
                                prefix = _row["Prefix"].ToString();
                            }
                            bool suffix = false;
                            // Only the exact text "Y" sets the suffix flag.
                            if (_row["Suffix"] != DBNull.Value && _row["Suffix"].ToString() == "Y")
                            {
                                suffix = true;
                            }
                            string rackNo=_row["RackNo"].ToString().Trim();
                            string subrackNo=_row["SubRackNo"].ToString().Trim();
                            string currency = _row["currency"].ToString().Trim();
                            // A blank currency defaults to "Rs".
                            currency = currency == string.Empty ? "Rs" : currency;
                            string publisherPlace = _row["publisherplace"].ToString().Trim();
                            // slno is filled by ImportBooks through ref and gives the serial
                            // number used for the undo range.
                            int slno = 0;
                            string booktype = _row["booktype"].ToString().Trim();
                            // The call number is passed in two argument positions. The department
                            // text goes both raw (deptids) and resolved (alocatedToId and the id
                            // list). A non-empty return is treated as an error and stops the
                            // import.
                            err = _empdal.ImportBooks(ddc, title, edition, vol, year, publisher, isbn, cost, rackNo, subrackNo, category, "", invoiceNo, invoicdt, noofpgs, 0, booksize, 1, prefix, booktype, enclosetype, encitems,
                                currency, ddc, author, course, subject, deptids, supplier, ref slno, isuBook, refBook, sno,suffix,alocatedToId,publisherPlace,_deptIds.ToString());
                            // start takes the first serial returned. If the first row returns 0,
                            // the next positive serial fills it.
                            if (start == 0)
                            {
                                start = slno;
                            }
                            // end follows the last positive serial, so start..end covers every row
                            // saved in this run.
                            if (slno > 0)
                            {
                                end = slno;
                            }
                            if (err != "")
                            {
                                _finish = false;
                                break;
                            }                                                      
                        }
                    }
                }

            }
        }
        catch(Exception ex)
        {
            // Any exception, from opening the file to a bad cell, is recorded with the current row
            // number and accession number, and the import is marked unfinished.
            err = "\r\nRowNo:" + rno + ", " + accNo + ":" + ex.Message;
            _finish = false;
        }
        finally
        {
            // On failure, rows already saved are removed by serial range. Without a recorded
            // range, only the error is shown.
            if (!_finish)
            {
                if (start > 0 && end > 0)
                {
                    // Accession numbers are deleted before their books, in one batch passed to
                    // DeleteLibraryBooksAndAccNos.
                    string _sqls ="Delete From tblLibraryAccNumbers where slno between " + start + " and " + end + "; Delete From tblLibraryBooks where slno between " + start + " and " + end + "";
                    string ret = _empdal.DeleteLibraryBooksAndAccNos(_sqls);
                    if (ret != "")
                    {
                        // Any error text from the delete is appended after the import error.
                        lblError.Text = "\r\nRow.No:" + rno + ", " + accNo + ":" + err + "\r\n"  + ret;
                    }
                    else
                        lblError.Text = "\r\nRow.No:" + rno + ", " + accNo + ":" + err;
                }
                else
                {
                    lblError.Text = "\r\nRow.No:" + rno + ", " + accNo + ":" + err;
                }
                
            }
            // The temporary upload is deleted on success and failure alike.
            if (File.Exists(fileLocation))
                File.Delete(fileLocation);
            // Success is reported only if no error occurred and at least one row qualified. If no
            // row qualified, the "No title/from.accno" text replaces the label and includes err.
            if (_finish && _complete != false)
            {
                lblError.Text = "Books are imported successfully";
            }
            else if (_complete == false)
            {
                lblError.Text = "No title/from.accno in any row(" + err + ")";
            }
            
        }
        
    }



    
}
