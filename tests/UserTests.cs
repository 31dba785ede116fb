/*
 * Exercises the user pages and handlers end to end through HTTP sessions, checking each outcome
 * both in the HTML or JSON reply and directly in the UserInfoes table. Users are made through
 * Make.User by the shared admin session and then signed in as themselves with the password
 * pw123456. Where that sign-in lands, the admin index or the login page, shows whether the stored
 * password and state let the user in. Field and Db read stored columns back, and Update wraps the
 * JSON posted to /User/Update.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Xunit;

namespace com.zaltania.work.Tests
{
    public class UserTests
    {
        /// <summary>
        /// The administrator session used for the user-management calls; xUnit builds a new class
        /// instance for each test, so each test gets its own.
        /// </summary>
        private readonly Browser admin = Browser.As();

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 bytes, the form the Insert test expects in the Password
        /// column.
        /// </summary>
        private static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

        /// <summary>
        /// Reads one column of one user row as a string, so numbers compare as text such as "0" or
        /// "-2"; the column name goes into the SQL text while the id is bound as $0.
        /// </summary>
        private static string Field(string column, int id) => Convert.ToString(Db.Scalar($"SELECT {column} FROM UserInfoes WHERE Id = $0", id));

        /// <summary>
        /// Posts a whole user record as the JSON data field and returns the reply's result, 0 on
        /// success; an empty string for a field is expected to leave that column unchanged.
        /// </summary>
        private int Update(int id, string name, string password, string vip, string balance, string shoplv, string state) =>
            admin.Json("/User/Update", ("data", JsonSerializer.Serialize(new { id, username = name, password, email = "e@x.y", vip, balance, shoplv, state })))
                .GetProperty("result").GetInt32();

        [Fact]
        public void UserInfoShowsTheUsersFieldsWithTheCountsOfCardsAndMeals()
        {
            var name = Make.Name("info");
            int id = Make.User(admin, name);
            // One card and two meals give different counts, so each count must appear in its own
            // row.
            Db.Insert("CardInfoes", ("GameId", 1), ("UserId", id), ("Code", "c"), ("TotalTimes", 1), ("UseTimes", 0));
            Db.Insert("MealInfoes", ("GameId", 1), ("UserId", id), ("CnName", "m1"), ("Price", 1));
            Db.Insert("MealInfoes", ("GameId", 1), ("UserId", id), ("CnName", "m2"), ("Price", 1));
            var page = Browser.As(name, "pw123456").Get("/Admin/UserInfo");
            Assert.Contains(name, page);
            Assert.Contains("<td>卡密数</td><td>1</td>", page);
            Assert.Contains("<td>套餐数</td><td>2</td>", page);
        }

        [Fact]
        public void ChangePassWordLetsOnlyTheNewPasswordSignIn()
        {
            var name = Make.Name("pw");
            int id = Make.User(admin, name);
            var b = Browser.As(name, "pw123456");
            // The change page must post to UpdateX, the handler the next line calls directly.
            Assert.Contains("/User/UpdateX", b.Get("/Admin/ChangePassWord"));
            b.Post("/User/UpdateX", ("uid", id.ToString()), ("password", "MasterKey7"), ("email", "n@e.w"));
            // The old password now lands on the login page and the new one on the admin index.
            Assert.Equal("/Login/Index", Browser.As(name, "pw123456").Path);
            Assert.Equal("/Admin/Index", Browser.As(name, "MasterKey7").Path);
        }

        [Fact]
        public void UpdateXWithAnEmptyPasswordKeepsThePasswordAndChangesTheEmail()
        {
            var name = Make.Name("px");
            int id = Make.User(admin, name);
            // An empty password must not be stored as a new password, so pw123456 still signs in
            // afterwards.
            Browser.As(name, "pw123456").Post("/User/UpdateX", ("uid", id.ToString()), ("password", ""), ("email", "kept@e.w"));
            Assert.Equal("kept@e.w", Field("Email", id));
            Assert.Equal("/Admin/Index", Browser.As(name, "pw123456").Path);
        }

        [Fact]
        public void InsertMakesALiveUserWithAnMd5PasswordAndTheInvitersId()
        {
            Assert.Contains("/User/Insert", admin.Get("/User/AddView"));
            var inviter = Make.Name("inv");
            int inviterId = Make.User(admin, inviter);
            var name = Make.Name("New");
            // The inviter is sent by name, and the stored row is expected to hold that inviter's
            // id.
            var r = admin.Json("/User/Insert", ("data", JsonSerializer.Serialize(new { username = name, password = "abc12345", email = "webmaster@b.c", inviter })));
            Assert.Equal(0, r.GetProperty("result").GetInt32());
            int id = (int)Db.Long("SELECT Id FROM UserInfoes WHERE UserName = $0", name);
            // State 0 marks a live user; Ban writes -1 and Del -2 in later tests.
            Assert.Equal("0", Field("State", id));
            Assert.Equal(Md5("abc12345"), Field("Password", id));
            Assert.Equal(inviterId.ToString(), Field("Inviter", id));
            Assert.Contains(name, admin.Get("/Admin/UserList"));
        }

        [Fact]
        public void InsertRefusesANameAlreadyTaken()
        {
            var name = Make.Name("dup");
            Make.User(admin, name);
            var r = admin.Json("/User/Insert", ("data", JsonSerializer.Serialize(new { username = name, password = "x" })));
            Assert.Equal("用户名已存在", r.GetProperty("resultinfo").GetString());
            // A count of 1 proves the refused insert added no second row.
            Assert.Equal(1, Db.Long("SELECT COUNT(*) FROM UserInfoes WHERE UserName = $0", name));
        }

        [Fact]
        public void UpdateChangesTheFieldsAndAnEmptyValueLeavesOneAsItWas()
        {
            var name = Make.Name("ed");
            int id = Make.User(admin, name);
            Assert.Contains(name, admin.Get($"/User/EditView/{id}"));
            var renamed = Make.Name("ed");
            // With password and state empty, the name, VIP, balance and shop level change, state
            // stays 0 and the old password signs in under the new name.
            Assert.Equal(0, Update(id, renamed, "", "3", "50", "2", ""));
            Assert.Equal((renamed, "3", "50", "2", "0"), (Field("UserName", id), Field("VIP", id), Field("Balance", id), Field("ShopLv", id), Field("State", id)));
            Assert.Equal("/Admin/Index", Browser.As(renamed, "pw123456").Path);
            // Only the password is given now, so the VIP 3, balance 50 and shop level 2 written
            // before must survive.
            Assert.Equal(0, Update(id, renamed, "changed1", "", "", "", ""));
            Assert.Equal(("3", "50", "2"), (Field("VIP", id), Field("Balance", id), Field("ShopLv", id)));
            Assert.Equal("/Admin/Index", Browser.As(renamed, "changed1").Path);
        }

        /// <summary>
        /// The balance is the charge plus a bonus picked by the size of that one charge: 150 gains
        /// 15% to 172.5, 300 and 500 gain 20%, 1000 gains 256 and 3000 gains 30%. The VIP level
        /// grows with the charge, with 500 and 1000 both at level 3.
        /// </summary>
        [Theory]
        [InlineData(100, 100, 0)]
        [InlineData(150, 172.5, 1)]
        [InlineData(300, 360, 2)]
        [InlineData(500, 600, 3)]
        [InlineData(1000, 1256, 3)]
        [InlineData(3000, 3900, 4)]
        public void GiftAddsTheBonusOfItsTierAndSetsTheVipOfTheCharge(int num, double balance, int vip)
        {
            int id = Make.User(admin, Make.Name("gift"));
            Assert.Equal(0, admin.Json("/User/Gift", ("ids", id.ToString()), ("num", num.ToString())).GetProperty("result").GetInt32());
            // Balance is read as a real number and compared to three decimal places.
            Assert.Equal(balance, Db.Real("SELECT Balance FROM UserInfoes WHERE Id = $0", id), 3);
            // Charge records the amount given, without the bonus.
            Assert.Equal(num, Db.Real("SELECT Charge FROM UserInfoes WHERE Id = $0", id));
            Assert.Equal(vip.ToString(), Field("VIP", id));
        }

        [Fact]
        public void TheVipFollowsTheTotalChargeOfSeveralGifts()
        {
            int id = Make.User(admin, Make.Name("gift"));
            // Each 150 gift earns its own bonus, so 172.5 twice makes 345. The VIP, though,
            // follows the total charge of 300, which reaches level 2 where one gift of 150 stays
            // at level 1.
            admin.Json("/User/Gift", ("ids", id.ToString()), ("num", "150"));
            admin.Json("/User/Gift", ("ids", id.ToString()), ("num", "150"));
            Assert.Equal("2", Field("VIP", id));
            Assert.Equal(345, Db.Real("SELECT Balance FROM UserInfoes WHERE Id = $0", id), 3);
        }

        [Fact]
        public void BanSwitchesAUserOutOfSignInAndASecondBanLetsThemIn()
        {
            var name = Make.Name("ban");
            int id = Make.User(admin, name);
            // Ban toggles the state: the first call sets -1 and the login page refuses, the second
            // sets 0 again.
            admin.Json("/User/Ban", ("ids", id.ToString()));
            Assert.Equal("-1", Field("State", id));
            Assert.Equal("/Login/Index", Browser.As(name, "pw123456").Path);
            admin.Json("/User/Ban", ("ids", id.ToString()));
            Assert.Equal("0", Field("State", id));
            Assert.Equal("/Admin/Index", Browser.As(name, "pw123456").Path);
        }

        [Fact]
        public void DelTakesTheUserOffTheList()
        {
            var name = Make.Name("del");
            int id = Make.User(admin, name);
            Assert.Equal(0, admin.Json("/User/Del", ("ids", id.ToString())).GetProperty("result").GetInt32());
            // Del marks the row with -2 rather than removing it, so Field can still read it.
            Assert.Equal("-2", Field("State", id));
            Assert.DoesNotContain(name, admin.Get("/Admin/UserList"));
        }

        [Fact]
        public void DelSparesAdminAlsoWhenTickedWithOthers()
        {
            int adminId = Db.AdminId;
            int id = Make.User(admin, Make.Name("del"));
            // Repeating the ids field ticks two users in one post.
            admin.Json("/User/Del", ("ids", adminId.ToString()), ("ids", id.ToString()));
            // The administrator's state stays 1 while the other ticked user is deleted.
            Assert.Equal("1", Field("State", adminId));
            Assert.Equal("-2", Field("State", id));
        }

        [Fact]
        public void ANonAdministratorIsRefusedEveryUserManagementJob()
        {
            var name = Make.Name("plain");
            Make.User(admin, name);
            var victim = Make.User(admin, Make.Name("victim"));
            var b = Browser.As(name, "pw123456");
            // An auth cookie carrying the administrator's id must still leave this session treated
            // as a plain user.
            b.Cookie("auth", Db.AdminId);
            // The management pages answer with their refusal text instead of the form.
            Assert.Contains("只有管理员可以管理用户", b.Get("/User/AddView"));
            Assert.Contains("只有管理员可以管理用户", b.Get($"/User/EditView/{victim}"));
            Assert.Contains("此页面仅限管理员访问", b.Get("/Admin/UserList"));
            var data = JsonSerializer.Serialize(new { id = victim, username = "x" + name, password = "", email = "", vip = "4", balance = "9", shoplv = "", state = "" });
            foreach (var (path, form) in new[] {
                ("/User/Update", new[] { ("data", data) }),
                ("/User/Insert", new[] { ("data", JsonSerializer.Serialize(new { username = "x" + name, password = "x" })) }),
                ("/User/Gift", new[] { ("ids", victim.ToString()), ("num", "300") }),
                ("/User/Ban", new[] { ("ids", victim.ToString()) }),
                ("/User/Del", new[] { ("ids", victim.ToString()) }) })
            {
                // Every management handler must reply with result -1 to this session.
                Assert.Equal(-1, b.Json(path, form).GetProperty("result").GetInt32());
            }
            // The victim's state, balance and VIP keep their starting zeros, and no user named "x"
            // plus the name was inserted.
            Assert.Equal(("0", "0", "0"), (Field("State", victim), Field("Balance", victim), Field("VIP", victim)));
            Assert.Equal(0, Db.Long("SELECT COUNT(*) FROM UserInfoes WHERE UserName = $0", "x" + name));
        }

        [Fact]
        public void AdminListShowsTheRowsTheHandlersWriteNewestFirst()
        {
            var name = Make.Name("log");
            int id = Make.User(admin, name);
            // The gift is logged after the insert logged by Make.User, so its row is the newer
            // one.
            admin.Json("/User/Gift", ("ids", id.ToString()), ("num", "5"));
            var page = admin.Get("/Admin/AdminList");
            int gift = page.IndexOf($"给{id}号用户充值5"), insert = page.IndexOf("添加了用户" + name);
            // Both rows must be present, with the newer gift row appearing before the insert row.
            Assert.True(gift >= 0 && insert > gift);
        }

        [Fact]
        public void ToolDataOpens()
        {
            // The tool-data page must render for the administrator and contain its heading text.
            Assert.Contains("工具数据", admin.Get("/Admin/ToolData"));
        }
    }
}
