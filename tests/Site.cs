using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Library.Tests
{
    /// <summary>Starts the site with start.sh on a fresh database of its own (port from TEST_PORT, 8090 by default)
    /// and stops it at the end. CAP_ROOT names the checkout when the tests are built elsewhere.</summary>
    public class SiteFixture : IDisposable
    {
        public readonly string BaseUrl;
        readonly string root, port;

        public SiteFixture()
        {
            // Without CAP_ROOT, the checkout is taken as four directories above the build output,
            // from tests/bin/<configuration>/<framework>/ up to the root.
            root = Environment.GetEnvironmentVariable("CAP_ROOT") ?? Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            port = Environment.GetEnvironmentVariable("TEST_PORT") ?? "8090";
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // start.sh must exit 0 before polling starts. A failure throws here instead of being
            // waited out.
            Run("--fresh");
            using var client = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
            // The loop polls the sign-in page once a second for about two minutes. A non-OK status
            // on the last try throws the message below. A connection failure on that try escapes
            // as the AggregateException itself, because the filter no longer holds.
            for (int i = 0; ; i++)
            {
                try
                {
                    // .Result wraps a failed request in AggregateException, which is why that is
                    // the type caught.
                    if (client.GetAsync(BaseUrl + "Signin.aspx").Result.StatusCode == HttpStatusCode.OK)
                        break;
                }
                catch (AggregateException) when (i < 120) { }
                if (i == 120)
                    throw new Exception("the site did not answer at " + BaseUrl);
                Thread.Sleep(1000);
            }
        }

        void Run(string arg)
        {
            var psi = new ProcessStartInfo(Path.Combine(root, "start.sh"), arg) { UseShellExecute = false };
            psi.Environment["PORT"] = port;
            // The database name carries the port, so runs on different ports never share data. Sql
            // below must build the same name.
            psi.Environment["CAP_DB"] = "caplibrary_test_" + port;
            using var p = Process.Start(psi);
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception("start.sh " + arg + " exited with " + p.ExitCode);
        }

        /// <summary>Runs SQL on the tests' database, as start.sh reaches it: for stored text that no page enters.</summary>
        public void Sql(string sql)
        {
            var psi = new ProcessStartInfo("psql") { UseShellExecute = false };
            // Without ON_ERROR_STOP, psql exits 0 even when a statement fails, and the exit-code
            // check would pass.
            foreach (string arg in new[] { "-h", "127.0.0.1", "-U", "caplibrary", "-d", "caplibrary_test_" + port, "-v", "ON_ERROR_STOP=1", "-qc", sql })
                psi.ArgumentList.Add(arg);
            // psql reads the password from PGPASSWORD and so never stops to prompt.
            psi.Environment["PGPASSWORD"] = "caplibrary";
            using var p = Process.Start(psi);
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception("psql exited with " + p.ExitCode);
        }

        public void Dispose() => Run("stop");
    }

    /// <summary>
    /// Every class in the "site" collection shares one site and one database, and xUnit runs them
    /// one after another. Tests therefore pick rows that no other test changes.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>A browser session on the site: pages, postbacks, Ajax calls and sign-in, with its own cookies.</summary>
    public class Browser
    {
        readonly HttpClient client;
        /// <summary>
        /// Paths are stored without their query string. Ajax opens a page only on its first call in
        /// a session.
        /// </summary>
        readonly HashSet<string> visited = new HashSet<string>();

        public Browser(SiteFixture site)
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true })
            { BaseAddress = new Uri(site.BaseUrl), Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>Today in Indian time, the day the pages and the database count in.</summary>
        public static DateTime Today => DateTime.UtcNow.AddHours(5.5).Date;

        /// <summary>The day that many days from today, as the pages write a date (dd/MM/yyyy).</summary>
        public static string Day(int days = 0) => Today.AddDays(days).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>The page's HTML; fails on an error status.</summary>
        public string Get(string path)
        {
            var response = client.GetAsync(path).Result;
            string html = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, path + ": " + (int)response.StatusCode + "\n" + html);
            // The query is stripped so that a page opened with different parameters counts as the
            // same page.
            visited.Add(path.Split('?')[0]);
            return html;
        }

        /// <summary>Posts the form of the page back as a browser would (its inputs, with fields changed or added);
        /// eventTarget names a control whose change or link posts back.</summary>
        public string PostBack(string path, string html, IDictionary<string, string> fields, string eventTarget = "")
        {
            var form = FormFields(html);
            // These are set before the caller's fields so that a caller can still override them.
            form["__EVENTTARGET"] = eventTarget;
            form["__EVENTARGUMENT"] = "";
            foreach (var f in fields)
                form[f.Key] = f.Value;
            var response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            string result = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, path + ": " + (int)response.StatusCode + "\n" + result);
            return result;
        }

        /// <summary>The name of the control whose id ends with this id (ctl00$CapPlaceHolder$txtSearch for txtSearch).</summary>
        public static string Name(string html, string id)
        {
            // WebForms joins the naming containers with '$', so the id is matched after the last
            // '$'.
            var m = Regex.Match(html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
            Assert.True(m.Success, "no control " + id);
            return m.Groups[1].Value;
        }

        static Dictionary<string, string> FormFields(string html)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                // As in a browser, unchecked boxes and radios are left out. So are buttons: a
                // click is posted by adding the button's name.
                if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
                // Attribute values are HTML-encoded in the page but must be posted raw. A checkbox
                // with no value posts "on".
                form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match m in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"");
                var first = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                // The selected option is posted, or else the first one, as a browser does for a
                // single select. A select with no options is left out.
                if (selected.Success || first.Success)
                    form[m.Groups[1].Value] = WebUtility.HtmlDecode((selected.Success ? selected : first).Groups[1].Value);
            }
            return form;
        }

        static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>Calls an Ajax method of the type that the page registers (opening the page first, as a user does);
        /// returns the answer's value, and fails when it carries an error.</summary>
        public JToken Ajax(string page, string type, string method, params object[] args)
        {
            JObject answer = AjaxAnswer(page, type, method, args);
            Assert.True(answer["error"].Type == JTokenType.Null, method + ": " + answer["error"]);
            return answer["value"];
        }

        /// <summary>The whole answer {value, error} of an Ajax call.</summary>
        public JObject AjaxAnswer(string page, string type, string method, params object[] args)
        {
            // The page is opened first, as a user would, before the Ajax type is called.
            if (!visited.Contains(page))
                Get(page);
            // The arguments go as one JSON array in call order. A null becomes an explicit JSON
            // null.
            var body = new StringContent(new JArray(args.Select(a => a == null ? JValue.CreateNull() : JToken.FromObject(a))).ToString(),
                Encoding.UTF8, "application/json");
            var response = client.PostAsync("ajax/" + type + ".ashx?method=" + method, body).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, method + ": " + (int)response.StatusCode + "\n" + text);
            return JObject.Parse(text);
        }

        /// <summary>Signs in with a roll number or staff code; returns the page that answers.</summary>
        public string SignIn(string code, string password)
        {
            string html = Get("Signin.aspx");
            return PostBack("Signin.aspx", html, new Dictionary<string, string>
            {
                [Name(html, "txtCode")] = code,
                [Name(html, "txtPassword")] = password,
                [Name(html, "btnSignin")] = "Sign in"
            });
        }
    }
}
