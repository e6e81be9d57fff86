/*
 * Checks the grid path planner, the steering agent that follows a path, the chase interaction and
 * the AI sensor. WalledGrid builds a 5 x 5 grid of 1 m cells with a wall through column 2 that
 * leaves only the top row open. Cell maps a row and column to that cell's centre, with row on z
 * and column on x. Agent and Listener record what the planner and the components report, and each
 * test checks those counts and messages after stepping time.
 */
using System.Collections.Generic;
using SimpleAI;
using SimpleAI.Navigation;
using SimpleAI.Steering;
using UnityEngine;
using Xunit;

public class Issue16NavigationTests : World
{
	/// <summary>
	/// Path agent with a fixed foot position that counts plan results and keeps the last solution
	/// path.
	/// </summary>
	class Agent : IPathAgent
	{
		public Vector3 pos;
		public Vector3[] path;
		public int plans, fails;
		public Vector3 GetPathAgentFootPos() { return pos; }
		public void OnPathPlanSucceeded(IPathRequestQuery request) { plans++; path = request.GetSolutionPath(); }
		public void OnPathPlanFailed() { fails++; }
	}

	/// <summary>Heard messages, as another script on the character would.</summary>
	public class Listener : MonoBehaviour
	{
		public List<string> heard = new List<string>();
		void OnPathRequestSucceeded() { heard.Add("path"); }
		void OnNavigationRequestSucceeded() { heard.Add("arrived"); }
		void OnNavigationRequestFailed() { heard.Add("failed"); }
	}

	/// <summary>
	/// Centre of a 1 m cell: Cell(0, 4) is (4.5, 0, 0.5).
	/// </summary>
	static Vector3 Cell(int row, int col) { return new Vector3(col + 0.5f, 0, row + 0.5f); }

