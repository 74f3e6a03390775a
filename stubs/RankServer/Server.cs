// Stand-in for the game's ranking server: a small HTTP server on this machine that answers what the game posts
// (MakeID, GetScoreRank, GetComboRank, ScoreComboUpdate, GetRewardList, GetReward). Form fields arrive
// SEED-encrypted and replies are SEED-encrypted JSON of the game's protocol classes. State lives in memory.
// The game reaches it through a proxy setting (http_proxy, or the start's "proxy" setting): any path works,
// the last segment names the call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CalsaRa;
using LitJson;

namespace RankServer
{
    public sealed class Server : IDisposable
    {
        class Entry { public string User; public byte Character; public uint Value; }

        static readonly byte[] Key = new Http().SeedKey;
        readonly TcpListener listener;
        readonly Thread thread;
        readonly object gate = new object();
        readonly Dictionary<string, byte> users = new Dictionary<string, byte>();
        readonly Dictionary<string, Dictionary<string, Entry>> scores = new Dictionary<string, Dictionary<string, Entry>>();
        readonly Dictionary<string, Dictionary<string, Entry>> combos = new Dictionary<string, Dictionary<string, Entry>>();
        readonly HashSet<string> rewarded = new HashSet<string>();
        public const string Season = "StickSeason_1";
        /// <summary>The season's reward table and its version; rank strings are "1", "2", "3" or "from-to".</summary>
        public string Version = "1";
        public List<RewardElement> Rewards = new List<RewardElement>
        {
            new RewardElement { _Rank = "1", _Gem = 100, _Gold = 10000 },
            new RewardElement { _Rank = "2", _Gem = 50, _Gold = 5000 },
            new RewardElement { _Rank = "3", _Gem = 30, _Gold = 3000 },
            new RewardElement { _Rank = "4-10", _Gem = 10, _Gold = 1000 },
            new RewardElement { _Rank = "11-50", _Gem = 5, _Gold = 500 },
        };
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        /// <summary>Under maintenance every call answers "CheckingServer".</summary>
        public bool Checking;

        public Server(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Dispose() { listener.Stop(); }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
                using (client)
                    try { Answer(client.GetStream()); } catch (Exception e) { Console.Error.WriteLine("rank server: " + e.Message); }
            }
        }

        void Answer(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = reader.ReadLine().Split(' ');
            int length = 0;
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
            var body = new char[length];
            for (int read = 0; read < length; ) read += reader.Read(body, read, length - read);
            var form = new string(body).Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => SEED.Decrypt(WebUtility.UrlDecode(p[1]), Key));
            string call = request[1].TrimEnd('/').Split('/').Last();
            ProtocolADT reply;
            lock (gate) reply = Handle(call, form);
            byte[] data = Encoding.UTF8.GetBytes(reply == null ? "" : SEED.Encrypt(JsonMapper.ToJson(reply), Key));
            string head = (reply == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/plain\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(data);
        }

