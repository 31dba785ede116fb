using System.Linq;
using System.Text.Json;
using Xunit;

namespace com.zaltania.work.Tests
{
    public class CatalogueTests
    {
        private readonly Browser admin = Browser.As();

        private static int Code(JsonElement r, string name = "code") => r.GetProperty(name).GetInt32();

        [Fact]
        public void GameInsertUpdateAndDelWorkFromTheGameList()
        {
            var name = Make.Name("game");
            Assert.Equal(0, Code(admin.Json("/Game/Insert", ("name", name), ("url", "a.example")), "result"));
            Assert.Contains(name, admin.Get("/Admin/GameList"));
            int id = (int)Db.Long("SELECT Id FROM GameInfoes WHERE CnName = $0", name);
            var renamed = Make.Name("game");
            Assert.Equal(0, Code(admin.Json("/Game/Update", ("id", id.ToString()), ("name", renamed), ("url", "b.example")), "result"));
            Assert.Equal("b.example", Db.Scalar("SELECT Url FROM GameInfoes WHERE Id = $0", id));
            Assert.Equal(0, Code(admin.Json("/Game/Del", ("ids", id.ToString())), "result"));
            Assert.Equal(-2, Db.State("GameInfoes", id));
            Assert.DoesNotContain(renamed, admin.Get("/Admin/GameList"));
        }

        [Fact]
        public void GameInsertAndUpdateRefuseADuplicateOrNoChange()
        {
            var name = Make.Name("game");
            int id = Make.Game(admin, name, "a.example");
            int other = Make.Game(admin, Make.Name("game"), "b.example");
            Assert.Equal(-1, Code(admin.Json("/Game/Insert", ("name", name), ("url", "c.example")), "result"));
            Assert.Equal(-1, Code(admin.Json("/Game/Update", ("id", id.ToString()), ("name", name), ("url", "a.example")), "result"));
            Assert.Equal(-1, Code(admin.Json("/Game/Update", ("id", other.ToString()), ("name", name), ("url", "a.example")), "result"));
            Assert.Equal(1, Db.Long("SELECT COUNT(*) FROM GameInfoes WHERE CnName = $0", name));
        }

        [Fact]
        public void UpdateUserGamesReplacesTheSetThatTheUsersScreensShow()
        {
            var user = Make.Name("ug");
            int uid = Make.User(admin, user);
            var names = new[] { Make.Name("g"), Make.Name("g"), Make.Name("g") };
            var ids = names.Select(n => Make.Game(admin, n)).ToArray();
            Make.Assign(admin, uid, ids[0], ids[1]);
            var page = admin.Get($"/Game/SetUserGame?uid={uid}");
            Assert.Contains($"value=\"{ids[0]}\" checked", page);
            Assert.DoesNotContain($"value=\"{ids[2]}\" checked", page);
            Make.Assign(admin, uid, ids[2]);
            var b = Browser.As(user, "pw123456");
            foreach (var screen in new[] { "/Admin/CardList", "/Admin/MealList" })
            {
                page = b.Get(screen);
                Assert.True(!page.Contains(names[0]) && !page.Contains(names[1]) && page.Contains(names[2]), screen);
            }
            Make.Assign(admin, uid);
            Assert.DoesNotContain(names[2], b.Get("/Admin/CardList"));
        }

        [Fact]
        public void GameInfoAndAboutAnswerTheirLiveRecordsAsJson()
        {
            var name = Make.Name("json");
            int id = Make.Game(admin, name);
            admin.Json("/About/Insert", ("data", JsonSerializer.Serialize(new { gameid = id.ToString(), title = name + "t", det = "d" })));
            var games = JsonDocument.Parse(admin.Get("/GameInfo")).RootElement;
            Assert.Equal(0, Code(games));
            Assert.Contains(games.GetProperty("data").EnumerateArray(), g => g.GetProperty("CnName").GetString() == name);
            Assert.Contains(name + "t", admin.Get("/About"));
            admin.Json("/Game/Del", ("ids", id.ToString()));
            Assert.DoesNotContain(name, admin.Get("/GameInfo"));
        }

