using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;

/// <summary>Shared helpers of the CAP pages.</summary>
public partial class General
{
    /// <summary>The college code that roll numbers carry after the year (08521A0123).</summary>
    public static string CollegeCode
    {
        get { return ConfigurationManager.AppSettings["CollegeCode"]; }
    }

    public static string CollegeName
    {
        get { return ConfigurationManager.AppSettings["CollegeName"]; }
    }

    /// <summary>The heading of a printed report: the college name and the report's title.</summary>
    public static string ReportHead(string title)
    {
        return "<table width='100%' cellspacing='0' cellpadding='2'><tr align='center'><td class='reportHead'>"
            + HttpUtility.HtmlEncode(CollegeName) + "</td></tr><tr align='center'><td class='reportHeading2'>"
            + title + "</td></tr></table>";
    }

    /// <summary>Print and Excel buttons under a report; with showClose, a Close button that runs closeScript.</summary>
    public static string AppendUtilityButtons(bool showClose, string closeScript)
    {
        string html = "<div class='utilityButtons'>"
            + "<input type='button' class='buttonStyle' value='Print' onclick='PrintReport()'/>&nbsp;"
            + "<input type='button' class='buttonStyle' value='Excel' onclick='ExportToExcel()'/>";
        if (showClose && closeScript != "")
            html += "&nbsp;<input type='button' class='buttonStyle' value='Close' onclick=\"" + closeScript + "\"/>";
        return html + "</div>";
    }

    /// <summary>dd/MM/yyyy (as the pages send dates) to dd-MMM-yyyy; other text comes back as it is.</summary>
    public static string DateConversion(string date)
    {
        DateTime dt;
        if (DateTime.TryParseExact(date.Trim(), new[] { "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture,
            DateTimeStyles.None, out dt))
            return dt.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
        return date;
    }

    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddHours(5).AddMinutes(30);
    }

    public static string IndianDateFormat(DateTime date)
    {
        return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    public static bool IsNumber(string text)
    {
        int n;
        return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out n);
    }

    /// <summary>The first and last row numbers (from 1) of a page of a grid.</summary>
    public static void GetStartAndEndNo_Grid(int pageNo, int rowsPerPage, ref int startIndex, ref int endIndex)
    {
        startIndex = (pageNo - 1) * rowsPerPage + 1;
        endIndex = pageNo * rowsPerPage;
    }

    public string RetunStudentPhotoPath(string rollNo, string studentId)
    {
        return PhotoPath("StudentPhotos", rollNo);
    }

    public string RetunEmployeePhotoPath(string employeeCode, string employeeId)
    {
        return PhotoPath("EmployeePhotos", employeeCode);
    }

    static string PhotoPath(string folder, string code)
    {
        string file = code + ".jpg";
        if (File.Exists(HttpContext.Current.Server.MapPath("~/" + folder + "/" + file)))
            return "../" + folder + "/" + file;
        return "../images/imgna.gif";
    }
}