        /// <summary>One call of the protocol: its form fields (decrypted) in, the reply out; null for an unknown call.</summary>
        public ProtocolADT Handle(string call, Dictionary<string, string> form)
        {
            if (Checking) return new PT_StartCheck { _STATE = "CheckingServer" };
            string user = form.GetValueOrDefault("userid");
            string season = form.GetValueOrDefault("seasonid") ?? Season;
            switch (call)
            {
                case "MakeID":
                    if (users.ContainsKey(user)) return new PT_MakeID { _PID = PROTOCOLID.MakeID, _STATE = "AlreadyID" };
                    users[user] = byte.Parse(form["playcharacter"]);
                    return new PT_MakeID { _PID = PROTOCOLID.MakeID, _STATE = "Success", _SeasonID = season };
                case "ScoreComboUpdate":
                    byte character = byte.Parse(form["playcharacter"]);
                    Keep(Board(scores, season), user, character, uint.Parse(form["score"]));
                    Keep(Board(combos, season), user, character, uint.Parse(form["combo"]));
                    return new PT_ScoreComboUpdate { _PID = PROTOCOLID.ScoreComboUpdate, _STATE = "Success", _SeasonID = season };
                case "GetScoreRank":
                {
                    var board = Board(scores, season);
                    var top = Top(board);
                    return new PT_ScoreRank
                    {
                        _PID = PROTOCOLID.ScoreRank, _STATE = "Success", _SeasonID = season, _Rank = RankOf(top, user),
                        _TopScore50 = top.Take(50).Select(Score).ToList(), _MyScore = Score(Mine(board, user)),
                    };
                }
                case "GetComboRank":
                {
                    var board = Board(combos, season);
                    var top = Top(board);
                    return new PT_ComboRank
                    {
                        _PID = PROTOCOLID.ComboRank, _STATE = "Success", _SeasonID = season, _Rank = RankOf(top, user),
                        _TopCombo50 = top.Take(50).Select(Combo).ToList(), _MyCombo = Combo(Mine(board, user)),
                    };
                }
                case "GetRewardList":
                    if (int.Parse(form["version"]) < int.Parse(Version))
                        return new PT_RewardList { _PID = PROTOCOLID.RewardList, _STATE = "Update", _Version = Version, _RewardList = Rewards };
                    return new PT_RewardList { _PID = PROTOCOLID.RewardList, _STATE = "OK", _Version = Version, _RewardList = new List<RewardElement>() };
                case "GetReward":
                {
                    var top = Top(Board(scores, Season));
                    int rank = RankOf(top, user) + 1;
                    RewardElement reward = Rewards.FirstOrDefault(e => Covers(e._Rank, rank));
                    if (rank == 0 || reward == null || !rewarded.Add(user))
                        return new PT_Reward { _PID = PROTOCOLID.Reward, _STATE = "NoReward" };
                    return new PT_Reward { _PID = PROTOCOLID.Reward, _STATE = "OK", _RewordInfo = "A" + top[rank - 1].Character + "R" + rank + "G" + reward._Gem + "C" + reward._Gold };
                }
            }
            return null;
        }

        static Dictionary<string, Entry> Board(Dictionary<string, Dictionary<string, Entry>> boards, string season)
        {
            Dictionary<string, Entry> b;
            if (!boards.TryGetValue(season, out b)) boards[season] = b = new Dictionary<string, Entry>();
            return b;
        }

        static void Keep(Dictionary<string, Entry> board, string user, byte character, uint value)
        {
            Entry e;
            if (!board.TryGetValue(user, out e) || e.Value < value) board[user] = new Entry { User = user, Character = character, Value = value };
        }

        static TopScoreElement Score(Entry e) { return new TopScoreElement { _UserID = e.User, _Character = e.Character, _TopScore = e.Value }; }
        static TopComboElement Combo(Entry e) { return new TopComboElement { _UserID = e.User, _Character = e.Character, _TopCombo = e.Value }; }

        static List<Entry> Top(Dictionary<string, Entry> board) { return board.Values.OrderByDescending(e => e.Value).ThenBy(e => e.User, StringComparer.Ordinal).ToList(); }
        static int RankOf(List<Entry> top, string user) { return top.FindIndex(e => e.User == user); }
        Entry Mine(Dictionary<string, Entry> board, string user)
        {
            Entry e;
            return board.TryGetValue(user, out e) ? e : new Entry { User = user, Character = users.GetValueOrDefault(user) };
        }

        static bool Covers(string ranks, int rank)
        {
            string[] r = ranks.Split('-');
            return rank >= int.Parse(r[0]) && rank <= int.Parse(r[r.Length - 1]);
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("RANK_PORT") ?? "8787");
            using (var server = new Server(port))
            {
                Console.WriteLine("Ranking server stand-in on 127.0.0.1:" + server.Port + "; Ctrl+C stops it.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
