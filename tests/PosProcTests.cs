/*
 * Drives PosProc.General end to end and checks both the JSON it returns and the POS_INTERFACE rows
 * it leaves behind. Tests steer a call by changing stored rows with Set first (URL, secret, app
 * key, the stored token in VAL1 or its expiry in VAL2) and read the outcome back with Val.
 * Expected dates are built with Day from today, as TripServer counts its trips from today.
 */
using CommonService.PubData;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyraLia.Bussiness;
using SyraLia.DBProc;
using SyraLia.Proc;
using SyraLia.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

// POS_DB is read from the process's environment, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyraLia.Tests
{
    /// <summary>
    /// Each test calls PosProc.General as the host does, on a database of its own made from
    /// POS_INTERFACE.sql and stubs/pos_interface.sql, against stubs/TripServer on a free port.
    /// </summary>
    public class PosProcTests
    {
        /// <summary>
        /// The tests rely on trips.json giving this traveller a flight HU7181 three days ahead plus
        /// train and ferry trips, and giving LiSi no trips.
        /// </summary>
        const string ZhangSan = "460100199001010011";
        const string LiSi = "460100199202020022";
        /// <summary>
        /// A static initializer runs once for the class, so every test shares one TripServer, and
        /// its port is written into each test's seeded URLs.
        /// </summary>
        static readonly int Port = StartTripServer();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a new temp file name.
        /// </summary>
        readonly string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

        public PosProcTests()
        {
            // Walks up from the build output until the folder holding SyraLia.slnx; if none is
            // found, GetDirectoryName ends in null and Path.Combine throws.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "SyraLia.slnx"))) root = Path.GetDirectoryName(root);
            Environment.SetEnvironmentVariable("POS_DB", db);
            Exec(File.ReadAllText(Path.Combine(root, "src", "DBProc", "POS_INTERFACE.sql")));
            // The seed's fixed port and relative key folder are rewritten to the chosen port and
            // an absolute path under the root found above.
            Exec(File.ReadAllText(Path.Combine(root, "stubs", "pos_interface.sql"))
                .Replace("127.0.0.1:5080", "127.0.0.1:" + Port).Replace("stubs/keys/", Path.Combine(root, "stubs", "keys") + "/"));
        }

        static int StartTripServer()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so TripServer can
            // bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Runs TripServer's entry point with the port as its first argument; a background
            // thread keeps the blocking app.Run from holding the test process open.
            new Thread(() => Assembly.Load("TripServer").EntryPoint.Invoke(null, new object[] { new[] { port.ToString() } })) { IsBackground = true }.Start();
            // Polls up to 200 times, 100 ms apart (about 20 seconds), until a TCP connection
            // succeeds.
            for (int i = 0; i < 200; i++)
            {
                try { new TcpClient("127.0.0.1", port).Dispose(); return port; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("TripServer did not start");
        }

        /// <summary>
        /// Opens the file directly rather than through POS_DB; Dapper opens the closed connection
        /// for the call.
        /// </summary>
        void Exec(string sql, object param = null) => new SqliteConnection("Data Source=" + db).Execute(sql, param);

        /// <summary>
        /// The column name is spliced into the SQL and only the value and id are parameters, so
        /// column must be a literal from the test.
        /// </summary>
        void Set(int id, string column, string value) => Exec("update POS_INTERFACE set " + column + "=@value where ID=@id", new { value, id });

        /// <summary>
        /// A NULL cell comes back as null, which the Assert.Null checks depend on.
        /// </summary>
        string Val(int id, string column) => new SqliteConnection("Data Source=" + db).ExecuteScalar<string>("select " + column + " from POS_INTERFACE where ID=@id", new { id });

        /// <summary>
        /// Wraps Data in the envelope fields the host reads; a null interfaceId is serialized as
        /// null.
        /// </summary>
        static (bool ok, JObject res, string msg) Call(string tradeType, string interfaceId, object data)
        {
            return Call(JsonConvert.SerializeObject(new { TradeType = tradeType, InterfaceId = interfaceId, Sktno = "01", Jlbh = "1", StoreId = "S1", Data = data }));
        }

        static (bool ok, JObject res, string msg) Call(string request)
        {
            bool ok = PosProc.General(request, out object resObj, out MsgInfo msgInfo);
            // A response is JSON text when present; a null one stays null so refused requests can
            // assert on it.
            return (ok, resObj == null ? null : JObject.Parse((string)resObj), msgInfo?.msg);
        }

        static string Day(int days, string format) => DateTime.Today.AddDays(days).ToString(format);

        [Fact]
        public void Syronor_ReturnsTheTravellersFlight()
        {
            var (ok, res, _) = Call("SYRONOR", "1", new { certNo = ZhangSan, certType = "NI" });
            Assert.True(ok);
            Assert.Equal("0", (string)res["ReturnCode"]);
            Assert.Equal("HU7181", (string)res["Data"]["flightNo"]);
        }

        [Fact]
        public void Offline_FlightComesThroughInterface5()
        {
            var (ok, res, _) = Call("MHKY_Offline", "6", new { certNo = ZhangSan, certType = "NI", leaveType = "flt" });
            Assert.True(ok);
            Assert.Equal("0", (string)res["ReturnCode"]);
            Assert.Equal("HU7181", (string)res["Data"]["travelNo"]);
            // Through interface 5 the date and time come joined; the fallback path yields yyyyMMdd
            // only.
            Assert.Equal(Day(3, "yyyy-MM-dd") + " 08:30:00", (string)res["Data"]["travelDate"]);
            // Row 5 holding a value while row 6 has none shows the flight came from interface 5
            // and no MHKY login was stored.
            Assert.NotNull(Val(5, "VAL1"));
            Assert.Null(Val(6, "VAL1"));
        }

        [Theory]
        [InlineData("train", "D7301", "二等座", null)]
        [InlineData("ferry", "椰香公主", "经济舱", "琼A12345")]
        public void Offline_TrainOrFerryComesThroughTheRequestsInterface(string leaveType, string number, string cabin, string lpNo)
        {
            var (ok, res, _) = Call("MHKY_Offline", "6", new { certNo = ZhangSan, certType = "NI", leaveType });
            Assert.True(ok);
            Assert.Equal(number, (string)res["Data"]["travelNo"]);
            Assert.Equal(cabin, (string)res["Data"]["travelCabin"]);
            Assert.Equal(lpNo, (string)res["Data"]["lpNo"]);
            Assert.Equal(ZhangSan, (string)res["Data"]["certNo"]);
            Assert.Null(Val(5, "VAL1"));
        }

        [Fact]
        public void Online_RealTripPasses()
        {
            // leaveDate must be yyyyMMdd, the form TripServer compares against Departure.
            var (ok, res, _) = Call("MHKY_Online", "6", new { certNo = ZhangSan, certType = "NI", leaveType = "flt", leaveNumber = "HU7181", leaveDate = Day(3, "yyyyMMdd") });
            Assert.True(ok);
            Assert.Equal("0", (string)res["ReturnCode"]);
        }

        [Theory]
        [InlineData("not json", "入参转化失败")]
        [InlineData("{\"TradeType\":\"\"}", "交易类型错误")]
        [InlineData("{\"TradeType\":\"syronor\"}", "不支持此交易类型")]
        [InlineData("{\"TradeType\":\"SYRONOR\",\"InterfaceId\":\"1\",\"Data\":{\"certType\":\"NI\"}}", "入参无效")]
        [InlineData("{\"TradeType\":\"MHKY_Offline\",\"InterfaceId\":\"6\",\"Data\":{\"certType\":\"NI\"}}", "入参无效")]
        [InlineData("{\"TradeType\":\"MHKY_Online\",\"InterfaceId\":\"6\",\"Data\":{\"certType\":\"NI\"}}", "入参无效")]
        public void Envelope_BadRequestIsRefusedWithoutResponse(string request, string msg)
        {
            var (ok, res, message) = Call(request);
            Assert.False(ok);
            Assert.Null(res);
            Assert.Equal(msg, message);
        }

        [Theory]
        [InlineData(LiSi, "该用户没有行程")]
        [InlineData("460100199303030033", "行程已过期")]
        [InlineData("460100199404040044", "行程在一个月之外")]
        [InlineData("460100199505050055", "用户行程没有从三亚或者海口出发")]
        [InlineData("460100199606060066", "用户的行程既有过期的，又有30天以外的")]
        public void Syronor_TypeCodesGiveTheirMessages(string certNo, string msg)
        {
            // TripServer's Future picks the code: no flights 2, all past 3, all beyond 30 days 4,
            // near but none from SYX or HAK 5, a mix of past and beyond 30 days 6; each message
            // must appear in both ReturnMsg and msgInfo.
            var (ok, res, message) = Call("SYRONOR", "1", new { certNo, certType = "NI" });
            Assert.False(ok);
            Assert.Equal("-1", (string)res["ReturnCode"]);
            Assert.Equal(msg, (string)res["ReturnMsg"]);
            Assert.Equal(msg, message);
        }

        [Fact]
        public void Syronor_WrongSecretGivesTheServicesErrMsg()
        {
            // A wrong secret changes the MD5 sign, so TripServer answers errCode 1001 and its
            // errMsg is passed through.
            Set(1, "APPSECRET", "wrong");
            var (ok, res, _) = Call("SYRONOR", "1", new { certNo = ZhangSan, certType = "NI" });
            Assert.False(ok);
            Assert.Equal("签名校验失败", (string)res["ReturnMsg"]);
        }

        [Fact]
        public void Mhky_NoTripAndWrongTripAreRefused()
        {
            var (ok, res, _) = Call("MHKY_Offline", "6", new { certNo = LiSi, certType = "NI", leaveType = "train" });
            Assert.False(ok);
            Assert.Equal("不存在行程！", (string)res["ReturnMsg"]);

            (ok, res, _) = Call("MHKY_Online", "6", new { certNo = ZhangSan, certType = "NI", leaveType = "flt", leaveNumber = "HU0000", leaveDate = Day(3, "yyyyMMdd") });
            Assert.False(ok);
            Assert.Equal("此行程信息有误！", (string)res["ReturnMsg"]);

            // A service that is down answers nothing, while the stored token is still valid.
            Set(6, "URL", "http://127.0.0.1:1");
            Set(6, "VAL1", "cached");
            Set(6, "VAL2", DateTime.Now.AddMinutes(10).ToString("yyyy-MM-dd HH:mm:ss"));
            (ok, res, _) = Call("MHKY_Offline", "6", new { certNo = ZhangSan, certType = "NI", leaveType = "train" });
            // Unlike envelope errors, a failed service call still yields a response object with
            // ReturnCode -1.
            Assert.False(ok);
            Assert.Equal("-1", (string)res["ReturnCode"]);
        }

        [Fact]
        public void Offline_FlightFallsBackWhenInterface5Fails()
        {
            // An app key TripServer doesn't know makes interface 5 fail, so the flight must come
            // from interface 6, which then stores a token.
            Set(5, "APPKEY", "nobody");
            var (ok, res, _) = Call("MHKY_Offline", "6", new { certNo = ZhangSan, certType = "NI", leaveType = "flt" });
            Assert.True(ok);
            Assert.Equal(Day(3, "yyyyMMdd"), (string)res["Data"]["travelDate"]);
            Assert.NotNull(Val(6, "VAL1"));
        }

        [Fact]
        public void Token_StoredReusedAndRenewedOnceExpired()
        {
            var train = new { certNo = ZhangSan, certType = "NI", leaveType = "train" };
            Assert.True(Call("MHKY_Offline", "6", train).ok);
            string token = Val(6, "VAL1");
            Assert.NotNull(token);
            // The stored expiry must fall within the half hour after login.
            Assert.InRange(DateTime.Parse(Val(6, "VAL2")), DateTime.Now.AddMinutes(29), DateTime.Now.AddMinutes(30));

            Assert.True(Call("MHKY_Offline", "6", train).ok);
            // A second call before expiry reuses the stored token unchanged.
            Assert.Equal(token, Val(6, "VAL1"));

            // A past expiry forces a new login, so VAL1 must change.
            Set(6, "VAL2", "2000-01-01 00:00:00");
            Assert.True(Call("MHKY_Offline", "6", train).ok);
            Assert.NotEqual(token, Val(6, "VAL1"));

            Assert.True(PosDBProc.UpdateInterfaceParam(6, "given", "", out _));
            Assert.Equal("given", Val(6, "VAL1"));
        }

        [Fact]
        public void UnknownInterfaceIdIsUndefined()
        {
            // An id with no row gives the undefined message; a null id only fixes the message's
            // prefix.
            var (ok, _, msg) = Call("SYRONOR", "99", new { certNo = ZhangSan, certType = "NI" });
            Assert.False(ok);
            Assert.Equal("此接口参数未定义", msg);

            (ok, _, msg) = Call("SYRONOR", null, new { certNo = ZhangSan, certType = "NI" });
            Assert.False(ok);
            Assert.StartsWith("查询接口参数异常", msg);
        }

        [Fact]
        public void PostTrans_Json1_SendsOneJsonContentType()
        {
            string response = "";
            // An empty JSON body reaching the signature check rather than the 415 filter shows the
            // request carried a JSON content type.
            Assert.True(PosBussiness.PostTrans_Json1("http://127.0.0.1:" + Port + "/gateway/api/web/activity/umewebserver/zcfgetfuture", "{}", ref response));
            Assert.Contains("签名校验失败", response);
        }

        [Fact]
        public void CreateLinkString_SortsKeysAndDropsEmptyValues()
        {
            // Keys are inserted out of order and SortedDictionary orders them; the empty and null
            // values are dropped, so b, a, c, d give a=1&b=2.
            var pairs = new SortedDictionary<string, string> { ["b"] = "2", ["a"] = "1", ["c"] = "", ["d"] = null };
            Assert.Equal("a=1&b=2", WebUtils.CreateLinkString(pairs));
        }
    }
}
