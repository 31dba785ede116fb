/*
 * Serves JSON endpoints to list, add, edit and soft-delete products (GameInfo), plus a view and an
 * endpoint that replace which products a user is assigned. Each write action reads the acting
 * user's id from the cookie named COOKIE_NAME, loads that user through userbll, and does anything
 * only when the user's State is 1. Product changes are recorded through LogController.doAdminLog
 * with the user name, client IP and outcome message. Responses set result to 0 when the message
 * equals the success text and -1 otherwise, so the message strings also act as the status flag.
 */
using System;
using System.Web.Mvc;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using System.Linq.Expressions;
using System.Web;
using com.zaltania.work.Model;

namespace com.zaltania.work.UI
{
    public class GameController : BaseController
    {
        /// <summary>
        /// Business-layer objects are created once per controller instance and shared by all
        /// actions.
        /// </summary>
        private readonly com.zaltania.work.BLL.GameInfoBLL bll = new com.zaltania.work.BLL.GameInfoBLL();
        private readonly com.zaltania.work.BLL.UserInfoBLL userbll = new com.zaltania.work.BLL.UserInfoBLL();
        private readonly LogController log = new LogController();

        private readonly  com.zaltania.work.BLL.UserGameBLL usergamebll = new com.zaltania.work.BLL.UserGameBLL();

        /// <summary>
        /// 产品列表
        /// </summary>
        public ActionResult SearchList()
        {
            int code = 0;
            return Json(new { code, data = bll.SearchList() }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Insert(string name, string url)
        {
            // The acting user's id is parsed from the cookie and then used to load that user.
            int id = int.Parse(HttpContext.Request.Cookies.Get(COOKIE_NAME).Value);
            com.zaltania.work.Model.UserInfo user = userbll.SearchList(p => p.Id == id).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            // Users whose State is not 1 keep the failure text and skip the whole branch, so
            // nothing is written or logged.
            string res = user.State == 1 ? "操作成功！" : "操作失败！";
            if (user.State == 1)
            {
                // Names must be unique across every product row, whatever its State; a duplicate
                // name fails without a log entry.
                if (bll.GetCount(p => p.CnName == name) == 0)
                {
                    var model = new com.zaltania.work.Model.GameInfo
                    {
                        CnName = name
                    };
                    model.Createtime = DateTime.Now;
                    model.Savetime = DateTime.Now;
                    // New products start at State 0.
                    model.State = 0;
                    model.Url = url;
                    // A return of 0 from Insert is treated as a failed insert.
                    if (bll.Insert(model) == 0)
                    {
                        res = "操作失败！";
                    }
                    log.doAdminLog(user.UserName, ip, "添加产品：" + name, res);
                }
                else
                {
                    res = "操作失败！";
                }
            }
            return Json(new { result = res == "操作成功！" ? 0 : -1, message = res });
        }

        /// <summary>
        /// 修改产品
        /// </summary>
        /// <param name="id">主键ID</param>
        /// <param name="name">产品名称</param>
        /// <param name="url">产品地址</param>
        /// <returns></returns>
        public ActionResult Update(int id, string name, string url)
        {
            int uid = int.Parse(HttpContext.Request.Cookies.Get(COOKIE_NAME).Value);
            com.zaltania.work.Model.UserInfo user = userbll.SearchList(p => p.Id == uid).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            var model = bll.SearchList(p => p.Id == id).FirstOrDefault();
            string res = user.State == 1 ? "操作成功！" : "操作失败！";
            if (user.State == 1)
            {
                // If neither name nor url differs from the stored row, the call counts as a
                // failure and is not logged.
                if (model.CnName != name || model.Url !=url )
                {
                    // The uniqueness check leaves out the row being edited, so a product can keep
                    // its own name while only its url changes.
                    if (bll.GetCount(p => p.CnName == name && p.Id != id) > 0)
                    {
                        res = "操作失败！";
                    }
                    else
                    {
                        model.CnName = name;
                        model.Url = url;

                        if (bll.Update(model) == 0)
                        {
                            res = "操作失败！";
                        }
                    }

                    log.doAdminLog(user.UserName, ip, "修改产品：" + name, res);

                }
                else
                {
                    res = "操作失败！";
                }
            }
            return Json(new { result = res == "操作成功！" ? 0 : -1, message = res });
        }

        /// <summary>
        /// 删除产品
        /// </summary>
        /// <param name="ids">主键ID</param>
        /// <returns></returns>
        public ActionResult Del(int[] ids)
        {
            int uid = int.Parse(HttpContext.Request.Cookies.Get(COOKIE_NAME).Value);
            com.zaltania.work.Model.UserInfo user = userbll.SearchList(p => p.Id == uid).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            // res starts as the failure text, and each id whose update returns 0 is appended to
            // it. If nothing is appended, it becomes the success text. For example, with ids
            // [3,5], if only 5 fails, res ends as the failure text followed by "5 ", and result is
            // -1.
            string res = "操作失败！";
            if (user.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    var id = ids[i];
                    var model = bll.SearchList(p => p.Id == id).FirstOrDefault();
                    // Deletion is soft: the row is kept with State -2 and a fresh Savetime.
                    model.State = -2;
                    model.Savetime = DateTime.Now;
                    if (bll.Update(model) == 0)
                    {
                        res = res + id.ToString() + " ";
                    }
                }
                res = res == "操作失败！" ? "操作成功！" : res;
                log.doAdminLog(user.UserName, ip, "删除产品：" + string.Join(",", ids), res);
            }
            return Json(new { result = res == "操作成功！" ? 0 : -1, message = res });
        }

        /// <summary>
        /// 设置用户产品
        /// </summary>
        /// <param name="uid">用户id</param>
        /// <returns></returns>
        public ActionResult SetUserGame(int uid)
        {
            ViewBag.uid = uid;
            // The user's current product ids let the view mark the existing assignments.
            ViewBag.gameids = usergamebll.SearchList(p => p.UserID == uid).Select(p => p.GameID).ToList();
            ViewData.Model = bll.SearchList().ToList();
            return View();
        }

        /// <summary>
        /// 设置用户产品
        /// </summary>
        /// <param name="uid">用户id</param>
        /// <returns></returns>
        public ActionResult UpdateUserGames(int uid, IList<int> gameids)
        {
            int cid = int.Parse(HttpContext.Request.Cookies.Get(COOKIE_NAME).Value);
            // Only an acting user with State 1 may change assignments.
            if (userbll.SearchList(p => p.Id == cid).FirstOrDefault().State != 1)
            {
                return Json(new { result = -1, message = "保存失败！" });
            }
            string res = "保存成功！";
            // Assignments are replaced, not merged. Every existing row for uid is deleted before
            // the given ids are inserted, so a null or empty gameids clears them all, and repeated
            // ids produce repeated rows.
            var clientids = usergamebll.SearchList(p => p.UserID == uid).Select(p => p.Id).ToList();
            //删除
            foreach (var id in clientids)
            {
                usergamebll.Delete(id);
            }
            if (gameids != null)
            {
                //添加
                foreach (var gameid in gameids)
                {
                    usergamebll.Insert(new com.zaltania.work.Model.UserGame()
                    {
                        Createtime = DateTime.Now,
                        GameID = gameid,
                        UserID = uid,
                        Savetime = DateTime.Now,
                        State = 1,
                    });
                }
            }

            // Delete and Insert results are not checked, so res is never changed and result is
            // always 0 here.
            return Json(new { result = res == "保存成功！" ? 0 : -1, message = res });
        }
    }
}
