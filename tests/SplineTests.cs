/*
 * Checks SplineCalculation.NewCatmullRom on nodes placed on the parabola y = x². The tests cover
 * the point count, the positions that must land exactly on the nodes, and the empty result for a
 * single node.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplineTests
{
	static List<Transform> Nodes(params float[] xs)
	{
		List<Transform> nodes = new List<Transform>();
		foreach (float x in xs)
		{
			Transform t = new GameObject("Node").transform;
			t.position = new Vector3(x, x * x, 0);
			nodes.Add(t);
		}
		return nodes;
	}

	[Fact]
	public void OpenPathRunsFromFirstToLastNodeThroughEachNode()
	{
		List<Vector3> points = SplineCalculation.NewCatmullRom(Nodes(1, 2, 3), 3, false);
		// With three nodes and 3 passed, each segment adds 4 points: two segments give 1 + 2·4 =
		// 9, with nodes at 0, 4 and 8.
		Assert.Equal(1 + 2 * 4, points.Count);
		Assert.Equal(new Vector3(1, 1, 0), points[0]);
		Assert.Equal(new Vector3(2, 4, 0), points[4]);
		Assert.Equal(new Vector3(3, 9, 0), points[8]);
	}

	[Fact]
	public void LoopComesBackToTheFirstNode()
	{
		List<Vector3> points = SplineCalculation.NewCatmullRom(Nodes(1, 2, 3), 3, true);
		// A loop adds a third segment back to the first node, so 13 points end where they began.
		Assert.Equal(1 + 3 * 4, points.Count);
		Assert.Equal(new Vector3(3, 9, 0), points[8]);
		Assert.Equal(points[0], points[12]);
	}

	[Fact]
	public void FewerThanTwoNodesGiveNoPoints()
	{
		Assert.Empty(SplineCalculation.NewCatmullRom(Nodes(1), 3, false));
	}
}
