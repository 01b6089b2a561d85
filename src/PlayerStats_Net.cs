/*
 * Scoreboard row bound to a Player: Refresh copies the kill and death counts into the labels and
 * re-sorts the container, and Remove hands the row back to it.
 */
using System;
using UnityEngine;

/// <summary>
/// One scoreboard row; sorts with more kills first, then by name.
/// </summary>
public class PlayerStats_Net : MonoBehaviour, IComparable<PlayerStats_Net>
{
	public UILabel playerName;
	public UILabel kills_value;
	public UILabel deaths_value;

	[HideInInspector]
	public StatsContainer Container;
	[HideInInspector]
	public Player m_player;
	[HideInInspector]
	public PhotonPlayer m_playerOwner;
	[HideInInspector]
	public float m_height;
	[HideInInspector]
	public float m_width;
	[HideInInspector]
	public int m_Kills;

	public void Refresh()
	{
		if (m_player == null)
			return;

		m_Kills = m_player.KillCount;
		kills_value.text = m_Kills.ToString();
		deaths_value.text = m_player.DeathCount.ToString();
		Container.SortRecords();
	}

	public void Remove()
	{
		Container.RemoveRecord(this);
	}

	public int CompareTo(PlayerStats_Net other)
	{
		// The arguments are reversed, so more kills sort first (5 before 3); ties fall back to the
		// ordinal GameObject name. m_Kills changes only in Refresh.
		int c = other.m_Kills.CompareTo(m_Kills);
		if (c != 0)
			return c;
		return string.CompareOrdinal(name, other.name);
	}
}
