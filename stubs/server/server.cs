// Stand-in for the game's server: players kept in memory, serves /gar/gar.php on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class server
{
	public class p
	{
		public string dev, ID, qu = "0_0_0_0_0_0_", lk = "", gd = "";
		public int idc = 1, gp = 500, pp = 10, xp, lv = 1, max = 4, wt;
		public List<p> inv = new List<p>(), fr = new List<p>();
	}
	public static Dictionary<string, p> ps = new Dictionary<string, p>();
	public static int n;
	public static object mu = new object();

	public static p byid(string s) { return s == null ? null : ps.Values.FirstOrDefault(x => x.ID == s); }
	public static int cnt(string s) { return (s + "").Count(c => c == '_'); }

	public static HttpListener start(int port)
	{
		HttpListener l = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + port + "/gar/");
		l.Start();
		new Thread(() => { while (l.IsListening) try { serve(l.GetContext()); } catch { } }) { IsBackground = true }.Start();
		return l;
	}

	public static void serve(HttpListenerContext c)
	{
		string r; int st = 200;
		try { lock (mu) r = handle(c.Request); } catch (Exception e) { r = e.Message; st = 500; }
		byte[] b = Encoding.UTF8.GetBytes(r);
		c.Response.StatusCode = st;
		c.Response.ContentType = "text/plain; charset=utf-8";
		c.Response.ContentLength64 = b.Length;
		c.Response.OutputStream.Write(b, 0, b.Length);
		c.Response.Close();
	}

	public static string handle(HttpListenerRequest rq)
	{
		NameValueCollection q = HttpUtility.ParseQueryString(rq.Url.Query), b = HttpUtility.ParseQueryString(new StreamReader(rq.InputStream, Encoding.UTF8).ReadToEnd());
		string id = b["id"], m = "", s;
		p me, x;
		if (!ps.TryGetValue(id, out me)) { do n++; while (byid("user" + n) != null); ps[id] = me = new p { dev = id, ID = "user" + n }; }
		if (b["inappp"] != null)
		{
			int v = int.Parse(b["inappp"]);
			if (v >= 20000) me.gp += v; else me.pp += v;
			return "gp=" + me.gp + "&pp=" + me.pp;
		}
		if (q["sv"] == "1")
		{
			me.gp = int.Parse(b["gp"]); me.pp = int.Parse(b["pp"]); me.xp = int.Parse(b["xp"]); me.lv = int.Parse(b["lv"]); me.max = int.Parse(b["max"]);
			me.qu = b["qu"]; me.lk = b["lk"]; me.gd = b["gd"];
			return "ok";
		}
		bool ja = q["la"] == "ja";
		p sh = byid(q["gst"]) ?? me;
		if (q["dt"] != null)
		{
			string[] d = q["dt"].Split('_');
			for (int i = 0; i + 1 < d.Length; i += 2)
			{
				int v = int.Parse(d[i + 1]);
				if (d[i] == "x") me.xp += v; else if (d[i] == "g") me.gp += v; else if (d[i] == "c") sh.wt = v;
			}
		}
		if (q["fr"] != null)
		{
			x = byid(q["add"]);
			if (x != null) { me.inv.Remove(x); if (!me.fr.Contains(x)) me.fr.Add(x); if (!x.fr.Contains(me)) x.fr.Add(me); }
			x = byid(q["dec"]);
			if (x != null) me.inv.Remove(x);
			x = byid(q["del"]);
			if (x != null) { me.fr.Remove(x); x.fr.Remove(me); }
		}
		if ((s = q["idc"]) != null)
		{
			if (me.idc == 1 && s.Length > 0 && s.All(c => c < 128 && char.IsLetterOrDigit(c)) && byid(s) == null) { me.ID = s; me.idc = 0; m = ja ? "IDを" + s + "に変更しました" : "Your ID is now " + s + "."; }
			else m = ja ? "このIDは使えません" : "This ID can not be used.";
		}
		if ((s = q["inv"]) != null)
		{
			x = byid(s);
			if (x != null && x != me && !me.fr.Contains(x)) { if (!x.inv.Contains(me)) x.inv.Add(me); m = ja ? s + "さんに友達依頼を送りました" : "Invitation sent to " + s + "."; }
			else m = ja ? "ID " + s + "は見つかりません" : "ID " + s + " was not found.";
		}
		List<object> o = new List<object> { m.Replace("_", ""), me.ID, me.idc, me.inv.Count };
		o.AddRange(me.inv.Select(y => y.ID));
		o.Add(me.fr.Count);
		o.AddRange(me.fr.Select(y => y.ID));
		o.AddRange(new object[] { sh == me ? "" : sh.ID, me.gp, me.pp, me.xp, me.lv, sh.max, sh.wt });
		return string.Concat(o.Select(t => t + "_")) + me.qu + cnt(me.lk) + "_" + me.lk + cnt(sh.gd) / 6 + "_" + sh.gd;
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		start(port);
		Console.WriteLine("server on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
