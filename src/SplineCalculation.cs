/*
 * Turns an ordered list of transforms into a dense Catmull-Rom polyline, or an empty list for
 * fewer than two nodes. NewCatmullRom walks each segment between neighbouring nodes, picks the
 * four control positions around it, and samples the curve through CatmullRom.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplineCalculation
{
    public static List<Vector3> NewCatmullRom(List<Transform> nodes, int slices, bool loop)
	{
		List<Vector3> points = new List<Vector3> ();
        if (nodes.Count >= 2)
        {
            points.Add(SplineCalculation.GetPosition(nodes[0]));
            // An open path has Count-1 segments and a looped one has Count, the last closing back
            // to node 0. At open ends the missing neighbour repeats the end node.
            for (int i = 0, nodeCount = nodes.Count - 1; loop == false && i < nodeCount || loop == true && i <= nodeCount; i++)
            {
                // Previous
                int previousIndex = i == 0 ? (loop ? nodeCount : i) : i - 1;

                // Start
                int startIndex = i;

                // End
                int endIndex = i == nodeCount ? (loop ? 0 : i) : i + 1;

                // Next
                int nextIndex = endIndex == nodeCount ? (loop ? 0 : endIndex) : endIndex + 1;

                // Sampling j from 1 to slices+1 adds slices+1 points per segment, the last landing
                // on the end node. For example, 3 open nodes with slices 4 give 1+2*5 = 11 points.
                for (int j = 1, pointsLength = slices + 1; j <= pointsLength; j++)
                {
                    points.Add(SplineCalculation.CatmullRom(SplineCalculation.GetPosition(nodes[previousIndex]), SplineCalculation.GetPosition(nodes[startIndex]), SplineCalculation.GetPosition(nodes[endIndex]), SplineCalculation.GetPosition(nodes[nextIndex]), j, pointsLength));
                }
            }
        }
		return points;
	}

	static Vector3 CatmullRom(Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float elapsedTime, float duration)
	{
		float percentComplete = elapsedTime / duration;
		float percentCompleteSquared = percentComplete * percentComplete;
		float percentCompleteCubed = percentCompleteSquared * percentComplete;

		// At t=1 these weights are 0, 0, 1 and 0, so each segment's final sample equals end.
		return previous * (-0.5f * percentCompleteCubed +
			percentCompleteSquared -
			0.5f * percentComplete) + start * (1.5f * percentCompleteCubed +
			-2.5f * percentCompleteSquared + 1.0f) + end * (-1.5f *
			percentCompleteCubed + 2.0f * percentCompleteSquared + 0.5f *
			percentComplete) + next * (0.5f * percentCompleteCubed - 0.5f *
			percentCompleteSquared);
	}

	static Vector3 GetPosition(Transform t)
	{
		return t.position;
	}
}
