/*
 * Serves admin views and JSON actions that manage user records. Almost every action reads the
 * caller's numeric id from the "loginuser" cookie, loads that user through UserInfoBLL and
 * continues only when its State is 1; otherwise it returns the login view or an error JSON. Edit
 * actions parse a JSON string into a JObject, copy fields onto an entity and save it through
 * Update or Insert, and the returned row count decides success. Batch actions collect failed ids
 * in errlog and write one entry through LogController.doAdminLog; Destroy removes card records
 * instead.
 */
using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.zaltania.work.UI
{
    public class UserController : BaseController
    {
        // 全局属性
        UserInfoBLL userBLL = new UserInfoBLL();
        /// <summary>
        /// A new set of business-layer objects is created for each controller instance and shared
        /// by all of its actions; doAdminLog takes a user name, an ip, a message and a status
        /// string.
        /// </summary>
        LogController logController = new LogController();
        CardInfoBLL cardBLL = new CardInfoBLL();
        LogInfoBLL logBLL = new LogInfoBLL();
        UtilHelper helper = new UtilHelper();

        /// <summary>
        /// 用户添加视图
        /// </summary>
        public ActionResult AddView()
        {
            // 获取当前用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            // Only a caller whose State is 1 gets the add view; any other State renders the login
            // view.
            if (userInfo.State == 1)
                return View();
            else
                return View("login");
        }
        /// <summary>
        /// 用户编辑视图
        /// </summary>
        public ActionResult EditView(int id)
        {

            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            if (userInfo.State != 1 )
                return View("login");
            else {
                // The record being edited is looked up by the route id and becomes the view model,
                // which is null when no user has that id.
                ViewData.Model = userBLL.SearchList((u => u.Id == id)).FirstOrDefault();
                return View();
            }
        }
        /// <summary>
        /// 更新个人信息
        /// </summary>
        public string UpdateX(int uid,string password,string email)
        {
            int cid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);

            // A user may change only their own record: if the cookie id differs from uid, "0" is
            // returned without any lookup.
            if (cid == uid)
            {
                UserInfo user = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
                string ip = HttpContext.Request.UserHostAddress;
                // An empty password keeps the stored hash, and any other value is replaced by its
                // MD5 hash; email is always overwritten, even with an empty string.
                if (password != "")
                    user.Password = helper.GetMD5Hash(password);

                user.Email = email;
                // The log entry is written before Update runs, so it is recorded whatever the
                // outcome of the save.
                logController.doAdminLog(user.UserName, ip, "修改了个人信息" + user.UserName, "0");
                // "1" is returned only when Update reports at least one affected row.
                if (userBLL.Update(user) > 0)
                    return "1";
            }

            return "0";
        }
        /// <summary>
        /// 管理员用户更新
        /// </summary>
        public ActionResult Update(string data)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            if (userInfo.State == 1)
            {
                // The keys id, username, password, email, vip, balance, shoplv and state are read
                // through the indexer and ToString, so each of them must be present in data.
                JObject da = (JObject)JsonConvert.DeserializeObject(data);
                int id = int.Parse((da["id"]).ToString());
                UserInfo dobj = userBLL.SearchList((u => u.Id == id)).FirstOrDefault();
                // An unknown id skips the edit and falls through to the "auth" result at the end.
                if (dobj != null)
                {
                    dobj.UserName = (da["username"]).ToString();
                    // An empty string means "leave unchanged" for password, vip, balance, shoplv
                    // and state, while username and email are always overwritten; for example,
                    // "vip":"" keeps VIP and "vip":"2" sets it to 2.
                    if ((da["password"]).ToString() != "")
                        dobj.Password = helper.GetMD5Hash((da["password"]).ToString());
                    dobj.Email = (da["email"]).ToString();
                    if ((da["vip"]).ToString() != "")
                        dobj.VIP = int.Parse((da["vip"]).ToString());
                    if ((da["balance"]).ToString() != "")
                        dobj.Balance = float.Parse((da["balance"]).ToString());
                    if ((da["shoplv"]).ToString() != "")
                        dobj.ShopLv= int.Parse((da["shoplv"]).ToString());
                    if ((da["state"]).ToString() != "")
                        dobj.State = int.Parse((da["state"]).ToString());
                    dobj.Savetime = DateTime.Now;

                    if (userBLL.Update(dobj) > 0)
                    {
                        logController.doAdminLog(userInfo.UserName, ip, "更新了信息" + dobj.UserName, "1");
                        // Success is reported as result 0 with resultinfo "ops"; a failed save
                        // gives -1.
                        return Json(new { result = 0, resultinfo = "ops" });
                    }
                    else
                    {
                        logController.doAdminLog(userInfo.UserName, ip, "更新失败" + dobj.UserName, "0");
                        return Json(new { result = -1, resultinfo = "1" });
                    }
                }
            }
            // This result is reached both when the caller's State is not 1 and when the target id
            // does not exist.
            return Json(new { result = -1, resultinfo = "auth" });
        }
        /// <summary>
        /// 用户添加
        /// </summary>
        public ActionResult Insert(string data)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            if (userInfo.State == 1)
            {

                JObject da = (JObject)JsonConvert.DeserializeObject(data);
                string username = da["username"].ToString();
                // A user name that is already taken skips creation and falls through to the final
                // result.
                if (userBLL.GetCount((u => u.UserName == username)) == 0)
                {
                    int inviterId = 0;
                    // An inviter name that matches no user leaves inviterId at 0, so the record
                    // gets Inviter 0, the same as when no inviter is given.
                    if(da["inviter"] != null)
                    {
                        string inviter = da["inviter"].ToString();
                        var inviterE = userBLL.SearchList((u => u.UserName == inviter)).FirstOrDefault();
                        if (inviterE != null) inviterId = inviterE.Id;
                    }
                    // Missing optional keys default email to empty and balance, vip and shoplv to
                    // 0, while password is required and stored as an MD5 hash; new users start at
                    // State 0, not the State 1 these actions require of the caller.
                    UserInfo tempObj = new UserInfo()
                    {
                        UserName = username,
                        Password = helper.GetMD5Hash(da["password"].ToString()),
                        Email = da["email"] == null ? "" : da["email"].ToString(),
                        Balance = da["balance"] == null ? 0 : float.Parse(da["balance"].ToString()),
                        VIP = da["vip"] != null ? int.Parse(da["vip"].ToString()) : 0,
                        State = 0,
                        ShopLv = da["shoplv"] != null ? int.Parse(da["shoplv"].ToString()) : 0,
                        Inviter = da["inviter"] != null ? inviterId : 0,
                        Createtime = DateTime.Now,
                        Savetime = DateTime.Now
                    };
                    if (userBLL.Insert(tempObj) > 0)
                    {
                        logController.doAdminLog(userInfo.UserName, ip, "添加了用户" + tempObj.UserName, "0");
                        return Json(new { result = 0, resultinfo = "ops" });
                    }
                    else
                    {
                        logController.doAdminLog(userInfo.UserName, ip, "添加用户失败" + tempObj.UserName, "1");
                        return Json(new { result = -1, resultinfo = "1" });
                    }
                }
            }
            // The same message is also returned when the caller's State is not 1.
            return Json(new { result = -1, resultinfo = "用户名已存在" });
        }
        /// <summary>
        /// 用户充值
        /// </summary>
        public ActionResult Gift(int [] ids,int num)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string errlog = "0";
            if (userInfo.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    var tids = ids[i];
                    var userObj = userBLL.SearchList((u => u.Id == tids)).FirstOrDefault();
                    // Charge accumulates every amount given; the sum is computed in decimal and
                    // stored back as float.
                    decimal charge = (decimal)num + (decimal)userObj.Charge;
                    userObj.Charge = (float)charge;
                    decimal balance = 0;
                    // The bonus depends on this one amount: above 100 up to 200 adds 15%, up to
                    // 500 adds 20%, up to 2000 adds 25.6% and above 2000 adds 30%, while 100 or
                    // less adds nothing. Bonus, num and the old Balance are then summed; for
                    // example, num 300 with Balance 50 gives 60 + 300 + 50 = 410.
                    if (num > 100 && num <= 200)
                    {
                        balance = (decimal)(num * 0.15);
                    }
                    else if (num > 200 && num <= 500)
                    {
                        balance += (decimal)(num * 0.20);
                    }
                    else if (num > 500 && num <= 2000)
                    {
                        balance += (decimal)(num * 0.256);
                    }
                    else if (num > 2000)
                    {
                        balance = (decimal)(num * 0.3);
                    }
                    balance = balance + (decimal)num + (decimal)userObj.Balance;
                    userObj.Balance = (float)balance;

                    // The VIP tier follows the accumulated Charge, not this amount: above 100 up
                    // to 200 is 1, above 200 and below 500 is 2, 500 to 2000 is 3 and above 2000
                    // is 4, and 100 or less leaves VIP as it was. For example, a prior Charge of
                    // 150 plus num 400 gives 550 and VIP 3.
                    if (userObj.Charge > 100 && userObj.Charge <= 200)
                    {
                        userObj.VIP = 1;
                    }
                    else if (userObj.Charge > 200 && userObj.Charge < 500)
                    {
                        userObj.VIP = 2;
                    }
                    else if (userObj.Charge >= 500 && userObj.Charge <= 2000)
                    {
                        userObj.VIP = 3;
                    }
                    else if (userObj.Charge > 2000)
                    {
                        userObj.VIP = 4;
                    }
                    userObj.Savetime = DateTime.Now;
                    // A zero row count appends the id to errlog, so id 5 failing turns "0" into
                    // "05号,".
                    if (userBLL.Update(userObj) == 0)
                    {
                        errlog = errlog + tids.ToString() + "号,";
                    }
                }
                // If errlog is still "0", every update succeeded; it then becomes "ops" and the
                // result is 0, and otherwise the result is -1 and resultinfo lists the failed ids
                // after the leading 0.
                errlog = errlog == "0" ? "ops" : errlog;
                logController.doAdminLog(userInfo.UserName, ip, "给" + String.Join(",", ids) + "号用户充值" + num.ToString(), errlog);
            }
            // When the caller's State is not 1, errlog stays "0", so the response is result -1
            // with resultinfo "0".
            return Json(new { result = errlog == "ops" ? 0 : -1, resultinfo = errlog });
        }
        /// <summary>
        /// 用户封禁
        /// </summary>
        public ActionResult Ban(int[] ids)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string errlog = "0";
            if (userInfo.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    var tids = ids[i];
                    var userObj = userBLL.SearchList((u => u.Id == tids)).FirstOrDefault();
                    // State acts as a toggle: 0 becomes -1, and any other value, including -1 or
                    // 1, becomes 0, so banning the same active user twice restores them.
                    userObj.State = userObj.State == 0 ? -1 : 0;
                    userObj.Savetime = DateTime.Now;
                    if (userBLL.Update(userObj) == 0)
                    {
                        errlog = errlog + tids.ToString() + "号,";
                    }
                }
                errlog = errlog == "0" ? "ops" : errlog;
                // The logged text lists every submitted id, not only those that changed.
                logController.doAdminLog(userInfo.UserName, ip, "封禁了" + String.Join(",", ids), errlog);
            }
            return Json(new { result = errlog == "ops" ? 0 : -1, resultinfo = errlog });
        }
        /// <summary>
        /// 批量解绑
        /// </summary>
        public ActionResult Destroy(string url)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            // Each line of url is one card code compared exactly, so a '\r' left by CRLF input
            // stays part of the code.
            string[] removeList = url.Split('\n');
            foreach (var d in removeList)
            {
                // Only cards whose UserId equals the caller's cookie id are looked up.
                var cardObj = cardBLL.SearchList((c => c.Code == d && c.UserId == uid)).FirstOrDefault();
                if (cardObj != null)
                {
                    // A card is deleted only when at least one log entry references it; cards
                    // without logs are kept.
                    if (logBLL.GetCount((l => l.CardId == cardObj.Id)) > 0)
                        cardBLL.Delete(cardObj.Id);
                }
            }
            // The logged count is the number of submitted lines, not the number deleted, and the
            // response is result 0 in every case.
            logController.doAdminLog(userInfo.UserName, ip, "超级解绑用户了" + removeList.Length.ToString(), "1");
            return Json(new { result = 0, resultinfo = "1" });
        }
        /// <summary>
        /// 用户删除
        /// </summary>
        public ActionResult Del(int[] ids)
        {
            //通过cookie获取用户信息
            int uid = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            UserInfo userInfo = userBLL.SearchList((u => u.Id == uid)).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string errlog = "0";
            if (userInfo.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    var tids = ids[i];
                    var userObj = userBLL.SearchList((u => u.Id == tids)).FirstOrDefault();
                    // The user named "admin" is skipped without counting as a failure, yet still
                    // appears in the logged id list.
                    if (userObj.UserName == "admin") continue;
                    // Deletion is a State change to -2 saved through Update; the record itself is
                    // not removed.
                    userObj.State = -2;
                    userObj.Savetime = DateTime.Now;
                    if (userBLL.Update(userObj) == 0)
                    {
                        errlog = errlog + tids.ToString() + "号,";
                    }
                }
                errlog = errlog == "0" ? "ops" : errlog;
                logController.doAdminLog(userInfo.UserName, ip, "删除了" + String.Join(",", ids), errlog);
            }
            return Json(new { result = errlog == "ops" ? 0 : -1, resultinfo = errlog });
        }



    }
}
