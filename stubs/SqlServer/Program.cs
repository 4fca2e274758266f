// SQL Server 的替身: 在 127.0.0.1 上监听 TDS (SQL Server 的网络协议), 把 System.Data.SqlClient 发来的
// T-SQL 翻译后交给 PostgreSQL 执行, 再把结果按 SQL Server 的类型送回.
//   SqlServer --pg "<Npgsql 连接串>" [--init <T-SQL 建表脚本>] [--init-only] [--port N]
//   --init: 先删除脚本里的表 (若存在), 再执行 (翻译后的) 脚本; 之后继续监听, 有 --init-only 时初始化完就退出.
//   开始监听时打印一行 "SqlServer stand-in listening on 127.0.0.1:N".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Npgsql;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            string pg = null, init = null;
            bool initOnly = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--pg": pg = args[++i]; break;
                    case "--init": init = args[++i]; break;
                    case "--init-only": initOnly = true; break;
                    default: return Usage("未知参数 " + args[i]);
                }
            }
            if (pg == null) return Usage("缺少 --pg");
            if (initOnly && init == null) return Usage("--init-only 需要 --init");

            using (var conn = new NpgsqlConnection(pg))
            {
                conn.Open();
                if (init != null) Init(conn, init);
                using (var cmd = new NpgsqlCommand(Translator.EnsureSql, conn)) cmd.ExecuteNonQuery();
                LoadNames(conn);
            }
            if (initOnly) return 0;

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new TdsSession(client, pg).Run) { IsBackground = true }.Start();
            }
        }

        static int Usage(string error)
        {
            Console.Error.WriteLine(error);
            Console.Error.WriteLine("用法: SqlServer --pg \"<Npgsql 连接串>\" [--init <T-SQL 建表脚本> [--init-only]] [--port N]");
            return 2;
        }

        /// <summary>删除脚本建的表 (若存在) 并执行翻译后的脚本, 在一个事务里</summary>
        static void Init(NpgsqlConnection conn, string path)
        {
            LoadNames(conn);
            var stmts = Translator.Translate(File.ReadAllText(path), null);
            using var tran = conn.BeginTransaction();
            // Before running the script, every table it creates is dropped with CASCADE so the
            // script can be rerun; SQL Server would instead fail a CREATE TABLE for a table that
            // already exists.
            var sqls = stmts.Where(s => s.CreatedTable != null).Select(s => "DROP TABLE IF EXISTS \"" + s.CreatedTable + "\" CASCADE")
                            .Concat(stmts.Select(s => s.Sql));
            foreach (string sql in sqls)
            {
                using var cmd = new NpgsqlCommand(sql, conn, tran);
                cmd.ExecuteNonQuery();
            }
            tran.Commit();
            Console.WriteLine("SqlServer stand-in: " + path + " 已执行 (" + stmts.Count + " 条语句)");
        }

        /// <summary>从 PostgreSQL 读当前 schema 的表名、列名 (翻译时按不分大小写查找并加引号)</summary>
        public static void LoadNames(NpgsqlConnection conn)
        {
            var names = new Dictionary<string, string>();
            using (var cmd = new NpgsqlCommand(Translator.LoadNamesSql, conn))
            using (var rdr = cmd.ExecuteReader())
                while (rdr.Read()) names.TryAdd(rdr.GetString(0).ToLowerInvariant(), rdr.GetString(0));
            Translator.Names = names;
        }
    }
}
