/*
 * Strips a fixed list of SQL-style keywords, case-insensitively, from every non-null string action
 * argument before the action runs. The parameter named sql密码 is passed through untouched.
 * OnActionExecuting walks the action's declared parameters and hands each string value to NoHTML.
 * It writes the result back into ActionParameters, so the action receives the stripped text.
 */
using com.zaltania.work.BLL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Web.Security;
namespace com.zaltania.work.UI
{
    public class Base1Controller : Controller
    {
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Any exception is swallowed, so the action still runs with whichever arguments had
            // already been rewritten.
            try
            {
                var parameterDescriptor = filterContext.ActionDescriptor.GetParameters();
                foreach (var item in parameterDescriptor)
                {
                    if (item.ParameterType == typeof(string) && filterContext.ActionParameters[item.ParameterName] != null)
                    {
                        if (item.ParameterName != "sql密码")
                        {
                            filterContext.ActionParameters[item.ParameterName] = NoHTML(filterContext.ActionParameters[item.ParameterName].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private string NoHTML(string Htmlstring)
        {
            if (!string.IsNullOrEmpty(Htmlstring))
            {
                // Each listed word is removed wherever it occurs, even inside other words: for
                // example, Selection becomes ion.
                string[] strArray = "--,select,insert,delete,from,count(,drop,update,truncate,asc(,mid(,char(,xp_cmdshell,exec,master,net localgroup administrators,create,table,truncate".Split(',');
                foreach (string oldValue in strArray)
                {
                    if (Htmlstring.ToLower().IndexOf(oldValue) > -1)
                    {
                        Htmlstring = Regex.Replace(Htmlstring, Regex.Escape(oldValue), "", RegexOptions.IgnoreCase);
                    }
                }
            }
            return Htmlstring;
        }
    }
}
