/*
 * Administers items for the user whose id is in the "loginuser" cookie. AddView feeds the game
 * list to the form, Insert creates items from pipe-delimited text lines, Update rewrites fields
 * from parallel arrays, and Del soft-deletes by setting State to -2. Each write action runs only
 * when the user's State is 1. It collects failures into a description seeded with "False
 * operation", logs through LogController, and returns JSON with code 0 on "success" and -1
 * otherwise. When State is not 1, nothing is written or logged, and the reply is -1 with "False
 * operation".
 */
using com.zaltania.work.Model;
using com.zaltania.work.BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    public class ItemController : BaseController
    {
        private readonly ItemInfoBLL bLL = new ItemInfoBLL();
        private readonly GameInfoBLL gameBLL = new GameInfoBLL();
        private readonly UserInfoBLL userBLL = new UserInfoBLL();
        private readonly LogController _logController = new LogController();

        public ActionResult AddView()
        {
            ViewData.Model = gameBLL.SearchList();
            return View();
        }

        /// <summary>
        /// Each non-empty line of names holds Name|CnName|Price|MaxValue|OneValue; the game and
        /// type ids apply to every row.
        /// </summary>
        public ActionResult Insert(int game, int type, string names)
        {
            int uId = int.Parse(System.Web.HttpContext.Current.Request.Cookies["loginuser"].Value);
            Model.UserInfo user = userBLL.SearchList(t => t.Id == uId).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string description = "False operation";

            if (user.State == 1)
            {
                // "Sword|Blade|9.5|100|1" yields Name Sword, CnName Blade, Price 9.5f, MaxValue
                // 100 and OneValue 1, with State 0 and both timestamps set to now.
                string[] ss = names.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in ss)
                {
                    var temp = item.Split('|');
                    Model.ItemInfo model = new Model.ItemInfo()
                    {
                        Name = temp[0],
                        CnName = temp[1],
                        Price = float.Parse(temp[2]),
                        MaxValue = double.Parse(temp[3]),
                        OneValue = double.Parse(temp[4]),
                        GameId = game,
                        TypeId = type,
                        Createtime = DateTime.Now,
                        Savetime = DateTime.Now,
                        State = 0
                    };
                    // An insert returning 0 counts as a failure, and the item's ToString text plus
                    // "_" is appended, so the final text is no longer "success".
                    if (bLL.Insert(model) == 0)
                    {
                        description += model == null ? null : model.ToString() + "_";
                    }
                }
                // A seed left unchanged means every row was inserted, so the text is swapped for
                // "success", which maps to code 0 below.
                description = description == "False operation" ? "success" : description;

                _logController.doAdminLog(user.UserName, ip, "Add product", description);
            }

            return Json(new Result<int, string>(description == "success" ? 0 : -1, description));
        }

        /// <summary>
        /// The arrays are read in step by index i, so name, price, cnname, maxvalue and onevalue
        /// must each hold at least as many entries as ids. Entry i overwrites the item whose id is
        /// ids[i].
        /// </summary>
        public ActionResult Update(int[] ids, string[] name, float[] price, string[] cnname, double[] maxvalue, double[] onevalue)
        {
            int uId = int.Parse(System.Web.HttpContext.Current.Request.Cookies["loginuser"].Value);
            Model.UserInfo user = userBLL.SearchList(t => t.Id == uId).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string description = "False operation";

            if (user.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    int id = ids[i];
                    Model.ItemInfo model = bLL.SearchList(t => t.Id == id).FirstOrDefault();
                    model.Name = name[i];
                    model.Price = price[i];
                    model.CnName = cnname[i];
                    model.MaxValue = maxvalue[i];
                    model.OneValue = onevalue[i];
                    // An update returning 0 appends that id plus "_" to the description; other ids
                    // are still processed.
                    if (bLL.Update(model) == 0)
                    {
                        description += ids[i].ToString() + "_";
                    }
                }

                description = description == "False operation" ? "success" : description;

                _logController.doAdminLog(user.UserName, ip, "Modify products: " + string.Join(",", ids), description);
            }

            return Json(new Result<int, string>(description == "success" ? 0 : -1, description));
        }

        /// <summary>
        /// Items are not removed; State -2 and a new Savetime mark them. Unlike GoodController.Del,
        /// this lookup does not filter by owner.
        /// </summary>
        public ActionResult Del(int[] ids)
        {
            int uId = int.Parse(System.Web.HttpContext.Current.Request.Cookies["loginuser"].Value);
            Model.UserInfo user = userBLL.SearchList(t => t.Id == uId).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            string description = "False operation";

            if (user.State == 1)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    int id = ids[i];
                    Model.ItemInfo model = bLL.SearchList(t => t.Id == id).FirstOrDefault();
                    model.State = -2;
                    model.Savetime = DateTime.Now;
                    if (bLL.Update(model) == 0)
                    {
                        description += id.ToString() + "_";
                    }
                }

                description = description == "False operation" ? "success" : description;

                // The log entry lists every requested id, whether or not its update succeeded.
                _logController.doAdminLog(user.UserName, ip, "Remove product: " + string.Join(",", ids), description);
            }

            return Json(new Result<int, string>(description == "success" ? 0 : -1, description));
        }
    }
}
