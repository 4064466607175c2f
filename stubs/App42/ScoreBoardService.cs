// Stand-in for the App42 cloud SDK's score board (ScoreBoardService, Game, Game.Score), answering from the in-memory cloud.
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class ScoreBoardService
	{
		// game name -> user name -> every score saved, in order
		internal static readonly Dictionary<string, Dictionary<string, List<double>>> scores = new Dictionary<string, Dictionary<string, List<double>>>();

		/// <summary>For tests: the scores saved for that user in that game, in order (empty when none).</summary>
		public static IReadOnlyList<double> Saved(string gameName, string userName)
		{
			Dictionary<string, List<double>> gioco;
			List<double> lista;
			if(scores.TryGetValue(gameName, out gioco) && gioco.TryGetValue(userName, out lista))
				return lista.AsReadOnly();
			return new List<double>().AsReadOnly();
		}

		public void SaveUserScore(string gameName, string userName, double gameScore, App42CallBack cb)
		{
			Dictionary<string, List<double>> gioco;
			if(!scores.TryGetValue(gameName, out gioco))
				scores[gameName] = gioco = new Dictionary<string, List<double>>();
			List<double> lista;
			if(!gioco.TryGetValue(userName, out lista))
				gioco[userName] = lista = new List<double>();
			lista.Add(gameScore);
			cb.OnSuccess(new Game(new Game.Score(userName, gameScore, Rank(gioco, userName, gameScore))));
		}

		/// <summary>Answers a Game holding the user's best score and its rank, or an exception when the user has none.</summary>
		public void GetUserRanking(string gameName, string userName, App42CallBack cb)
		{
			Dictionary<string, List<double>> gioco;
			List<double> lista;
			if(!scores.TryGetValue(gameName, out gioco) || !gioco.TryGetValue(userName, out lista))
			{
				cb.OnException(new App42Exception("Scores for the user '" + userName + "' do not exist in game '" + gameName + "'."));
				return;
			}
			double best = Best(lista);
			cb.OnSuccess(new Game(new Game.Score(userName, best, Rank(gioco, userName, best))));
		}

		private static double Best(List<double> lista)
		{
			double best = lista[0];
			foreach(double v in lista)
				if(v > best)
					best = v;
			return best;
		}

		// 1 + the other users of the game whose best score is higher than value
		private static string Rank(Dictionary<string, List<double>> gioco, string userName, double value)
		{
			int sopra = 0;
			foreach(KeyValuePair<string, List<double>> kv in gioco)
				if(kv.Key != userName && Best(kv.Value) > value)
					sopra++;
			return (1 + sopra).ToString();
		}
	}

	public class Game
	{
		private readonly List<Score> scoreList = new List<Score>();

		internal Game(Score score) { scoreList.Add(score); }

		public IList<Score> GetScoreList() { return scoreList; }

		public class Score
		{
			private readonly string userName;
			private readonly double value;
			private readonly string rank;

			internal Score(string userName, double value, string rank)
			{
				this.userName = userName;
				this.value = value;
				this.rank = rank;
			}

			public string GetUserName() { return userName; }

			public double GetValue() { return value; }

			public string GetRank() { return rank; }
		}
	}
}
