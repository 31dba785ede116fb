using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.zaltania.work.Tests
{
    /// <summary>A browser session on the site under test: its own cookies, following redirects.</summary>
    public sealed class Browser
    {
        public static readonly string Base = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:18080";
        private readonly CookieContainer jar = new CookieContainer();
        private readonly HttpClient http;

        public Browser() => http = new HttpClient(new HttpClientHandler { CookieContainer = jar }) { BaseAddress = new Uri(Base) };

        /// <summary>Sets a cookie as any client can, with no sign-in behind it.</summary>
        public void Cookie(string name, object value) => jar.Add(new Uri(Base), new System.Net.Cookie(name, value.ToString()));

        /// <summary>The path of the last page reached, after redirects.</summary>
        public string Path { get; private set; }

        public static Browser As(string user = "admin", string password = "admin123")
        {
            var b = new Browser();
            b.Post("/Login/Index", ("username", user), ("password", password));
            return b;
        }

        public string Get(string path) => Read(http.GetAsync(path).Result);

        public string Post(string path, params (string, string)[] form) =>
            Read(http.PostAsync(path, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result);

        public JsonElement Json(string path, params (string, string)[] form) => JsonDocument.Parse(Post(path, form)).RootElement;

        private string Read(HttpResponseMessage r)
        {
            Path = r.RequestMessage.RequestUri.AbsolutePath;
            return r.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>The site's database, read and written with parameterised SQL.</summary>
    public static class Db
    {
        private static readonly string File = Environment.GetEnvironmentVariable("SITE_DB");

        public static object Scalar(string sql, params object[] args)
        {
            using var c = new SqliteConnection("Data Source=" + File + ";Default Timeout=10");
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("$" + i, args[i]);
            return cmd.ExecuteScalar();
        }

        public static long Long(string sql, params object[] args) => Convert.ToInt64(Scalar(sql, args));

        public static int AdminId => (int)Long("SELECT Id FROM UserInfoes WHERE UserName = 'admin'");

        public static long State(string table, int id) => Long($"SELECT State FROM {table} WHERE Id = $0", id);

        public static double Real(string sql, params object[] args) => Convert.ToDouble(Scalar(sql, args));

        /// <summary>Inserts a row into a table with State 0 and both times, returning its Id.</summary>
        public static int Insert(string table, params (string, object)[] values)
        {
            var cols = string.Join(", ", values.Select(v => "\"" + v.Item1 + "\""));
            var ps = string.Join(", ", values.Select((v, i) => "$" + i));
            var now = "$" + values.Length;
            return (int)Long($"INSERT INTO {table} (State, Createtime, Savetime, {cols}) VALUES (0, {now}, {now}, {ps}); SELECT last_insert_rowid();",
                values.Select(v => v.Item2).Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffffff")).ToArray());
        }
    }

    /// <summary>Users and games made through the site's own handlers, with unique names.</summary>
    public static class Make
    {
        public static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        public static int User(Browser admin, string name, string password = "pw123456")
        {
            admin.Json("/User/Insert", ("data", JsonSerializer.Serialize(new { username = name, password })));
            return (int)Db.Long("SELECT Id FROM UserInfoes WHERE UserName = $0", name);
        }

        public static int Game(Browser admin, string name, string url = "g.example")
        {
            admin.Json("/Game/Insert", ("name", name), ("url", url));
            return (int)Db.Long("SELECT Id FROM GameInfoes WHERE CnName = $0", name);
        }

        public static void Assign(Browser admin, int userId, params int[] gameIds) =>
            admin.Json("/Game/UpdateUserGames", gameIds.Select(g => ("gameids", g.ToString())).Prepend(("uid", userId.ToString())).ToArray());
    }
}
