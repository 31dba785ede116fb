/*
 * Serves the pages of a back-office area over ASP.NET MVC. Most actions read the signed-in user's
 * numeric id from the "loginuser" cookie and load that user's record through UserInfoBLL. Pages
 * limited to users whose State is 1 check that value and render the Layout404 view for everyone
 * else, while other pages skip the check. GetPowers turns the same State value into a grouped menu
 * of links, which Index hands to its view as the model. Some lists are narrowed to the games
 * linked to the user through UserGameBLL, while others show every game.
 */
using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;
using com.zaltania.work.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    /// <summary>
    /// MVC creates a new controller for each request, so the BLL fields below are built fresh every
    /// time and shared by all code in that request.
    /// </summary>
    public class AdminController : BaseController
    {
        private readonly UserInfoBLL userInfoBLL = new UserInfoBLL();
        private readonly CardInfoBLL cardInfoBLL = new CardInfoBLL();
        private readonly MealInfoBLL mealInfoBLL = new MealInfoBLL();
        private readonly GameInfoBLL gamezoneBLL = new GameInfoBLL();
        private readonly UserGameBLL userGameBLL = new UserGameBLL();
        // GET: Admin
        public ActionResult Index()
        {
            // The menu from GetPowers is the page model, so its groups decide which links the view
            // shows.
            object obj = GetPowers();
            ViewData.Model = obj;
            return View();
        }

        /// <summary>
        /// 玩家资料
        /// </summary>
        public ActionResult UserInfo()
        {
            // The cookie must exist and hold an int. Get returns null for a missing cookie, so
            // reading Value then throws, and int.Parse throws FormatException on non-numeric text.
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var userinfo = userInfoBLL.SearchList(x => x.Id == id).FirstOrDefault();
            // Both counts filter on the loaded record's Id and become the gamecount and mealcount
            // view values shown beside the profile.
            ViewData["gamecount"] = cardInfoBLL.GetCount(x => x.UserId == userinfo.Id);
            ViewData["mealcount"] = mealInfoBLL.GetCount(x => x.UserId == userinfo.Id);
            ViewData.Model = userinfo;
            return View();

        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public ActionResult ChangePassWord()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            ViewData.Model = userInfoBLL.SearchList(x => x.Id == id).FirstOrDefault();
            return View();
        }

        /// <summary>
        /// 获取权限
        /// </summary>
        public List<Powers> GetPowers()
        {
            // This is the same lookup the actions use, and the menu built below depends only on
            // this user's State.
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user = userInfoBLL.SearchList(x => x.Id == id).FirstOrDefault();
            var powers = new List<Powers>();
            // The profile group is added first for every user, so it always heads the menu.
            powers.Add(new Powers()
            {
                name = "个人资料",
                powers = new List<Power>() {
                  new Power(){name="个人资料",url="/Admin/UserInfo", id="c4d332a896c74f9ab07cb416c0661979"},
                  new Power(){name="问题反馈",url="/Admin/Wkbi", id="np3v7bQ3635i9gaBbhodScCpj4d3vDd1"}
               }
            });
            // State 1 inserts the system-management and statistics groups between the profile and
            // account groups, giving four groups in all. Any other value, such as 0, yields only
            // the two groups at either end.
            if (user.State == 1)
            {
                powers.Add(new Powers()
                {
                    name = "系统管理",
                    powers = new List<Power>() {
                     new Power(){name="信息列表",url="/Admin/ItemList", id="jQ65u6Y65h0T23c96a1JbJl48xdTxLhb"},
                     new Power(){name="类型列表",url="/Admin/TypeList", id="c5c42i06b9w5h000900DeAB5d2d32793"},
                     new Power(){name="游戏种类",url="/Admin/MealList", id="96t5s0r8zveuYP056I0K9Q6d0qar8c16"}
                   }
                });
                powers.Add(new Powers()
                {
                    name = "数据统计",
                    powers = new List<Power>() {
                     new Power(){name="系统日志",url="/Admin/LogList", id="7EMsoDzsSd5370Q2EPVqoh1DA32580o5"},
                     new Power(){name="游戏列表",url="/Admin/GameList", id="3i4hfGHpTqjIA27EQBCcnwoESn11i0e9"},
                     new Power(){name="卡密列表",url="/Admin/CardList", id="J56X26f5cqH1WEQTAMz2VNMZ8179i2W4"},
                     new Power(){name="订单列表",url="/Admin/OrderList", id="2a39T7ZhaamStu1U1732tRmC03f67vF2"},
                   }
                });
            }
            // The account group is appended last for all users, so it holds the AdminList link
            // even when State is not 1. In that case AdminList renders Layout404.
            powers.Add(new Powers()
            {
                name = "我的账号",
                powers = new List<Power>() {
                  new Power(){name="退出系统",url="/Account/Logout", id="tB932A85e73la075Q50mEg8b1afmCegR"},
                  new Power(){name="修改密码",url="/Admin/ChangePassWord", id="4c70OPd8j3i34356s0F948YA7y04rMN0"},
                  new Power(){name="管理员列表",url="/Admin/AdminList", id="X9R574tx57H50Cd37VRD3S7i8T581022"},
               }
            });
            return powers;
        }
        /// <summary>
        /// 消息列表
        /// </summary>
        public ActionResult ItemList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);

            var user = userInfoBLL.SearchList(x => x.Id == id).FirstOrDefault();

            // Any State other than 1 returns here with the Layout404 view, so the game query below
            // runs only for State 1 users.
            if (user.State != 1)
            {
                return View("Layout404");
            }
            
            // ToList materializes every game from GameInfoBLL, so the view receives an in-memory
            // list.
            ViewData.Model = gamezoneBLL.SearchList().ToList();
            return View();
        }
        /// <summary>
        ///类型列表
        /// </summary>
        public ActionResult TypeList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user = userInfoBLL.SearchList(x => x.Id == id).FirstOrDefault();

            if (user.State != 1)
            {
                return View("Layout404");
            }
            
            ViewData.Model = gamezoneBLL.SearchList().ToList();
            return View();
        }
        /// <summary>
        ///套餐种类
        /// </summary>
        public ActionResult MealList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            // Collects the ids of the games this user is linked to. If there are no links, the
            // page gets an empty model rather than an error.
            var ids = userGameBLL.SearchList(x => x.UserID == id).Select(x => x.GameID).ToList();
            // Keeps only games whose Id appears in the linked ids. For example, links to games 3
            // and 7 yield just those two games.
            ViewData.Model = gamezoneBLL.SearchList().Where(x => ids.Contains(x.Id)).ToList();
            return View();
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        public ActionResult GoodList()
        {
            // No user lookup or State check is made here, so the page receives the full game list.
            ViewData.Model = gamezoneBLL.SearchList().ToList();
            return View();
        }


        /// <summary>
        /// 订单详情
        /// </summary>
        public ActionResult OrderList()
        {
            ViewData.Model = gamezoneBLL.SearchList().ToList();
            return View();
        }
        /// <summary>
        /// 游戏列表
        /// </summary>
        public ActionResult GameList()
        {
            // Only the State gate runs here, and the view is rendered without a model.
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user= userInfoBLL.SearchList(x=>x.Id==id).FirstOrDefault();
            if (user.State != 1)
            {
                return View("Layout404");
            }
            return View();
        }

        /// <summary>
        /// 卡密列表
        /// </summary>
        public ActionResult CardList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var ids = userGameBLL.SearchList(x => x.UserID == id).Select(x => x.GameID).ToList();
            // Uses the same filter as MealList, showing only games linked to the current user
            // through UserGameBLL.
            ViewData.Model = gamezoneBLL.SearchList().Where(x => ids.Contains(x.Id)).ToList();
            return View();
        }

        /// <summary>
        /// 公告列表
        /// </summary>
        public ActionResult AboutList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user= userInfoBLL.SearchList(x=>x.Id==id).FirstOrDefault();
            if (user.State != 1)
            {
                return View("Layout404");
            }
            return View();
        }

        /// <summary>
        /// 系统日志
        /// </summary>
        public ActionResult LogList()
        {
            // Renders without a user lookup or State check, although GetPowers links this page
            // only for State 1 users.
            return View();
        }
        /// <summary>
        /// 用户列表
        /// </summary>
        public ActionResult UserList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user= userInfoBLL.SearchList(x=>x.Id==id).FirstOrDefault();
            if (user.State != 1)
            {
                return View("Layout404");
            }
            return View();
        }
        /// <summary>
        /// 管理员设置
        /// </summary>
        public ActionResult AdminList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user= userInfoBLL.SearchList(x=>x.Id==id).FirstOrDefault();
            if (user.State != 1)
            {
                return View("Layout404");
            }
            return View();
        }

        /// <summary>
        /// 黑名单列表
        /// </summary>
        public ActionResult BlackList()
        {
            var id = int.Parse(HttpContext.Request.Cookies.Get("loginuser").Value);
            var user= userInfoBLL.SearchList(x=>x.Id==id).FirstOrDefault();
            if (user.State != 1)
            {
                return View("Layout404");
            }
            return View();
        }

        /// <summary>
        /// Returns its view with no model and no user check.
        /// </summary>
        public ActionResult ToolData()
        {          
            
            return View();
        }
    }
}
