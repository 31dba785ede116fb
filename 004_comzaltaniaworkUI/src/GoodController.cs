/*
 * Soft-deletes goods in bulk for the user whose id is in the "loginuser" cookie, by setting State
 * to -2 and refreshing Savetime. Ids whose update returned 0 are collected into a status string.
 * The action is logged through LogController, and the result goes back as JSON with code 0 or -1.
 */
using com.zaltania.work.Model;
using com.zaltania.work.BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    public class GoodController : BaseController
    {
        private readonly GoodInfoBLL banLL = new GoodInfoBLL();
        private readonly UserInfoBLL userBLL = new UserInfoBLL();
        private readonly LogController _logController = new LogController();

        public ActionResult Del(int[] ids)
        {
            int uId = int.Parse(System.Web.HttpContext.Current.Request.Cookies["loginuser"].Value);
            Model.UserInfo user = userBLL.SearchList(t => t.Id == uId).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string description = "False operation";

            for (int i = 0; i < ids.Length; i++)
            {
                int id = ids[i];
                // The UserId filter means only the caller's own goods are touched; an id that
                // matches nothing is skipped and does not count as a failure.
                Model.GoodInfo model = banLL.SearchList(t => t.Id == id && t.UserId == uId).FirstOrDefault();
                if (model != null)
                {
                    model.State = -2;
                    model.Savetime = DateTime.Now;
                    if (banLL.Update(model) == 0)
                    {
                        description += id.ToString() + "_";
                    }

                }
            }
            // With no failures the text is still the seed and becomes "success"; ids [5,7] with 7
            // failing give "False operation7_" and code -1.
            description = description == "False operation" ? "success" : description;

            _logController.doAdminLog(user.UserName, ip, "Delete goods: " + string.Join(",", ids), description);

            return Json(new Result<int, string>(description == "success" ? 0 : -1, description));
        }
    }
}
