using System.Text.Json;
using Xunit;

namespace com.zaltania.work.Tests
{
    public class CardTests
    {
        private const string Detail = "{\"server\":\"s1\",\"gift1\":\"1\",\"gift2\":\"1\"}";
        private readonly Browser admin = Browser.As();

        /// <summary>A game whose type 区服 (Type 1) holds server at 1 and whose type 礼包 (Type 2) holds gift1 at 2 and gift2 at 3.</summary>
        private int Game(string name)
        {
            var existing = Db.Scalar("SELECT Id FROM GameInfoes WHERE CnName = $0 AND State = 0", name);
            if (existing != null) return (int)(long)existing;
            int game = Make.Game(admin, name);
            int text = Db.Insert("TypeInfoes", ("GameId", game), ("CnName", "区服"), ("Type", 1));
            int count = Db.Insert("TypeInfoes", ("GameId", game), ("CnName", "礼包"), ("Type", 2));
            foreach (var (item, type, cn, price) in new[] { ("server", text, "区服名", 1), ("gift1", count, "礼包一", 2), ("gift2", count, "礼包二", 3) })
                Db.Insert("ItemInfoes", ("GameId", game), ("TypeId", type), ("Name", item), ("CnName", cn), ("Price", price), ("MaxValue", 1), ("OneValue", 1));
            return game;
        }

        private (Browser, int) Buyer(string balance, string vip = "0", string state = "0")
        {
            var name = Make.Name("buy");
            int id = Make.User(admin, name);
            admin.Json("/User/Update", ("data", JsonSerializer.Serialize(new { id, username = name, password = "", email = "", vip, balance, shoplv = "", state })));
            return (Browser.As(name, "pw123456"), id);
        }

        private static JsonElement Order(Browser b, string game, int num, int times, string detail, int mealId = 0) =>
            b.Json("/Card/Insert", ("gameid", game), ("times", times.ToString()), ("num", num.ToString()), ("detail", detail), ("mealId", mealId.ToString()));

        private static double Balance(int id) => Db.Real("SELECT Balance FROM UserInfoes WHERE Id = $0", id);

        /// <summary>The user's cards, read as soon as Card/Insert answers.</summary>
        private static long Cards(int id) => Db.Long("SELECT COUNT(*) FROM CardInfoes WHERE UserId = $0", id);

        [Fact]
        public void CardListShowsEachAssignedGameWithItsOrderFormCardsAndUnbindBox()
        {
            var (b, id) = Buyer("0");
            var name = Make.Name("cl");
            int game = Game(name);
            Make.Assign(admin, id, game);
            Db.Insert("CardInfoes", ("GameId", game), ("UserId", id), ("Code", name + "code"), ("TotalTimes", 1), ("UseTimes", 0));
            var page = b.Get("/Admin/CardList");
            foreach (var part in new[] { name, "action=\"/Card/Insert\"", "name=\"server\"", name + "code", "action=\"/User/Destroy\"" })
                Assert.Contains(part, page);
        }

        [Fact]
        public void AnOrderMakesNumCardsWithType1TextAndType2CountsAndTakesItsPriceTimesNumTimesTimes()
        {
            var (b, id) = Buyer("100");
            b.Cookie("userId", Buyer("100").Item2);
            var name = GameName(out int g);
            Assert.Equal(0, Order(b, name, 2, 3, Detail).GetProperty("Code").GetInt32());
            Assert.Equal(2, Cards(id));
            Assert.Equal(2, Db.Long("SELECT COUNT(*) FROM CardInfoes WHERE UserId = $0 AND GameId = $1 AND Descript = '区服名：s1 礼包 ： 2' AND TotalTimes = 3 AND UseTimes = 0 AND Detail = $2 AND Code LIKE 'http://127.0.0.1?c=%'", id, g, Detail));
            Assert.Equal(64, Balance(id), 3);
        }

        private string GameName(out int id)
        {
            var name = Make.Name("or");
            id = Game(name);
            return name;
        }

        [Fact]
        public void AMealGivesItsPriceDetailAndTextInsteadOfTheItems()
        {
            var (b, id) = Buyer("100");
            var name = GameName(out int game);
            int meal = Db.Insert("MealInfoes", ("GameId", game), ("UserId", id), ("CnName", "套餐"), ("Detail", "md"), ("Descript", "套餐说明"), ("Price", 5));
            Assert.Equal(0, Order(b, name, 1, 2, Detail, meal).GetProperty("Code").GetInt32());
            Assert.Equal(1, Cards(id));
            Assert.Equal(1, Db.Long("SELECT COUNT(*) FROM CardInfoes WHERE UserId = $0 AND Detail = 'md' AND Descript = '套餐说明'", id));
            Assert.Equal(90, Balance(id), 3);
        }

        [Theory]
        [InlineData("虎牙", 97.6)]
        [InlineData(null, 97)]
        public void AVipPaysLessOnHuyaOnly(string game, double balance)
        {
            var (b, id) = Buyer("100", vip: "2");
            var name = game ?? Make.Name("or");
            Game(name);
            Order(b, name, 1, 1, "{\"server\":\"s1\",\"gift1\":\"1\"}");
            Assert.Equal(balance, Balance(id), 3);
        }

