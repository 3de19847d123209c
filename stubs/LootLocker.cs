// Stand-in for the online leaderboard service and its SDK, not the service itself: the members the game
// calls, working for real on a JSON file under Application.persistentDataPath, so that runs add up.
// The signed-in player is named by the environment variable LOOTLOCKER_PLAYER (default: the login name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using LootLocker.Requests;
using UnityEngine;

namespace LootLocker.Requests
{
    public class LootLockerResponse
    {
        public bool success;
        public int statusCode;
        public string Error;
    }

    public class LootLockerSessionResponse : LootLockerResponse
    {
        public int player_id;
    }

    public class LootLockerSessionRequest
    {
    }

    public class LootLockerPlayer
    {
        public string name;
    }

    public class LootLockerLeaderboardMember
    {
        public string member_id;
        public int rank;
        public int score;
        public LootLockerPlayer player;
    }

    public class LootLockerGetScoreListResponse : LootLockerResponse
    {
        public LootLockerLeaderboardMember[] items = new LootLockerLeaderboardMember[0];
    }

    public class LootLockerGetMemberRankResponse : LootLockerResponse
    {
        public int rank;
        public int score;
        public LootLockerPlayer player;
    }

    public static class LootLockerSDKManager
    {
        internal static LootLockerSessionResponse session;

        class Store
        {
            public Dictionary<string, int> players = new Dictionary<string, int>();
            public Dictionary<string, List<LootLockerLeaderboardMember>> leaderboards = new Dictionary<string, List<LootLockerLeaderboardMember>>();
        }

        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string file => Path.Combine(Application.persistentDataPath, "leaderboards.json");

        /// <summary>
        /// The whole store is read from a local file on every call instead of being requested from
        /// the LootLocker service, and every callback below runs before its method returns, while
        /// the real SDK calls back only after its web request has finished.
        /// </summary>
        static Store Load() => File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), options) : new Store();

        static void Save(Store store) => File.WriteAllText(file, JsonSerializer.Serialize(store, options));

        internal static T Failed<T>(int statusCode, string error) where T : LootLockerResponse, new()
        {
            return new T { statusCode = statusCode, Error = error };
        }

        // Members by score ascending, best first, ranked from 1.
        static List<LootLockerLeaderboardMember> Ranked(Store store, string leaderboardKey)
        {
            // The order is always ascending, lowest score first; in the real service the sort
            // direction is a setting of each leaderboard.
            List<LootLockerLeaderboardMember> members = store.leaderboards.GetValueOrDefault(leaderboardKey, new List<LootLockerLeaderboardMember>()).OrderBy(m => m.score).ToList();
            for (int i = 0; i < members.Count; i++)
            {
                members[i].rank = i + 1;
            }
            return members;
        }

        public static void StartWhiteLabelSession(Action<LootLockerSessionResponse> onComplete)
        {
            string name = Environment.GetEnvironmentVariable("LOOTLOCKER_PLAYER") ?? Environment.UserName;
            Store store = Load();
            if (!store.players.ContainsKey(name))
            {
                store.players[name] = store.players.Count + 1;
                Save(store);
            }
            session = new LootLockerSessionResponse { success = true, statusCode = 200, player_id = store.players[name] };
            onComplete(session);
        }

        // Keeps each member's best, lowest, score; an empty member id is the signed-in player.
        public static void SubmitScore(string memberId, int score, string leaderboardKey, Action<LootLockerResponse> onComplete)
        {
            if (session == null)
            {
                onComplete(Failed<LootLockerResponse>(401, "no session"));
                return;
            }
            memberId = memberId == "" ? session.player_id.ToString() : memberId;
            Store store = Load();
            if (!store.leaderboards.ContainsKey(leaderboardKey))
            {
                store.leaderboards[leaderboardKey] = new List<LootLockerLeaderboardMember>();
            }
            LootLockerLeaderboardMember member = store.leaderboards[leaderboardKey].Find(m => m.member_id == memberId);
            if (member == null)
            {
                string name = store.players.FirstOrDefault(p => p.Value.ToString() == memberId).Key ?? memberId;
                store.leaderboards[leaderboardKey].Add(new LootLockerLeaderboardMember { member_id = memberId, score = score, player = new LootLockerPlayer { name = name } });
            }
            else
            {
                member.score = Math.Min(member.score, score);
            }
            Save(store);
            onComplete(new LootLockerResponse { success = true, statusCode = 200 });
        }

        // count members from offset after.
        public static void GetScoreList(string leaderboardKey, int count, int after, Action<LootLockerGetScoreListResponse> onComplete)
        {
            if (session == null)
            {
                onComplete(Failed<LootLockerGetScoreListResponse>(401, "no session"));
                return;
            }
            LootLockerLeaderboardMember[] items = Ranked(Load(), leaderboardKey).Skip(after).Take(count).ToArray();
            onComplete(new LootLockerGetScoreListResponse { success = true, statusCode = 200, items = items });
        }

        public static void GetMemberRank(string leaderboardKey, string memberId, Action<LootLockerGetMemberRankResponse> onComplete)
        {
            LootLockerLeaderboardMember member = Ranked(Load(), leaderboardKey).Find(m => m.member_id == memberId);
            if (session == null || member == null)
            {
                onComplete(Failed<LootLockerGetMemberRankResponse>(session == null ? 401 : 404, session == null ? "no session" : "member " + memberId + " has no score"));
                return;
            }
            onComplete(new LootLockerGetMemberRankResponse { success = true, statusCode = 200, rank = member.rank, score = member.score, player = member.player });
        }
    }
}

namespace LootLocker
{
    public static class LootLockerAPIManager
    {
        // Fails when no session is open.
        public static void EndSession(LootLockerSessionRequest request, Action<LootLockerResponse> onComplete)
        {
            if (LootLockerSDKManager.session == null)
            {
                onComplete(LootLockerSDKManager.Failed<LootLockerResponse>(401, "no session open"));
                return;
            }
            LootLockerSDKManager.session = null;
            onComplete(new LootLockerResponse { success = true, statusCode = 200 });
        }
    }
}
