// Shared by the tests: one engine per process, so no test runs beside another.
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
}