        [Fact]
        public void AShortBalanceIsRefusedAndAnAdministratorDoesNotPay()
        {
            var name = GameName(out _);
            var (b, id) = Buyer("1");
            var r = Order(b, name, 1, 1, Detail);
            Assert.StartsWith("余额不足", r.GetProperty("Msg").GetString());
            Assert.Equal((1.0, 0L), (Balance(id), Cards(id)));
            var (a, adminId) = Buyer("0", state: "1");
            Assert.Equal(0, Order(a, name, 20, 1, Detail).GetProperty("Code").GetInt32());
            Assert.Equal(20, Cards(adminId));
            Assert.Equal(0, Balance(adminId));
        }

        [Fact]
        public void AnOrderForAnItemTheGameDoesNotHoldIsRefused()
        {
            var (b, id) = Buyer("100");
            var r = Order(b, GameName(out _), 1, 1, "{\"server\":\"s1\",\"nosuch\":\"1\"}");
            Assert.Equal(-1, r.GetProperty("Code").GetInt32());
            Assert.Equal((100.0, 0L), (Balance(id), Cards(id)));
        }

        [Fact]
        public void DelDeletesTheUsersOwnCardsWithTheirLogsAndLeavesAnotherUsersCards()
        {
            var (b, id) = Buyer("0");
            var (_, other) = Buyer("0");
            b.Cookie("userId", other);
            int mine = Db.Insert("CardInfoes", ("GameId", 1), ("UserId", id), ("Code", "m"), ("TotalTimes", 1), ("UseTimes", 0));
            int theirs = Db.Insert("CardInfoes", ("GameId", 1), ("UserId", other), ("Code", "t"), ("TotalTimes", 1), ("UseTimes", 0));
            int myLog = Db.Insert("LogInfoes", ("GameId", 1), ("UserId", id), ("CardId", mine));
            int theirLog = Db.Insert("LogInfoes", ("GameId", 1), ("UserId", other), ("CardId", theirs));
            Assert.Equal(0, b.Json("/Card/Del", ("ids", mine.ToString()), ("ids", theirs.ToString())).GetProperty("Code").GetInt32());
            Assert.Equal((-2L, -2L), (Db.State("CardInfoes", mine), Db.State("LogInfoes", myLog)));
            Assert.Equal((0L, 0L), (Db.State("CardInfoes", theirs), Db.State("LogInfoes", theirLog)));
        }

        [Fact]
        public void DestroyDeletesOnlyTheUsersOwnCardsThatHaveLogs()
        {
            var (b, id) = Buyer("0");
            var (_, other) = Buyer("0");
            var code = Make.Name("http://h?c=");
            int used = Db.Insert("CardInfoes", ("GameId", 1), ("UserId", id), ("Code", code + "u"), ("TotalTimes", 1), ("UseTimes", 0));
            int unused = Db.Insert("CardInfoes", ("GameId", 1), ("UserId", id), ("Code", code + "n"), ("TotalTimes", 1), ("UseTimes", 0));
            int theirs = Db.Insert("CardInfoes", ("GameId", 1), ("UserId", other), ("Code", code + "t"), ("TotalTimes", 1), ("UseTimes", 0));
            Db.Insert("LogInfoes", ("GameId", 1), ("UserId", id), ("CardId", used));
            Db.Insert("LogInfoes", ("GameId", 1), ("UserId", other), ("CardId", theirs));
            b.Json("/User/Destroy", ("url", $"{code}u\n{code}n\n{code}t"));
            Assert.Equal(0, Db.Long("SELECT COUNT(*) FROM CardInfoes WHERE Id = $0", used));
            Assert.Equal(2, Db.Long("SELECT COUNT(*) FROM CardInfoes WHERE Id IN ($0, $1)", unused, theirs));
        }

        [Fact]
        public void MealListShowsTheUsersMealsForTheirGames()
        {
            var (b, id) = Buyer("0");
            GameName(out int game);
            Make.Assign(admin, id, game);
            var meal = Make.Name("meal");
            Db.Insert("MealInfoes", ("GameId", game), ("UserId", id), ("CnName", meal), ("Price", 5), ("Descript", "d"));
            Assert.Contains(meal, b.Get("/Admin/MealList"));
        }

        [Fact]
        public void OrderListShowsTheUsersOrders()
        {
            var (b, id) = Buyer("0");
            var detail = Make.Name("order");
            GameName(out int game);
            Db.Insert("OrderInfoes", ("GameId", game), ("UserId", id), ("GoodId", 1), ("TotalPay", 9), ("Detail", detail));
            Assert.Contains(detail, b.Get("/Admin/OrderList"));
        }

        [Fact]
        public void LogListShowsTheCardLogs()
        {
            var after = Make.Name("after");
            Db.Insert("LogInfoes", ("GameId", 1), ("UserId", 1), ("CardId", 1), ("UId", "u"), ("Before", "b"), ("After", after), ("Result", "ok"));
            Assert.Contains(after, admin.Get("/Admin/LogList"));
        }
    }
}
