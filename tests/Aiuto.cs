// Shared by the tests: one engine per process, so no test runs beside another.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Aiuto
{
	/// <summary>A new launch (prefs in memory, seed 1) run through the splash into citta.</summary>
	public static Ospite Citta(string lingua = "en", System.Action prefs = null)
	{
		Ospite o = new Ospite(lingua, null, 1);
		if(prefs != null)
			prefs();
		o.Frames(300);
		Assert.Equal("citta", Engine.LevelName);
		return o;
	}

	/// <summary>In citta, a tap on the lower screen starts the race; then n frames.</summary>
	public static Ospite Corsa(int n = 120, System.Action prefs = null)
	{
		Ospite o = Citta("en", prefs);
		o.Tap(360, 700);
		o.Frames(n);
		return o;
	}

	/// <summary>Taps the centre of a listed element ("button riprova", "box Next", "gui button \"OK!\""), then n frames.</summary>
	public static void Tocca(Ospite o, string nome, int n = 0)
	{
		string s = o.Schermo();
		Match m = Regex.Match(s, Regex.Escape(nome) + @" \[(-?\d+),(-?\d+) (\d+)x(\d+)\]");
		Assert.True(m.Success, nome + " not on screen:\n" + s);
		int[] r = Enumerable.Range(1, 4).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
		o.Tap(r[0] + r[2] / 2f, r[1] + r[3] / 2f);
		o.Frames(n);
	}

	/// <summary>The player's car in citta.</summary>
	public static auto Auto()
	{
		return Engine.Objects.Select(g => g.GetComponent<auto>()).First(a => a != null);
	}
}
