using System.Collections.Generic;

public class MapQueue
{
	/// <summary>
	/// "Name~mode" per entry, joined by '#', e.g. "Multiplayer_Arena~1".
	/// </summary>
	public static string ListToString(List<MapQueueEntry> queue)
	{
		string s = string.Empty;
		for (int i = 0; i < queue.Count; i++)
		{
			if (i > 0)
				s += "#";
			s += queue[i].Name + "~" + (int)queue[i].Mode;
		}
		return s;
	}
}
