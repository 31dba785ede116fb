using com.zaltania.work.BLL;
using com.zaltania.work.Framework;
using com.zaltania.work.Model;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace com.zaltania.work.UI
{
    //类说明：登录，无需登录校验
    public class LoginController : Base1Controller
    {
        private readonly UserInfoBLL userInfoBLL = new UserInfoBLL();
        private readonly UtilHelper um = new UtilHelper();

        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(string username, string password)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                ViewBag.msg = "请输入用户名和密码";
                return View();
            }
            int id = userInfoBLL.CheckLogin(username, um.GetMD5Hash(password));
            if (id == 0)
            {
                ViewBag.msg = "用户名或密码错误，或账号已被封禁";
                return View();
            }
            UserInfo userInfo = userInfoBLL.SearchList(u => u.Id == id).FirstOrDefault();
            string ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            Response.Cookies.Add(new HttpCookie("loginuser", userInfo.Id.ToString()));
            Response.Cookies.Add(new HttpCookie("session", um.GetSessionHash(userInfo.Id, ip, userInfo.Password)));
            return Redirect("/Admin/Index");
        }
    }
}