        [Fact]
        public void TypeAddInsertUpdateDelAndListByGame()
        {
            Assert.Contains("/Type/Insert", admin.Get("/Type/AddView"));
            int game = Make.Game(admin, Make.Name("tg"));
            var name = Make.Name("type");
            Assert.Equal(0, Code(admin.Json("/Type/Insert", ("game", game.ToString()), ("name", name), ("type", "1"))));
            Assert.Equal(-1, Code(admin.Json("/Type/Insert", ("game", game.ToString()), ("name", name), ("type", "2"))));
            var types = admin.Json("/Type/GetTypeByGameId", ("id", game.ToString())).GetProperty("data");
            int id = types.EnumerateArray().Single().GetProperty("Id").GetInt32();
            Assert.Contains(name, admin.Get("/Admin/TypeList"));
            Assert.Equal(0, Code(admin.Json("/Type/Update", ("ids", id.ToString()), ("cnname", name + "x"))));
            Assert.Equal(name + "x", Db.Scalar("SELECT CnName FROM TypeInfoes WHERE Id = $0", id));
            Assert.Equal(0, Code(admin.Json("/Type/Del", ("ids", id.ToString()))));
            Assert.Empty(admin.Json("/Type/GetTypeByGameId", ("id", game.ToString())).GetProperty("data").EnumerateArray());
        }

        [Fact]
        public void ItemInsertSeveralLinesUpdateAndDel()
        {
            Assert.Contains("/Item/Insert", admin.Get("/Item/AddView"));
            int game = Make.Game(admin, Make.Name("ig"));
            var n = Make.Name("it");
            Assert.Equal(0, Code(admin.Json("/Item/Insert", ("game", game.ToString()), ("type", "1"), ("names", $"{n}a|甲|1.5|10|1\n{n}b|乙|2|20|2\n"))));
            Assert.Equal(2, Db.Long("SELECT COUNT(*) FROM ItemInfoes WHERE GameId = $0", game));
            Assert.Contains(n + "b", admin.Get("/Admin/ItemList"));
            int id = (int)Db.Long("SELECT Id FROM ItemInfoes WHERE Name = $0", n + "a");
            Assert.Equal(0, Code(admin.Json("/Item/Update", ("ids", id.ToString()), ("name", n + "c"), ("price", "3"), ("cnname", "丙"), ("maxvalue", "30"), ("onevalue", "3"))));
            Assert.Equal(3, Db.Real("SELECT Price FROM ItemInfoes WHERE Id = $0", id));
            Assert.Equal(0, Code(admin.Json("/Item/Del", ("ids", id.ToString()))));
            Assert.Equal(-2, Db.State("ItemInfoes", id));
        }

        [Fact]
        public void AboutIsOnePerGameAndUpdatesAndDeletes()
        {
            Assert.Contains("/About/Insert", admin.Get("/About/AddView"));
            int game = Make.Game(admin, Make.Name("ag"));
            var title = Make.Name("about");
            string Data(string t) => JsonSerializer.Serialize(new { gameid = game.ToString(), title = t, det = "内容" });
            Assert.Equal(0, Code(admin.Json("/About/Insert", ("data", Data(title))), "result"));
            Assert.Equal("已经存在", admin.Json("/About/Insert", ("data", Data(title + "2"))).GetProperty("detail").GetString());
            Assert.Contains(title, admin.Get("/Admin/AboutList"));
            int id = (int)Db.Long("SELECT Id FROM AboutInfoes WHERE GameId = $0", game);
            admin.Json("/About/Update", ("ids", id.ToString()), ("title", title + "u"), ("det", "新内容"));
            Assert.Equal(title + "u", Db.Scalar("SELECT Title FROM AboutInfoes WHERE Id = $0", id));
            Assert.Equal(0, Code(admin.Json("/About/Del", ("ids", id.ToString())), "result"));
            Assert.DoesNotContain(title, admin.Get("/Admin/AboutList"));
        }

        [Fact]
        public void BlackInsertRefusesAListedUidAndDelRemovesIt()
        {
            Assert.Contains("/Black/Insert", admin.Get("/Black/AddView"));
            var uid = Make.Name("bl");
            Assert.Equal(0, Code(admin.Json("/Black/Insert", ("uid", uid), ("descript", "d"))));
            Assert.Equal(-1, Code(admin.Json("/Black/Insert", ("uid", uid), ("descript", "d"))));
            Assert.Contains(uid, admin.Get("/Admin/BlackList"));
            int id = (int)Db.Long("SELECT Id FROM BlackInfoes WHERE UId = $0", uid);
            Assert.Equal(0, Code(admin.Json("/Black/Del", ("ids", id.ToString()))));
            Assert.DoesNotContain(uid, admin.Get("/Admin/BlackList"));
        }

