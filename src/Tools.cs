/*
 * Static helpers for level scoring, date parsing and 2D line geometry. GetLinePoints is built on
 * GetAngle and GetPointAt, with angles in degrees counterclockwise from +x.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tools : MonoBehaviour
{
	public static int GetLevelTarget(int level)
	{
		// Levels 1 to 50 target level * 500, so level 4 needs 2000; any other level returns 0.
		if (level <= 0 || level > 50)
		{
			return 0;
		}
		return level * 500;
	}

	public static int GetLevelScore(int level, float value)
	{
		if (level <= 0)
		{
			return 0;
		}
		// Example: level 4 with value 500 gives 25 percent, so the score is (100 - 25) * 5 * 4 =
		// 1500.
		float percent = value / Tools.GetLevelTarget(level) * 100f;
		return Mathf.RoundToInt((100f - percent) * 5f * level);
	}

	public static int GetTimedScore(int level, float exp)
	{
		if (level <= 0)
		{
			return 0;
		}
		// Level is 1-based into the LevelExp table, so level must not exceed its length.
		float percent = exp / RecordData.LevelExp[level - 1] * 100f;
		// E.g. exp at 40% of the threshold for level 3 gives (100 - 40) * 20 * 3 = 3600.
		return Mathf.RoundToInt((100f - percent) * 20f * level);
	}

	public static int[] ParseDate(string date)
	{
		if (string.IsNullOrEmpty(date))
		{
			// An empty or null date yields six zero fields.
			return Tools.SplitDate("0000-00-00-00-00-00");
		}
		return Tools.SplitDate(date);
	}

	private static int[] SplitDate(string date)
	{
		int[] fields = new int[6];
		// Expects at least six dash-separated integers; fewer parts throw an index exception, and
		// a non-numeric part makes int.Parse throw.
		string[] parts = date.Split('-');
		for (int i = 0; i < fields.Length; i++)
		{
			fields[i] = int.Parse(parts[i]);
		}
		return fields;
	}

	public static List<Vector2> GetLinePoints(Vector2 start, Vector2 end, int count)
	{
		List<Vector2> points = new List<Vector2>();
		double distance = Vector2.Distance(start, end);
		double angle = Tools.GetAngle(start, end);
		// Returns count - 1 evenly spaced interior points, excluding both ends. Example: count 4
		// over distance 2 gives points at 0.5, 1 and 1.5. A count of 0 or 1 returns an empty list.
		double step = distance / count;
		for (int i = 1; i < count; i++)
		{
			double offset = step * i;
			if (offset > distance)
			{
				break;
			}
			points.Add(Tools.GetPointAt(start, offset, angle));
		}
		return points;
	}

	public static double GetAngle(Vector2 start, Vector2 end)
	{
		double dx = (double)end.x - (double)start.x;
		double dy = (double)end.y - (double)start.y;
		double length = Math.Sqrt(Math.Pow(dx, 2.0) + Math.Pow(dy, 2.0));
		double cos = dx / length;
		double radians = Math.Acos(cos);
		// This equals radians * 180 / π.
		double degrees = 180.0 / (Math.PI / radians);
		// Acos alone only covers 0–180, so directions below the x axis are negated and then
		// wrapped. Example: start (0,0) to end (1,-1) gives 45, then -45, then 315.
		if (dy < 0.0)
		{
			degrees = -degrees;
		}
		else if (dy == 0.0 && dx < 0.0)
		{
			degrees = 180.0;
		}
		if (degrees < 0.0)
		{
			degrees = 360.0 + degrees;
		}
		return degrees;
	}

	public static Vector2 GetPointAt(Vector2 origin, double distance, double angle)
	{
		// The angle is converted from degrees to radians before Cos and Sin.
		double x = origin.x + distance * Math.Cos(angle * Math.PI / 180.0);
		double y = origin.y + distance * Math.Sin(angle * Math.PI / 180.0);
		return new Vector2((float)x, (float)y);
	}
}
