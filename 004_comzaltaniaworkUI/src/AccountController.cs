using System;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    //类说明：账号，退出系统
    public class AccountController : Base1Controller
    {
        public ActionResult Logout()
        {
            Response.Cookies["loginuser"].Expires = DateTime.Now.AddDays(-1);
            Response.Cookies["session"].Expires = DateTime.Now.AddDays(-1);
            return Redirect("/Login/Index");
        }
    }
}
