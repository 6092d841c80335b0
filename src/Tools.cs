using System;
using System.Collections.Generic;
using UnityEngine;

public class Tools : MonoBehaviour
{
	public static int GetLevelTarget(int level)
	{
		// Levels outside 1 to 50 have no target; callers get 0.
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
		// Percent of the level target reached, e.g. level 2 (target 1000) with value 250 gives 25.
		float num = value / (float)Tools.GetLevelTarget(level) * 100f;
		// Continuing the example: (100 - 25) * 5 * 2 = 750. Values above the target give a
		// negative score.
		return Mathf.RoundToInt((100f - num) * 5f * (float)level);
	}

	public static int GetTimedScore(int index, float time)
	{
		if (index <= 0)
		{
			return 0;
		}
		// Index is 1-based into the time table, so index must not exceed its length.
		float num = time / RecordData.LevelExp[index - 1] * 100f;
		// E.g. time at 40% of the limit for index 3 gives (100 - 40) * 20 * 3 = 3600.
		return Mathf.RoundToInt((100f - num) * 20f * (float)index);
	}

	public static int[] ParseDate(string date)
	{
		if (string.IsNullOrEmpty(date))
		{
			// An empty date parses as six zeros.
			return Tools.SplitDate("0000-00-00-00-00-00");
		}
		return Tools.SplitDate(date);
	}

	private static int[] SplitDate(string date)
	{
		int[] array = new int[6];
		// Expects at least six dash-separated integer fields; fewer fields or non-numeric text
		// throws.
		string[] array2 = date.Split(new char[]
		{
			'-'
		});
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = int.Parse(array2[i]);
		}
		return array;
	}

	public static List<Vector2> GetLinePoints(Vector2 start, Vector2 end, int count)
	{
		List<Vector2> list = new List<Vector2>();
		double num = (double)Vector2.Distance(start, end);
		float num2 = (end.y - start.y) / (end.x - start.x);
		double num3 = Tools.GetAngle(start, end);
		// Step length; points are placed at multiples of it, from one step up to count - 1 steps,
		// so neither endpoint is included.
		double num4 = num / (double)count;
		for (int i = 1; i < count; i++)
		{
			double num5 = num4 * (double)i;
			if (num5 > num)
			{
				break;
			}
			Vector2 item = Tools.GetPointAt(start, num5, num3);
			list.Add(item);
		}
		return list;
	}

	public static double GetAngle(Vector2 start, Vector2 end)
	{
		double num = (double)end.x - (double)start.x;
		double num2 = (double)end.y - (double)start.y;
		double num3 = Math.Sqrt(Math.Pow(num, 2.0) + Math.Pow(num2, 2.0));
		double num4 = num / num3;
		double num5 = Math.Acos(num4);
		// Converts radians to degrees; Acos alone only gives 0 to 180.
		double num6 = 180.0 / (3.1415926535897931 / num5);
		if (num2 < 0.0)
		{
			num6 = -num6;
		}
		else if (num2 == 0.0 && num < 0.0)
		{
			num6 = 180.0;
		}
		// Result is normalised to [0, 360), e.g. straight down gives 270.
		if (num6 < 0.0)
		{
			num6 = 360.0 + num6;
		}
		return num6;
	}

	public static Vector2 GetPointAt(Vector2 origin, double distance, double angle)
	{
		double num = (double)origin.x + distance * Math.Cos(angle * 3.1415926535897931 / 180.0);
		double num2 = (double)origin.y + distance * Math.Sin(angle * 3.1415926535897931 / 180.0);
		return new Vector2((float)num, (float)num2);
	}
}