        [Fact]
        public void GoodDelRemovesOnlyTheUsersOwnGoods()
        {
            var user = Make.Name("gd");
            int uid = Make.User(admin, user), other = Make.User(admin, Make.Name("gd"));
            int game = Make.Game(admin, Make.Name("gg"));
            int mine = Db.Insert("GoodInfoes", ("GameId", game), ("UserId", uid), ("CnName", user + "own"), ("Price", 1));
            int theirs = Db.Insert("GoodInfoes", ("GameId", game), ("UserId", other), ("CnName", user + "other"), ("Price", 1));
            var b = Browser.As(user, "pw123456");
            var page = b.Get("/Admin/GoodList");
            Assert.True(page.Contains(user + "own") && !page.Contains(user + "other"));
            Assert.Equal(0, Code(b.Json("/Good/Del", ("ids", mine.ToString()), ("ids", theirs.ToString()))));
            Assert.Equal((-2L, 0L), (Db.State("GoodInfoes", mine), Db.State("GoodInfoes", theirs)));
        }

        [Fact]
        public void ANonAdministratorIsRefusedTheCatalogueJobs()
        {
            var user = Make.Name("na");
            Make.User(admin, user);
            int game = Make.Game(admin, Make.Name("ng"));
            int type = Db.Insert("TypeInfoes", ("GameId", game), ("CnName", "t"), ("Type", 1));
            int item = Db.Insert("ItemInfoes", ("GameId", game), ("TypeId", type), ("Name", "i"), ("Price", 1), ("MaxValue", 1), ("OneValue", 1));
            int black = Db.Insert("BlackInfoes", ("UId", "x"), ("Descript", "d"));
            int victim = Make.User(admin, Make.Name("nv"));
            var b = Browser.As(user, "pw123456");
            b.Cookie("adminuserid", Db.AdminId);
            Assert.Contains("只有管理员可以添加类型", b.Get("/Type/AddView"));
            Assert.Contains("只有管理员可以管理黑名单", b.Get("/Black/AddView"));
            foreach (var screen in new[] { "GameList", "TypeList", "ItemList", "AboutList", "BlackList" })
                Assert.Contains("此页面仅限管理员访问", b.Get("/Admin/" + screen));
            var g = game.ToString();
            foreach (var (path, name, form) in new[] {
                ("/Game/Insert", "result", new[] { ("name", Make.Name("x")), ("url", "u") }),
                ("/Game/Update", "result", new[] { ("id", g), ("name", "x"), ("url", "u") }),
                ("/Game/Del", "result", new[] { ("ids", g) }),
                ("/Type/Insert", "code", new[] { ("game", g), ("name", "x"), ("type", "1") }),
                ("/Type/Update", "code", new[] { ("ids", type.ToString()), ("cnname", "x") }),
                ("/Type/Del", "code", new[] { ("ids", type.ToString()) }),
                ("/Item/Insert", "code", new[] { ("game", g), ("type", "1"), ("names", "x|x|1|1|1") }),
                ("/Item/Update", "code", new[] { ("ids", item.ToString()), ("name", "x"), ("price", "9"), ("cnname", "x"), ("maxvalue", "1"), ("onevalue", "1") }),
                ("/Item/Del", "code", new[] { ("ids", item.ToString()) }),
                ("/Black/Insert", "code", new[] { ("uid", Make.Name("x")), ("descript", "d") }),
                ("/Black/Del", "code", new[] { ("ids", black.ToString()) }),
                ("/Game/UpdateUserGames", "result", new[] { ("uid", victim.ToString()), ("gameids", g) }) })
            {
                Assert.True(Code(b.Json(path, form), name) == -1, path);
            }
            Assert.Equal((0L, 0L, 0L, 0L), (Db.State("GameInfoes", game), Db.State("TypeInfoes", type), Db.State("ItemInfoes", item), Db.State("BlackInfoes", black)));
            Assert.Equal(("t", 1.0), ((string)Db.Scalar("SELECT CnName FROM TypeInfoes WHERE Id = $0", type), Db.Real("SELECT Price FROM ItemInfoes WHERE Id = $0", item)));
            Assert.Equal(0, Db.Long("SELECT COUNT(*) FROM UserGames WHERE UserID = $0", victim));
        }
    }
}
