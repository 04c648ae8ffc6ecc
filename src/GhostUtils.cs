/*
 * Static ghost helpers: an invariant culture, one shared random generator, and the ghost kinds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class GhostUtils
{
	public static CultureInfo Culture = CultureInfo.InvariantCulture;

	public static System.Random m_rand = new System.Random();

	public const int VERSION = 1;

	// A ghost file: a header line "version,levelName,totalTime,saveId", then one line a frame:
	// time,x,y,z,angle,cameraPitch,grounded,stomping,zipLining,playShotAnimation,triggerEvent,bulletId,hitX,hitY,hitZ
	// Numbers are written in the invariant culture. Kept under persistentDataPath/Ghosts/<GhostType>/<level>.ghost.
	public static string GetGhostPath(GhostType type, string levelName)
	{
		return Path.Combine(Application.persistentDataPath, "Ghosts", type.ToString(), levelName + ".ghost");
	}

	public static void SaveGhost(GhostType type, GhostSave save)
	{
		string path = GetGhostPath(type, save.levelName);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (StreamWriter w = new StreamWriter(path))
		{
			w.WriteLine(string.Join(",", save.version.ToString(Culture), save.levelName, save.totalTime.ToString("R", Culture), save.saveId.ToString(Culture)));
			foreach (GhostFrame f in save.frames)
			{
				Vector3 hit = f.bulletHitPos != null ? (Vector3)f.bulletHitPos : Vector3.zero;
				w.WriteLine(string.Join(",", F(f.time), F(f.pos.x), F(f.pos.y), F(f.pos.z), F(f.angle), F(f.cameraPitch), B(f.grounded), B(f.stomping), B(f.zipLining), B(f.playShotAnimation), f.triggerEvent.ToString(Culture), f.bulletId.ToString(Culture), F(hit.x), F(hit.y), F(hit.z)));
			}
		}
	}

	// Reads a ghost file; null when there is none or it is not a ghost of this version. At most GhostSave.MAXGHOSTFRAMES frames are read.
	public static GhostSave LoadGhost(GhostType type, string levelName)
	{
		string path = GetGhostPath(type, levelName);
		string[] lines = null;
		if (File.Exists(path))
			lines = File.ReadAllLines(path);
		else if (type == GhostType.LevelHint || type == GhostType.Actor)
		{
			// Hint and actor runs ship with the game, in Resources/Ghosts/<GhostType>/<name>.
			TextAsset shipped = Resources.Load<TextAsset>("Ghosts/" + type + "/" + levelName);
			if (shipped != null)
				lines = shipped.text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}
		if (lines == null || lines.Length == 0)
			return null;
		string[] head = lines[0].Trim().Split(',');
		if (head.Length < 4 || int.Parse(head[0], Culture) != VERSION)
			return null;
		GhostSave save = new GhostSave();
		save.version = VERSION;
		save.levelName = head[1];
		save.totalTime = float.Parse(head[2], Culture);
		save.saveId = ulong.Parse(head[3], Culture);
		List<GhostFrame> frames = new List<GhostFrame>();
		for (int i = 1; i < lines.Length && frames.Count < GhostSave.MAXGHOSTFRAMES; i++)
		{
			string[] v = lines[i].Trim().Split(',');
			if (v.Length < 15)
				continue;
			GhostFrame f = new GhostFrame();
			f.time = P(v[0]);
			f.pos = new Vector3(P(v[1]), P(v[2]), P(v[3]));
			f.angle = P(v[4]);
			f.cameraPitch = P(v[5]);
			f.grounded = v[6] == "1";
			f.stomping = v[7] == "1";
			f.zipLining = v[8] == "1";
			f.playShotAnimation = v[9] == "1";
			f.triggerEvent = int.Parse(v[10], Culture);
			f.bulletId = int.Parse(v[11], Culture);
			f.bulletHitPos = new Vector3(P(v[12]), P(v[13]), P(v[14]));
			f.index = frames.Count;
			frames.Add(f);
		}
		frames.Sort();
		save.frames = frames.ToArray();
		return save;
	}

	static string F(float v) { return v.ToString("R", Culture); }

	static string B(bool v) { return v ? "1" : "0"; }

	static float P(string v) { return float.Parse(v, Culture); }

	public enum GhostType
	{
		LevelHint,
		PersonalGhost,
		Actor,
		Temp,
		/// <summary>
		/// Kept last, so its value counts the kinds above it.
		/// </summary>
		Count
	}
}
