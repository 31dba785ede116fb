/*
 * Strips string action arguments the same way as Base1Controller, then requires a logged-in user
 * before any derived controller's action runs. The loginuser cookie must hold the Id of a user
 * whose State is at least 0. The session cookie must equal um.GetSessionHash of that Id, the
 * client IP and the stored password. Every failure, including exceptions, sets a redirect result
 * that expires both cookies and sends the browser to /Login/Index, so the action itself does not
 * run.
 */
using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
namespace com.zaltania.work.UI
{
    public class BaseController : Controller
    {
        private readonly UtilHelper um = new UtilHelper();
        //登录用户Id所在的cookie
        protected const string COOKIE_NAME = "loginuser";
        protected const string CookieAdmin = COOKIE_NAME;
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {
                var parameterDescriptor = filterContext.ActionDescriptor.GetParameters();
                foreach (var item in parameterDescriptor)
                {
                    if (item.ParameterType == typeof(string) && filterContext.ActionParameters[item.ParameterName] != null)
                    {
                        filterContext.ActionParameters[item.ParameterName] = NoHTML(filterContext.ActionParameters[item.ParameterName].ToString());
                    }
                }
                var loginHttpCookie = System.Web.HttpContext.Current.Request.Cookies.Get("loginuser");
                var loginSession = System.Web.HttpContext.Current.Request.Cookies.Get("session");
                string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                // A missing loginuser cookie makes loginHttpCookie.Value throw, and the catch
                // turns that into a logout redirect.
                UserInfo userInfo = new UserInfoBLL().SearchList(u => u.Id.ToString() == loginHttpCookie.Value && u.State >= 0).FirstOrDefault();
                if (userInfo != null)
                {
                    if (loginSession == null)
                    {
                        filterContext.Result = LogoutAndToIndex();
                    }
                    else
                    {
                        // Because the IP and password are inputs, the same cookies fail this check
                        // when sent from another address or after the stored password changes.
                        if (loginSession.Value != um.GetSessionHash(userInfo.Id, ip, userInfo.Password))
                        {
                            filterContext.Result = LogoutAndToIndex();
                            return;
                        }
                    }
                }
                else
                {
                    filterContext.Result = LogoutAndToIndex();
                }
            }
            catch (Exception e)
            {
                filterContext.Result = LogoutAndToIndex();
            }
        }
        private string NoHTML(string Htmlstring)
        {
            if (!string.IsNullOrEmpty(Htmlstring))
            {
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

        private RedirectResult LogoutAndToIndex()
        {
            // Setting an expiry in the past tells the browser to delete both cookies.
            Response.Cookies["loginuser"].Expires = DateTime.Now.AddDays(-1);
            Response.Cookies["session"].Expires = DateTime.Now.AddDays(-1);
            return new RedirectResult("/Login/Index");
        }
    }
}