	/// <summary>The scene's path grid, 5 x 5 cells of 1 m; a wall makes column 2 solid but for the top row.</summary>
	static SolidityGrid WalledGrid()
	{
		var wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("Obstaculo") }.AddComponent<BoxCollider>();
		// Centred at z = 1.75 with a depth of 3.5, the wall spans z 0 to 3.5 over x 2.25 to 2.75.
		// Rows 0 to 3 of column 2 are therefore solid, and row 4 stays free.
		wall.transform.position = new Vector3(2.5f, 0, 1.75f);
		wall.size = new Vector3(0.5f, 1, 3.5f);
		var go = new GameObject("Grid");
		// Inactive while the size is set; waking it builds m_grid from the scene.
		go.SetActive(false);
		var grid = go.AddComponent<SolidityGridComponent>();
		grid.m_numRows = grid.m_numCols = 5;
		go.SetActive(true);
		return grid.m_grid;
	}

	[Fact]
	public void PlansShortestPathAroundSolidCellsReplansOnTimerAndFailsWhenWalledOff()
	{
		SolidityGrid grid = WalledGrid();
		var pool = new Pool<PathPlanner>(2);
		Pool<PathPlanner>.Node planner = pool.Get();
		planner.Item.Start(grid);
		var agent = new Agent { pos = Cell(0, 0) };
		var request = new PathRequest();
		request.Set(new PathPlanParams { GoalPos = Cell(0, 4), ReplanInterval = 1 }, planner, agent);

		request.Update(0.02f);
		Assert.Equal(1, agent.plans);
		// Up four cells, across four along the open top row and down four gives 12 m, with no
		// point in the wall's column below the top row.
		Assert.Equal(12, new PolylinePathway(agent.path.Length, agent.path).TotalPathLength, 3);
		Assert.All(agent.path, p => Assert.True(p.x < 2 || p.x > 3 || p.z > 4));
		Assert.Equal(Cell(0, 4), agent.path[agent.path.Length - 1]);

		// 0.02 + 0.5 = 0.52 s is under the 1 s interval, so there is no new plan. Blocking the
		// only gap at Cell(4, 2) and adding 0.5 s reaches 1.02 s, so the replan runs and fails.
		request.Update(0.5f);
		Assert.Equal(1, agent.plans);
		grid.SetSolidity(Cell(4, 2), true);
		request.Update(0.5f);
		Assert.Equal(1, agent.fails);

		// The pool lists the one planner taken out, and is empty once it is returned.
		Assert.Single(pool);
		pool.Return(planner);
		Assert.Empty(pool);
	}

	[Fact]
	public void AgentFollowsPathAtItsSpeedAndReportsArrivalOrFailure()
	{
		var line = new PolylinePathway(3, new[] { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 0, 4) });
		// 3 m then 4 m gives 7. Distance 5 lies 2 m along the second leg, at (3, 0, 2).
		Assert.Equal(7, line.TotalPathLength, 3);
		Assert.Equal(new Vector3(3, 0, 2), line.MapPathDistanceToPoint(5));

		WalledGrid();
		var go = new GameObject("Minion");
		go.transform.position = Cell(0, 0);
		var listener = go.AddComponent<Listener>();
		var nav = go.AddComponent<NavigationAgentComponent>();
		go.GetComponent<SteeringAgentComponent>().m_speed = 5;
		nav.MoveToPosition(Cell(0, 4), 10);

		Frames(100);	// planned in the first frame, then 99 x 0.02 s at 5 m/s: 9.9 of the 12 m
		Assert.Equal(new[] { "path" }, listener.heard);
		Vector3 p = go.transform.position;
		// 9.9 m is past the 8 m before the last leg, so x is 4.5 and z is 4.5 - 1.9 = 2.6. This
		// sum is the 2.1 m still to go.
		Assert.Equal(2.1f, 4.5f - p.x + p.z - 0.5f, 3);
		// 25 more frames cover 2.5 m, enough for the 2.1 m left.
		Frames(25);
		Assert.Equal(new[] { "path", "arrived" }, listener.heard);
		Assert.Equal(Cell(0, 4), go.transform.position);

		// Row 6 lies outside the 5 x 5 grid, so the request fails.
		nav.MoveToPosition(Cell(6, 0), 10);
		Frames(2);
		Assert.Equal("failed", listener.heard[2]);
	}

	[Fact]
	public void ChaseWalksAroundTheWallRestsThereAndFollowsTheTargetUntilCleared()
	{
		WalledGrid();
		var target = new GameObject("Target");
		target.transform.position = Cell(0, 4);
		var go = new GameObject("Hero");
		go.transform.position = Cell(0, 0);
		var listener = go.AddComponent<Listener>();
		var chase = go.AddComponent<NetInteraction_Chase>();
		chase.SetChaseTarget(target);

		// Every step must stay out of the wall's span below the top row until the hero stands on
		// the target.
		Assert.True(Until(() => { Vector3 p = go.transform.position; Assert.False(p.x > 2 && p.x < 3 && p.z < 4); return p == target.transform.position; }, 5));
		int heard = listener.heard.Count;
		Frames(10);	// within m_replanInterval: no new plan
		Assert.Equal(heard, listener.heard.Count);
		target.transform.position = Cell(0, 0);
		Frames(20);	// past m_replanInterval: back up around the wall
		Assert.True(go.transform.position.z > 1);
		chase.ClearChaseTarget();
		Vector3 stopped = go.transform.position;
		Frames(20);
		Assert.Equal(stopped, go.transform.position);
	}

	static GameObject Unit(string name, string tag, string layer, Vector3 pos)
	{
		var go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
		go.transform.position = pos;
		go.AddComponent<SphereCollider>();
		return go;
	}

	[Fact]
	public void SensorCountsFriendsAndEnemiesByTagAndLayerForBrainAndFsm()
	{
		// Sensing unit with a radius-5 trigger at the origin; the kinematic Rigidbody lets trigger
		// events fire against the bare colliders.
		GameObject me = Unit("Minion", "Minion", "BlueSide", Vector3.zero);
		me.GetComponent<SphereCollider>().isTrigger = true;
		me.GetComponent<SphereCollider>().radius = 5;
		me.AddComponent<Rigidbody>().isKinematic = true;
		var fsm = me.AddComponent<PlayMakerFSM>();
		var brain = me.AddComponent<Brain>();
		me.AddComponent<AISensor>();
		new GameObject().AddComponent<AIStats>();

		GameObject enemy = Unit("RedHero", "Hero", "RedSide", new Vector3(2, 0, 0));
		Unit("RedMinion", "Minion", "RedSide", new Vector3(0, 0, 2));
		Unit("BlueMinion", "Minion", "BlueSide", new Vector3(-2, 0, 0));
		Unit("BlueTower", "Tower", "BlueStructures", new Vector3(0, 0, -3));
		// Out of range at x = 20, and the untagged rock is not counted despite its layer.
		Unit("RedTowerFar", "Tower", "RedStructures", new Vector3(20, 0, 0));
		Unit("Rock", "Untagged", "RedSide", new Vector3(1, 0, 1));
		Frames(2);	// enter, then stay

		// Inside the radius are one red hero, one red minion, one blue minion and one blue tower.
		// Blue units and blue structures count as friends, and red ones as opponents.
		Assert.Equal(new[] { 0, 1, 1, 1, 1, 0 }, new[] { brain.heroFriends, brain.heroOpponents, brain.minionFriends,
			brain.minionOpponents, brain.towerFriends, brain.towerOpponents });
		Assert.True(fsm.FsmVariables.GetFsmBool("isValid").Value);

		// Both red units move out to x = 30. The opponent counts fall to 0 and isValid turns
		// false, while the blue minion is still counted.
		foreach (GameObject go in new[] { enemy, GameObject.Find("RedMinion") }) go.transform.position = new Vector3(30, 0, 0);
		Frames(2);
		Assert.Equal(0, brain.heroOpponents + brain.minionOpponents);
		Assert.Equal(1, brain.minionFriends);
		Assert.False(fsm.FsmVariables.GetFsmBool("isValid").Value);
	}
}
