using System;

/// <summary>
/// A car's waypoint progress under its name; sorting puts the smallest progress first, so the
/// leader is last.
/// </summary>
public class RaceCar : IComparable {

	public float progress;
	public string name;

	public RaceCar(float progress, string name){
		this.progress = progress;
		this.name = name;
	}

	public int CompareTo(object other){
		return progress.CompareTo(((RaceCar)other).progress);
	}
}
