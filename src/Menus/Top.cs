/*
 * Shows the leaderboard for the current universe and difficulty. Start plays the loading animation
 * and asks the social manager for scores; the callback either builds a top section and a friends
 * section of rows under the leaderboard or plays the error animation. ButtonBack releases the
 * request and the leaderboard, then swaps this menu for the death screen menus, and ends the click
 * only once all four menu changes have reported done.
 */
using System.Collections.Generic;
using MenuBuilders;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Cores.Socials;
using Core = Cores.Core;
using DesignPatterns;
using SocialPlatforms = UnityEngine.SocialPlatforms;
using Universe = Universes.Universe;
using Leaderboard = Uis.Leaderboards.Leaderboard;
using Row = Uis.Leaderboards.Row;
using Stacks;
using Controlers;

namespace Menus
{
	public class Top : Menu
	{
		new public void Awake()
		{
			base.Awake();
			
			this.socialManager = Singleton<Cores.Socials.Manager>.Instance;
		}

		public void Start()
		{
			this.animator.SetTrigger("LeaderboardInLoad");

			// The request is kept so ButtonBack can dispose of it; it is keyed by universe number
			// and by hard mode, and answers through GetScoreCallback.
			this.wwwGetScore = this.socialManager.GetScore(
				SingleMonoBehavior<Universe>.Instance.UniversData.Number,
				Singleton<Cores.Game>.Instance.HardMode,
				this.GetScoreCallback);
		}
		
		public void Update()
		{
			// Mode Top
			if (Singleton<Controler>.Instance.ButtonBack()) { this.ButtonBack(); }
		}

		private void GetScoreCallback(bool _valid, List<Score> _topScores, List<Score> _friendScores)
		{
			if (_valid)
			{
				// The loaded animation plays before the rows are built; the top title goes under
				// the leaderboard first, so its rows follow it.
				this.animator.SetTrigger("LeaderboardLoaded");

				GameObject titleTop = Instantiate(Resources.Load<GameObject>("Uis/Leaderboards/Title_Top"));
				titleTop.transform.SetParent(this.leaderboard.transform);
				titleTop.transform.localScale = Vector3.one;

				// Mathf.Max keeps at least one row: with no scores a single empty row is shown,
				// while 3 scores give 3 rows.
				for (int topScoreIndex = 0; topScoreIndex < Mathf.Max(_topScores.Count, 1); topScoreIndex++)
				{
					Row rowTop = Instantiate(Resources.Load<Row>("Uis/Leaderboards/Row"));

					if (_topScores.Count > topScoreIndex)
					{
						rowTop.Initialize(this.leaderboard, _topScores[topScoreIndex]);
						// Each score loads on its own and then marks its row as loaded; rowTop is
						// declared inside the loop, so each delegate keeps its own row.
						_topScores[topScoreIndex].Load(delegate {
							rowTop.ScoreLoaded();
						});
					}
					else
					{
						rowTop.InitializeEmpty(this.leaderboard);
					}
				}

				GameObject titleFriend = Instantiate(Resources.Load<GameObject>("Uis/Leaderboards/Title_Friend"));
				titleFriend.transform.SetParent(this.leaderboard.transform);
				titleFriend.transform.localScale = Vector3.one;

				// Same layout as the top section, using the friend scores, with one empty row when
				// there are none.
				for (int friendScoreIndex = 0; friendScoreIndex < Mathf.Max(_friendScores.Count, 1); friendScoreIndex++)
				{
					Row rowFriend = Instantiate(Resources.Load<Row>("Uis/Leaderboards/Row"));

					if (_friendScores.Count > friendScoreIndex)
					{
						rowFriend.Initialize(this.leaderboard, _friendScores[friendScoreIndex]);
						_friendScores[friendScoreIndex].Load(delegate {
							rowFriend.ScoreLoaded();
						});
					}
					else
					{
						rowFriend.InitializeEmpty(this.leaderboard);
					}
				}
			}
			else
			{
				Debug.Log("bug");
				// On a failed request no rows are built and only the error animation plays.
				this.animator.SetTrigger("LeaderboardError");
			}
		}

		public void ButtonBack()
		{
			EventSystemManager.Click(delegate(System.Action _callback) {
				// The request is disposed when it exists, and the leaderboard is disposed, before
				// any menu change is queued.
				if (this.wwwGetScore != null)
				{
					this.wwwGetScore.Dispose();
				}
				this.leaderboard.Dispose();

				Stack stack = new Stack();
				stack.AddTask(delegate() {
					// The count of 4 matches the four EndTask callbacks below: unloading Top and
					// loading Death, ScoreGame and ScoreCore.
					stack.EndTaskNeeded(4);
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<Top>()
						.UnloadedDeleguate(delegate() {
							stack.EndTask();
						})
						.Unload();
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<Death>()
						.LoadedDeleguate(delegate() {
							stack.EndTask();
						})
						.Load();
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreGame>()
						.LoadedDeleguate(delegate() {
							stack.EndTask();
						})
						.Load();
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Loader<ScoreCore>()
						.LoadedDeleguate(delegate() {
							stack.EndTask();
						})
						.Load();
				}, true);

				stack.Ended += _callback;

				stack.Start();
			}, 0.2f);
		}

		private Cores.Socials.Manager socialManager;

		[SerializeField] private Leaderboard leaderboard;

		private WWW wwwGetScore = null;
	}
}
