// Stands in for the game's servers: answers the ranking, coupon, purchase-verification and ad-list requests
// from what they send, keeps their state in memory and serves the ad images as generated blank PNGs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    static class Routes
    {
        class Player { public string Nick; public BigInteger Data1, Data2; }

        static readonly object Gate = new object();
        static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        static readonly HashSet<string> usedCodes = new HashSet<string>();
        // userId|code → whether that use has been confirmed.
        static readonly Dictionary<string, bool> couponUses = new Dictionary<string, bool>();
        // The coupons the server has issued, one code a line in coupons.txt.
        static readonly HashSet<string> Issued = new HashSet<string>(File.ReadLines(Path.Combine(AppContext.BaseDirectory, "coupons.txt")).Select(l => l.Trim()));
        static readonly byte[] BlankPng = MakePng(2, 2);

        // Requests arrive in absolute form through the proxy, whatever host they name; the path's last segment picks the service.
        public static async Task Handle(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value ?? "";
            string name = path.Substring(path.LastIndexOf('/') + 1);
            IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;

            switch (name)
            {
                case "getList": await Rank(ctx); break;
                case "excuteGenerateUser.ctv": await GenerateUser(ctx, form); break;
                case "excuteChkCoupon.ctv":
                case "excuteUseCoupon.ctv":
                case "excuteUseCouponConf.ctv": await Coupon(ctx, form, name); break;
                case "PurchaseVerification": await Purchase(ctx, form); break;
                case "excuteGetADList.ctv": await AdList(ctx, form); break;
                default:
                    if (path.Contains("/ad/img/") && name.EndsWith(".png"))
                    {
                        ctx.Response.ContentType = "image/png";
                        await ctx.Response.Body.WriteAsync(BlankPng);
                    }
                    else
                        ctx.Response.StatusCode = 404;
                    break;
            }
        }

        static Task Json(HttpContext ctx, object body)
        {
            ctx.Response.ContentType = "application/json";
            return ctx.Response.WriteAsync(JsonSerializer.Serialize(body));
        }

        // Ranking: stores the caller's nickname and both scores, answers both boards best first and the caller's places.
        static Task Rank(HttpContext ctx)
        {
            IQueryCollection q = ctx.Request.Query;
            string id = q["uniqId"];
            if (string.IsNullOrEmpty(id) || !BigInteger.TryParse(q["data1"], out BigInteger d1) || !BigInteger.TryParse(q["data2"], out BigInteger d2))
            {
                ctx.Response.StatusCode = 400;
                return Task.CompletedTask;
            }
            lock (Gate)
            {
                players[id] = new Player { Nick = (string)q["nickName"] ?? "", Data1 = d1, Data2 = d2 };
                var (rows1, rank1) = Board(id, p => p.Data1, "DATA_1");
                var (rows2, rank2) = Board(id, p => p.Data2, "DATA_2");
                return Json(ctx, new { rankData1 = rows1, rankData2 = rows2, userRank1 = rank1, userRank2 = rank2 });
            }
        }

        static (List<Dictionary<string, string>>, string) Board(string id, Func<Player, BigInteger> data, string field)
        {
            var order = players.OrderByDescending(p => data(p.Value)).ThenBy(p => p.Key, StringComparer.Ordinal).ToList();
            var rows = order.Take(100).Select((p, i) => new Dictionary<string, string>
            {
                ["NICK"] = p.Value.Nick, ["RANK"] = (i + 1).ToString(), [field] = data(p.Value).ToString()
            }).ToList();
            return (rows, (order.FindIndex(p => p.Key == id) + 1).ToString());
        }

        static Task GenerateUser(HttpContext ctx, IFormCollection form)
        {
            if (string.IsNullOrEmpty(form["packageNm"]))
                return Json(ctx, new { code = "N", desc = "no package" });
            return Json(ctx, new { code = "Y", desc = "CU" + Guid.NewGuid().ToString("N").Substring(0, 16) });
        }

        // Coupons: an issued code is unused (NUC) until someone uses it (CTBU), any other is no coupon (NEC); each user may use it once, then confirm that use once.
        static Task Coupon(HttpContext ctx, IFormCollection form, string step)
        {
            string user = form["userId"];
            string code = ((string)form["couponNum"] ?? "").ToUpperInvariant();
            string key = user + "|" + code;
            string answer;
            lock (Gate)
            {
                if (!Issued.Contains(code))
                    answer = "NEC";
                else if (step == "excuteChkCoupon.ctv")
                    answer = usedCodes.Contains(code) ? "CTBU" : "NUC";
                else if (string.IsNullOrEmpty(user))
                    answer = "NUI";
                else if (step == "excuteUseCoupon.ctv")
                {
                    answer = couponUses.ContainsKey(key) ? "AU" : "Y";
                    if (answer == "Y")
                    {
                        couponUses[key] = false;
                        usedCodes.Add(code);
                    }
                }
                else
                {
                    answer = couponUses.TryGetValue(key, out bool confirmed) && !confirmed ? "Y" : "NCF";
                    if (answer == "Y")
                        couponUses[key] = true;
                }
            }
            string desc = answer switch
            {
                "Y" => "success", "NUC" => "unused coupon", "CTBU" => "used coupon", "NEC" => "no such coupon",
                "NUI" => "no user id", "AU" => "already used by this user", _ => "nothing to confirm"
            };
            return Json(ctx, new { code = answer, desc });
        }

        // Purchase verification: 10000 (paid) only when a test has set ApprovePurchases.
        static Task Purchase(HttpContext ctx, IFormCollection form)
        {
            string receipt = form["os"] == "2" ? form["receipt"] : form["json"];
            string msgcode = string.IsNullOrEmpty(receipt) ? "10001" : GameServerHost.ApprovePurchases ? "10000" : "10002";
            string msg = msgcode == "10000" ? "verified" : msgcode == "10001" ? "no receipt" : "not paid";
            return Json(ctx, new { Item = new[] { new { msgcode, msg } } });
        }

        // Ad list: one entry for the posted code (front/mid/alert) or one for each listed code (apps), images served below /ad/img/.
        static Task AdList(HttpContext ctx, IFormCollection form)
        {
            string type = form["type"];
            string[] codes = ((string)form["code"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            string imgBase = "http://" + ctx.Request.Host + "/ad/img/";
            Func<string, string, string> img = (c, kind) => imgBase + Regex.Replace(c, "[^A-Za-z0-9]", "") + "_" + kind + ".png";
            Func<string, string, object> path = (c, kind) => new Dictionary<string, string> { ["Path"] = img(c, kind) };

            IEnumerable<Dictionary<string, object>> data;
            switch (type)
            {
                case "CPM":
                case "LiveCPM":
                    data = codes.Take(1).Select(c => Entry(c, new[] { path(c, "port"), path(c, "land") }));
                    break;
                case "AlertCPM":
                case "AlertGraphicCPM":
                    data = codes.Take(1).Select(c => Entry(c, img(c, type == "AlertCPM" ? "alert" : "graphic")));
                    break;
                case "AppsCPM":
                    data = codes.Select(c => Entry(c, new[] { path(c, "icon"), path(c, "graphic") }));
                    break;
                default:
                    ctx.Response.StatusCode = 400;
                    return Task.CompletedTask;
            }
            return Json(ctx, new { data = data.ToList() });
        }

        static Dictionary<string, object> Entry(string code, object img)
        {
            string pkg = "com.example.ad." + Regex.Replace(code.ToLowerInvariant(), "[^a-z0-9]", "");
            return new Dictionary<string, object>
            {
                ["code"] = code, ["package"] = pkg, ["urlSchemes"] = pkg + "://", ["url"] = "market://details?id=" + pkg,
                ["name"] = "App " + code, ["content"] = "Install App " + code + " now", ["img"] = img
            };
        }

        // A blank white RGBA PNG.
        static byte[] MakePng(int w, int h)
        {
            byte[] raw = new byte[(w * 4 + 1) * h];
            for (int i = 0; i < raw.Length; i++)
                raw[i] = (byte)(i % (w * 4 + 1) == 0 ? 0 : 255);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BE(w).Concat(BE(h)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BE(data.Length));
            s.Write(typed);
            s.Write(BE((int)~crc));
        }

        static byte[] BE(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
}
