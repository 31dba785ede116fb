/*
 * Handles admin requests for type records belonging to games: listing them by game, adding,
 * renaming and marking them deleted. Every action except GetTypeByGameId reads the admin id from
 * the "loginuser" cookie and loads that user. It acts only when the user's State is 1; otherwise
 * AddView returns the error view and the write actions answer code -1 with msg "error". Update and
 * Del process id arrays one at a time, collect the ids that fail into the message, and pass the
 * outcome to doAdminLog. JSON replies carry code 0 only when msg is "success".
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;

namespace com.zaltania.work.UI
{
    public class TypeController : BaseController
    {
        private readonly TypeInfoBLL infoBLL = new TypeInfoBLL();
        private readonly GameInfoBLL gameInfoBLL = new GameInfoBLL();
        private readonly UserInfoBLL userInfoBLL = new UserInfoBLL();
        /// <summary>
        /// A LogController instance is created here only so its doAdminLog method can be called.
        /// </summary>
        private readonly LogController log = new LogController();

        public ActionResult AddView()
        {
            int adminId = int.Parse(HttpContext.Request.Cookies["loginuser"].Value);
            UserInfo info = userInfoBLL.SearchList(o => o.Id == adminId).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            if (info.State == 1)
            {
                // The view model is the full game list returned by gameInfoBLL.SearchList().
                ViewData.Model = gameInfoBLL.SearchList();
                return View();
            }
            else
            {
                return View("../cusadmin/error");
            }
        }

        /// <summary>
        /// The reply's code is always 0, and data holds every type record for the game, whatever
        /// its State.
        /// </summary>
        public ActionResult GetTypeByGameId(int id)
        {
            int code = 0;
            return Json(new
            {
                code,
                data = infoBLL.SearchList(o => o.GameId == id),
            });
        }

        public ActionResult Insert(int game, string name, int type)
        {
            int adminId = int.Parse(HttpContext.Request.Cookies["loginuser"].Value);

            UserInfo info = userInfoBLL.SearchList(o => o.Id == adminId).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string msg = "error";

            if (info.State == 1)
            {
                // A name already used under the same game skips the insert, so msg stays "error"
                // and the reply's code is -1.
                if (infoBLL.GetCount(o => o.GameId == game && o.CnName == name) == 0)
                {
                    // New records start with State 0, and Createtime and Savetime are given the
                    // same timestamp.
                    TypeInfo i = new TypeInfo()
                    {
                        GameId = game,
                        CnName = name,
                        Type = type,
                        Createtime = DateTime.Now,
                        Savetime = DateTime.Now,
                        State = 0
                    };
                    if (infoBLL.Insert(i) > 0)
                    {
                        msg = "success";
                    }
                }
            }

            return Json(new
            {
                code = (msg != "success") ? -1 : 0,
                msg
            });
        }

        public ActionResult Update(int[] ids, string[] cnname)
        {
            int adminId = int.Parse(HttpContext.Request.Cookies["loginuser"].Value);

            UserInfo info = userInfoBLL.SearchList(o => o.Id == adminId).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string msg = "error";

            if (info.State == 1)
            {
                // ids[i] is paired with cnname[i], so cnname must have at least as many entries as
                // ids.
                for (int i = 0; i < ids.Length; i++)
                {
                    int id = ids[i];
                    TypeInfo t = infoBLL.SearchList(o => o.Id == id).FirstOrDefault();
                    t.CnName = cnname[i];
                    if (infoBLL.Update(t) == 0)
                    {
                        // Failed ids are appended to "error". For example, if ids 3 and 5 fail,
                        // msg becomes "error3,5," and the reply's code is -1.
                        msg += id + ",";
                    }
                }
                // An unchanged "error" means no update failed, so msg becomes "success". An empty
                // ids array also ends here as success.
                msg = (msg == "error") ? "success" : msg;

                // The log entry is written after the loop whether or not any update failed, with
                // the id list and the final msg.
                log.doAdminLog(info.UserName, ip, "修改自動回覆訊息：" + string.Join(",", ids), msg);
            }

            return Json(new
            {
                code = (msg != "success") ? -1 : 0,
                msg
            });
        }

        public ActionResult Del(int[] ids)
        {
            int adminId = int.Parse(HttpContext.Request.Cookies["loginuser"].Value);

            UserInfo info = userInfoBLL.SearchList(o => o.Id == adminId).FirstOrDefault();
            string ip = HttpContext.Request.UserHostAddress;
            string msg = "error";

            if (info.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    int id = ids[i];
                    TypeInfo t = infoBLL.SearchList(o => o.Id == id).FirstOrDefault();
                    // Deletion is a soft delete: State is set to -2 and Savetime is refreshed,
                    // while the row itself is updated rather than removed.
                    t.State = -2;
                    t.Savetime = DateTime.Now;
                    if (infoBLL.Update(t) == 0)
                    {
                        msg += id + ",";
                    }
                }

                msg = (msg == "error") ? "success" : msg;
                log.doAdminLog(info.UserName, ip, "删除自動回覆訊息：" + string.Join(",", ids), msg);
            }

            return Json(new
            {
                code = (msg != "success") ? -1 : 0,
                msg
            });
        }
    }
}
