// Stand-in for the Ajax.NET library (namespace Ajax), which no package registry serves.
// It does what the Library pages call: RegisterTypeForAjax adds the client proxy of a type to the page,
// [AjaxMethod] marks the methods the proxy offers, and the handler under ~/ajax/ runs them.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ajax
{
    public enum HttpSessionStateRequirement
    {
        None,
        Read,
        ReadWrite
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() : this(HttpSessionStateRequirement.None) { }

        public AjaxMethodAttribute(HttpSessionStateRequirement requirement)
        {
            SessionState = requirement;
        }

        public HttpSessionStateRequirement SessionState { get; private set; }
    }

    public static class Utility
    {
        static readonly ConcurrentDictionary<string, Type> Types = new ConcurrentDictionary<string, Type>();

        /// <summary>Adds the shared client script and the proxy of the type to the current page.</summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Types[type.FullName] = type;
            Page page = HttpContext.Current.Handler as Page;
            if (page == null)
                return;
            string common = VirtualPathUtility.ToAbsolute("~/ajax/common.ashx");
            string proxy = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx");
            if (type.IsInstanceOfType(page))
                proxy += "?page=1";
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "ajax.common", common);
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "ajax." + type.FullName, proxy);
        }

        internal static Type FindType(string name)
        {
            Type type;
            if (Types.TryGetValue(name, out type))
                return type;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(name, false);
                if (type != null && AjaxMethods(type).Any())
                    return Types[name] = type;
            }
            return null;
        }

        internal static MethodInfo[] AjaxMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).ToArray();
        }
    }

    /// <summary>Serves ~/ajax/common.ashx, ~/ajax/TypeName.ashx (the proxy) and POSTed calls of a method.</summary>
    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string name = VirtualPathUtility.GetFileName(context.Request.FilePath);
            name = name.Substring(0, name.Length - ".ashx".Length);
            if (name == "common")
                return new AjaxHandler(null, null);
            Type type = Utility.FindType(name);
            if (type == null)
                throw new HttpException(404, "No Ajax type " + name);
            string methodName = context.Request.QueryString["method"];
            if (methodName == null)
                return new AjaxHandler(type, null);
            MethodInfo method = Utility.AjaxMethods(type).FirstOrDefault(m => m.Name == methodName);
            if (method == null)
                throw new HttpException(404, "No Ajax method " + methodName);
            var attribute = (AjaxMethodAttribute)method.GetCustomAttributes(typeof(AjaxMethodAttribute), true)[0];
            switch (attribute.SessionState)
            {
                case HttpSessionStateRequirement.ReadWrite:
                    return new AjaxSessionHandler(type, methodName);
                case HttpSessionStateRequirement.Read:
                    return new AjaxReadOnlySessionHandler(type, methodName);
                default:
                    return new AjaxHandler(type, methodName);
            }
        }

        public void ReleaseHandler(IHttpHandler handler) { }
    }

    public class AjaxSessionHandler : AjaxHandler, IRequiresSessionState
    {
        public AjaxSessionHandler(Type type, string method) : base(type, method) { }
    }

    public class AjaxReadOnlySessionHandler : AjaxHandler, IReadOnlySessionState
    {
        public AjaxReadOnlySessionHandler(Type type, string method) : base(type, method) { }
    }

    public class AjaxHandler : IHttpHandler
    {
        readonly Type type;
        readonly string methodName;

        public AjaxHandler(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            if (type == null)
                WriteScript(context, CommonScript);
            else if (methodName == null)
                WriteScript(context, Proxy(context.Request.QueryString["page"] == "1"));
            else
                Invoke(context);
        }

        static void WriteScript(HttpContext context, string script)
        {
            context.Response.ContentType = "text/javascript";
            context.Response.Write(script);
        }

        string Proxy(bool isPage)
        {
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx");
            var sb = new StringBuilder();
            sb.Append("var " + type.FullName.Replace('.', '_') + " = {");
            var names = Utility.AjaxMethods(type).Select(m => m.Name).Distinct().ToArray();
            for (int i = 0; i < names.Length; i++)
            {
                sb.Append(i == 0 ? "\n" : ",\n");
                sb.Append("  " + names[i] + ": function () { return AjaxBridge.invoke('" + url + "', '" + names[i] + "', arguments); }");
            }
            sb.Append("\n};\n");
            if (isPage)
                sb.Append("var Page = " + type.FullName.Replace('.', '_') + ";\n");
            return sb.ToString();
        }

        void Invoke(HttpContext context)
        {
            object value = null;
            string error = null;
            try
            {
                string body;
                using (var reader = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                JArray args = string.IsNullOrEmpty(body) ? new JArray() : JArray.Parse(body);
                MethodInfo method = Utility.AjaxMethods(type)
                    .Where(m => m.Name == methodName)
                    .OrderBy(m => m.GetParameters().Length == args.Count ? 0 : 1).First();
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (i < args.Count && args[i].Type != JTokenType.Null && args[i].Type != JTokenType.Undefined)
                        values[i] = args[i].ToObject(parameters[i].ParameterType);
                    else if (parameters[i].ParameterType.IsValueType)
                        values[i] = Activator.CreateInstance(parameters[i].ParameterType);
                }
                object target = method.IsStatic ? null : Activator.CreateInstance(type);
                value = method.Invoke(target, values);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                error = ex.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new { value = value, error = error }));
        }

        const string CommonScript = @"var AjaxBridge = {
  invoke: function (url, method, args) {
    args = Array.prototype.slice.call(args);
    var callback = args.length > 0 && typeof args[args.length - 1] == 'function' ? args.pop() : null;
    var xhr = new XMLHttpRequest();
    xhr.open('POST', url + '?method=' + encodeURIComponent(method), callback != null);
    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    var result = null;
    var done = function () {
      try { result = JSON.parse(xhr.responseText); }
      catch (e) { result = { value: null, error: xhr.status + ' ' + xhr.statusText }; }
      if (callback != null) callback(result);
    };
    if (callback != null)
      xhr.onreadystatechange = function () { if (xhr.readyState == 4) done(); };
    xhr.send(JSON.stringify(args));
    if (callback == null) { done(); return result; }
  }
};
";
    }
}
