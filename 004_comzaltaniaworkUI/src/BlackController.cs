/*
 * Lets a user whose State is 1 add users to the blacklist and soft-remove blacklist entries.
 * Responses are JSON whose code is 0 on success and -1 otherwise. Each action re-reads the
 * loginuser cookie, which BaseController's filter has already checked before the action runs.
 * Changes that reach the database are recorded through LogController.doAdminLog with the user
 * name, client IP, an action text and the result.
 */
using com.zaltania.work.BLL;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    public class BlackController : BaseController
    {

        private readonly UserInfoBLL smUserInfo = new UserInfoBLL();
        private readonly BlackInfoBLL smBlack = new BlackInfoBLL();
        private readonly LogController logController = new LogController();
        public ActionResult AddView()
        {
            int Uid = int.Parse(System.Web.HttpContext.Current.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = smUserInfo.SearchList(u => u.Id == Uid).FirstOrDefault();
            // Users with any other State get the Error404View page instead of the form.
            if (userInfo.State != 1)
            {
                return View("Error404View");
            }
            return View();
        }
        public ActionResult Insert(string uid, string descript)
        {
            int Uid = int.Parse(System.Web.HttpContext.Current.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = smUserInfo.SearchList(u => u.Id == Uid).FirstOrDefault();
            // A caller whose State is not 1 gets 失败 and code -1, with no insert and no log entry.
            string result = userInfo.State == 1 ? "成功" : "失败";
            if (userInfo.State == 1)
            {
                // The count matches records of any State, so a uid whose entry was set to -2 in
                // Del still counts and is rejected here.
                if (smBlack.GetCount(b => b.UId == uid) == 0)
                {
                    BlackInfo vm = new BlackInfo
                    {
                        UId = uid,
                        Descript = descript,
                        Createtime = System.DateTime.Now,
                        Savetime = System.DateTime.Now,
                        State = 0
                    };
                    if (smBlack.Insert(vm) == 0)
                    {
                        result = "失败";
                    }
                    HttpCookie lu = System.Web.HttpContext.Current.Request.Cookies.Get("loginuser");
                    int i = int.Parse(lu.Value);
                    string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                    logController.doAdminLog(smUserInfo.SearchList(u => u.Id == i).FirstOrDefault().UserName, ip, "添加黑名单" + vm.UId, result);
                }
                else
                {
                    result = "失败";
                }
            }
            return Json(new { code = result == "成功" ? 0 : -1, msg = result });
        }
        public ActionResult Del(int[] ids)
        {
            string result = "移除失败ID：";
            int Uid = int.Parse(System.Web.HttpContext.Current.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = smUserInfo.SearchList(u => u.Id == Uid).FirstOrDefault();

            if (userInfo.State == 1)
            {
                // Each id must match an existing record: a missing one leaves model null and the
                // next line throws. ids itself must not be null.
                for (int i = 0; i < ids.Length; i++)
                {
                    var id = ids[i];
                    BlackInfo model = smBlack.SearchList(b => b.Id == id).FirstOrDefault();
                    model.State = -2;
                    model.Savetime = System.DateTime.Now;
                    if (smBlack.Update(model) == 0)
                    {
                        result = result + id + ";";
                    }
                }

                HttpCookie lu = System.Web.HttpContext.Current.Request.Cookies.Get("loginuser");
                int i2 = int.Parse(lu.Value);
                string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                // For example, with ids 3 and 5 where only the update of 5 returns 0, msg is
                // 移除失败ID：5; and code is -1. With no failures, the text becomes 移除成功 and code is 0.
                result = result == "移除失败ID：" ? "移除成功" : result;
                logController.doAdminLog(smUserInfo.SearchList(u => u.Id == i2).FirstOrDefault().UserName, ip, "批量移除黑名单" + string.Join(",", ids), result);
            }
            // When the caller's State is not 1, result keeps its initial prefix, so the response
            // has code -1 and nothing is changed or logged.
            return Json(new { code = result == "移除成功" ? 0 : -1, msg = result });
        }
    }
}
