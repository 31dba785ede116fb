/*
 * Serves JSON endpoints to list, add, edit and soft-delete "about" records tied to games, plus a
 * view fed with the game list. Each write action does its data work through AboutInfoBLL. It then
 * reads the admin's numeric user id from the CookieAdmin cookie and looks up the user name through
 * UserInfoBLL. Finally it logs the outcome with the client IP through LogController.doAdminLog.
 * Write actions reply with result 0 on success and -1 otherwise, with the message in detail.
 */
using com.zaltania.work.BLL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Web;
using System.Web.Mvc;
using EvdeVik.Framework;
using com.zaltania.work.Model;
using System.Linq;
using System.Security.Cryptography;
namespace com.zaltania.work.UI
{
    /// <summary>
    /// 关于我们控制器
    /// </summary>
    [ValidateInput(false)]
    public class AboutController : BaseController
    {
        #region 属性
        private readonly AboutInfoBLL bll = new AboutInfoBLL();
        private readonly GameInfoBLL gamellbi = new GameInfoBLL();
        private readonly UserInfoBLL userBLL = new UserInfoBLL();
        private readonly LogController logCtrl = new LogController();
        #endregion

        #region 方法

        #region 查
        public ActionResult SearchList()
        {
            int code = 0;
            // code is always 0. AllowGet is needed because MVC's Json refuses GET requests by
            // default.
            return Json(new { code, data = bll.SearchList() }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region 占位 - 视图
        public ActionResult AddView()
        {
            // The view receives the full game list as its model.
            ViewData.Model = gamellbi.SearchList();
            return View();
        }
        #endregion

        #region 增
        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public ActionResult Insert(string data)
        {
            // Expects a JSON object with gameid, title and det keys. A top-level array fails the
            // JObject cast.
            JObject jo = (JObject)JsonConvert.DeserializeObject(data);

            int gameId = (int)jo["gameid"];

            // Allows one about record per game. The predicate tests GameId only, not State, so any
            // existing row for the game returns "已经存在".
            if (bll.GetCount(m => m.GameId == gameId) == 0)
            {
                #region 实例化
                //实例化
                AboutInfo model = new AboutInfo();
                #endregion
                #region 组装数据
                model.GameId = gameId;
                model.Title = jo["title"].ToString();
                model.Type = 1;
                model.State = (int)StateEnum.正常;
                model.Detail = jo["det"].ToString();
                model.Createtime = DateTime.Now;
                model.Savetime = DateTime.Now;
                #endregion
                #region 获取ip地址
                string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
                HttpCookie ck = System.Web.HttpContext.Current.Request.Cookies.Get(CookieAdmin);
                int id = int.Parse(ck.Value);
                string username = userBLL.SearchList(m => m.Id == id).FirstOrDefault().UserName;
                #endregion
                #region 判断插入返回
                // A positive return from Insert counts as success. Both outcomes are logged,
                // tagged OK or FAIL.
                if (bll.Insert(model) > 0)
                {
                    logCtrl.doAdminLog(username, ip, "Game Add Gameid" + model.GameId, "OK");
                    return Json(new { result = 0, detail = "添加成功" });
                }
                else
                {
                    logCtrl.doAdminLog(username, ip, "Game Add Gameid" + model.GameId, "FAIL");
                    return Json(new { result = -1, detail = "添加失败" });
                }
                #endregion
            }
            else
            {
                return Json(new { result = -1, detail = "已经存在" });
            }
        }
        #endregion

        #region 改
        /// <summary>
        /// ids, title and det are parallel arrays, so title[i] and det[i] go to ids[i]. title and
        /// det must be at least as long as ids.
        /// </summary>
        public ActionResult Update(int[] ids, string[] title, string[] det)
        {
            string result = "修改成功";
            for (int i = 0; i < ids.Length; i++)
            {
                var id = ids[i];
                var uinfo = bll.SearchList(m => m.Id == id).FirstOrDefault();
                uinfo.Title = title[i];
                uinfo.Detail = det[i];
                // A failure flips result but the loop continues. With ids [3,5] where 5 fails, row
                // 3 stays updated, yet the reply is -1 with no id named.
                if (bll.Update(uinfo) == 0)
                {
                    result = "修改失败";
                }
            }
            HttpCookie ck = System.Web.HttpContext.Current.Request.Cookies.Get(CookieAdmin);
            int logid = int.Parse(ck.Value);
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string username = userBLL.SearchList(m => m.Id == logid).FirstOrDefault().UserName;
            // The log text joins the ids, e.g. "About Update Id3,5".
            logCtrl.doAdminLog(username, ip, "About Update Id" + string.Join(",", ids), result);
            return Json(new { result = (result == "修改成功") ? 0 : -1, detail = result });
        }
        #endregion

        #region 删
        /// <summary>
        /// 关于我们删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public ActionResult Del(int[] ids)
        {
            string result = "";

            #region 迭代执行批量删除
            for (int i = 0; i < ids.Length; i++)
            {
                var id = ids[i];

                var uinfo = bll.SearchList(m => m.Id == id).FirstOrDefault();
                // Deletion is soft: the row stays, with State set to 删除 and Savetime refreshed.
                uinfo.State = (int)StateEnum.删除;
                uinfo.Savetime = DateTime.Now;
                if (bll.Update(uinfo) == 0)
                {

                    // Failures accumulate per id. With ids [4,7] where 7 fails, result becomes
                    // "7删除失败;".
                    result += id.ToString() + "删除失败;";
                }
            }
            #endregion
            HttpCookie ck = System.Web.HttpContext.Current.Request.Cookies.Get(CookieAdmin);

            int logid = int.Parse(ck.Value);
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string username = userBLL.SearchList(m => m.Id == logid).FirstOrDefault().UserName;
            // An empty string means every update succeeded, so it becomes 删除成功 and maps to result
            // 0.
            result = result == "" ? "删除成功" : result;
            logCtrl.doAdminLog(username, ip, "About Del Id:" + string.Join(",", ids), result);
            return Json(new { result = (result == "删除成功") ? 0 : -1, detail = result });
        }
        #endregion

        #endregion
    }
}
