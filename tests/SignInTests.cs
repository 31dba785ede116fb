using Xunit;

namespace com.zaltania.work.Tests
{
    public class SignInTests
    {
        [Fact]
        public void AdminSignsInToTheMenuWithSystemManagement()
        {
            var b = Browser.As();
            Assert.Equal("/Admin/Index", b.Path);
            Assert.Contains("系统管理", b.Get("/Admin/Index"));
        }

        [Fact]
        public void AWrongPasswordOrAnEmptyFieldStaysOnTheFormWithItsMessage()
        {
            var b = new Browser();
            Assert.Contains("用户名或密码错误", b.Post("/Login/Index", ("username", "admin"), ("password", "wrong")));
            Assert.Equal("/Login/Index", b.Path);
            Assert.Contains("请输入用户名和密码", b.Post("/Login/Index", ("username", "admin"), ("password", "")));
            b.Get("/Admin/Index");
            Assert.Equal("/Login/Index", b.Path);
        }

        [Fact]
        public void APageAskedForWithoutSigningInGoesToTheSignInForm()
        {
            var b = new Browser();
            b.Get("/Admin/UserInfo");
            Assert.Equal("/Login/Index", b.Path);
        }

        [Fact]
        public void LogoutEndsTheSignIn()
        {
            var b = Browser.As();
            b.Get("/Account/Logout");
            Assert.Equal("/Login/Index", b.Path);
            b.Get("/Admin/Index");
            Assert.Equal("/Login/Index", b.Path);
        }

        [Fact]
        public void AUserWhoIsNotAnAdministratorGetsAMenuWithoutSystemManagement()
        {
            var name = Make.Name("menu");
            Make.User(Browser.As(), name);
            var b = Browser.As(name, "pw123456");
            b.Cookie("id", Db.AdminId);
            var page = b.Get("/Admin/Index");
            Assert.Contains("我的账号", page);
            Assert.DoesNotContain("系统管理", page);
            b.Cookie("loginuser", Db.AdminId);
            b.Get("/Admin/Index");
            Assert.Equal("/Login/Index", b.Path);
        }
    }
}
